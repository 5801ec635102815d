/*
 * Runs the campaign victory screen. Unless isStalemate is set, opening it marks the campaign
 * scenario complete when a saved profile exists and clears the id on App. It also records the
 * resting ring positions and coin scales, then starts the banner, text and three ring animations.
 * ShowCoinCount separately starts one coin animation per earned coin. The last earned coin sets
 * the message and calls JumpToEnd, which also runs on an earlier click: it stops every coroutine,
 * snaps everything to its final layout and shows Continue. Continue fades to black and moves the
 * battle state machine to Exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Campaign win screen.
/// 
/// Note:
/// I'm intentionally steering away from forcing position/size on X,Y axis via inspector.
/// Named object position values and prefab scale values mean a lot based on desired layout.
/// </summary>
public class CampaignVictoryMenu : Menu
{

	// ======================================================================================================
	// Vars: Prefab objects
	public GameObject bannerObject;

	public GameObject textObject;
	public GameObject textBackgroundObject;
	public GameObject[] coinRings;
	public GameObject[] coinObjects;
	public TextMesh messageTextMesh;

	/// <summary>
	/// Extra wait added to every coin, so the first coin appears one second after the first ring.
	/// </summary>
	private float coinExtraDelayOffset = 1f;

	// ======================================================================================================

	public GameObject btnContinue;

	public AnimationCurve bannerCurve;
	private Vector3 bannerBeginPosition = new Vector3(0f, -17f, 0f);
	private Vector3 bannerEndPosition = new Vector3(0f, 5f, 0f);
	private float bannerDuration = 1f;
	private bool isFadingOut = false;
	private bool isFinishedMoving = false;
	private float bannerTimer = 0f;
	/// <summary>
	/// Set from outside. When true, OnOpenMenu does nothing and clicks cannot skip ahead.
	/// </summary>
	public bool isStalemate = false;

	public AnimationCurve textCurve;
	private float textDuration = 1f;
	private float textDelay = 0.5f;
	private float textScalar = 3f;
	
	/// <summary>
	/// Holds the count of earned coins. It picks the message and which coins JumpToEnd shows, and
	/// coinCount - 1 is the id of the coin that ends the intro.
	/// </summary>
	private int coinCount = 0;
	private Vector3 textEndScale;
	private Vector3[] ringEndPositions;
	private Vector3[] coinEndScales;

	private float coinRingDelay = 1f;
	private float coinRingDelayOffset = 0.5f;
	private float coinScalar = 8f;
	private float coinDuration = 0.5f;
	public GameObject[] coinEffectPrefabs; 

	public void ShowCoinCount( int count ){
		coinCount = count;
		// Coin 0 is always animated; coins 1 and 2 run only for counts of at least 2 and 3, and
		// unused ones are switched off. Indexes 0 to 2 are used, so three coins are needed.
		StartCoroutine("ProcessCoin", coinObjects[0]);
		if (count > 1){
			StartCoroutine("ProcessCoin", coinObjects[1]);
		}
		if (count > 2){
			StartCoroutine("ProcessCoin", coinObjects[2]);
		}

		if (count == 1){
			coinObjects[1].SetActive(false);
			coinObjects[2].SetActive(false);
		} else if (count == 2){
			coinObjects[2].SetActive(false);
		}
	}

	public void OnButtonTap( GameObject buttonObject )
	{
		if (buttonObject.Equals(btnContinue) && !isFadingOut)
		{
			btnContinue.SetActive(false);

			isFadingOut = true;
			ScreenFader.Instance.FadeOutToColor( Color.black );
			// GoToNextView fades back in two seconds after the fade-out starts.
			Invoke("GoToNextView", 2f);
		}
	}

	protected override void OnCloseMenu()
	{
		Destroy(gameObject);
	}

	private void GoToNextView(){
		ScreenFader.Instance.FadeInFromColor(Color.black, 0.5f);
		BattleFSM.Instance.GoToState(EBattleState.Exit);
	}

	protected override void OnOpenMenu()
	{
		// If there was a stalemate assume this exit was called automatically
		if (isStalemate){
			return;
		}

		// Conclude the level scenario
		textBackgroundObject.SetActive(false);
		ProfileData profileData = new ProfileData(App.Instance.isDemo,false);
		if (profileData.hasSavedData){
			// Marked complete only when the profile has saved data; the App's id is cleared either
			// way.
			profileData.SetScenarioIdComplete( App.Instance.GetCampaignScenarioId() );
		}
		App.Instance.ClearCampaignScenarioId();
		
		// Setup
		ringEndPositions = new Vector3[coinRings.Length];
		for (int i=0; i<ringEndPositions.Length; i++){
			ringEndPositions[i] = coinRings[i].transform.position;
		}
		
		// Resting coin scales are read from each coin's current localScale, and JumpToEnd restores
		// them.
		coinEndScales = new Vector3[coinObjects.Length];
		for (int i=0; i<coinEndScales.Length; i++){
			coinEndScales[i] = coinObjects[i].transform.localScale;
		}
		
		// Move in
		StartCoroutine("ProcessBanner");
		StartCoroutine("ProcessText");
		// Rings 0 to 2 are started by index, so coinRings needs at least three entries. Their
		// delays come from their names.
		StartCoroutine("ProcessCoinRing", coinRings[0]);
		StartCoroutine("ProcessCoinRing", coinRings[1]);
		StartCoroutine("ProcessCoinRing", coinRings[2]);
		messageTextMesh.text = string.Empty;
		
		btnContinue.SetActive(false);
	}
	
	void Update()
	{
		if (!isFinishedMoving && !isStalemate && Input.GetMouseButtonDown(0))
		{
			JumpToEnd();
		}
	}

	private void JumpToEnd(){
		// This also stops the coin coroutines, so unfinished coins spawn no effects. Only coins
		// below coinCount are then shown at full scale.
		StopAllCoroutines();
		bannerObject.transform.position = bannerEndPosition;
		textBackgroundObject.SetActive(true);
		textObject.SetActive(true);
		textObject.transform.localScale = textEndScale;
		Material mat = textObject.GetComponent<MeshRenderer>().material;
		mat.SetColor("_Color", Color.white);
		SetMessageText();
		
		for (int i=0; i<ringEndPositions.Length; i++){
			coinRings[i].transform.position = ringEndPositions[i];
		}
		for (int i=0; i<coinEndScales.Length; i++){
			if (i >= coinCount)
				continue;
			
			coinObjects[i].SetActive(true);
			coinObjects[i].transform.localScale = coinEndScales[i];
		}		
		
		isFinishedMoving = true;
		btnContinue.SetActive(true);
	}

	private void SetMessageText()
	{
		// Counts outside 1 to 3 show the number itself, so 0 shows "0".
		switch (coinCount){
			case 1:
				messageTextMesh.text = "Nice Job!";
				break;
			case 2:
				messageTextMesh.text = "Great Work!";
				break;
			case 3:
				messageTextMesh.text = "Awesome!";
				break;
			default:
				messageTextMesh.text = coinCount.ToString();
				break;
		}
		
	}

	IEnumerator ProcessMessage( float countdown ){
		messageTextMesh.text = string.Empty;
		
		while (countdown > 0f){
			countdown -= Time.deltaTime;
			yield return null;
		}
		
		messageTextMesh.text = "Awesome!";
	}
		
	IEnumerator ProcessBanner()
	{
		bannerObject.transform.position = bannerBeginPosition;
		Vector3 deltaPosition = bannerEndPosition - bannerBeginPosition;
		
		float timer = 0f;
		while (timer < bannerDuration)
		{
			timer += Time.deltaTime;
			float t = Mathf.Clamp01(timer / bannerDuration);
			
			bannerObject.transform.position = bannerBeginPosition + deltaPosition * bannerCurve.Evaluate(t);
			yield return null;
		}
	}

	IEnumerator ProcessCoinRing( GameObject ringObject ){
		Vector3 endPosition = ringObject.transform.position;
		// Each ring rises 20 units over bannerDuration, eased by the banner's curve.
		Vector3 beginPosition = endPosition + Vector3.down * 20f;
		Vector3 deltaPosition = endPosition - beginPosition;
		
		float countdown = coinRingDelay;
		// Delay by name: a ring whose name contains "1" waits 1.5 s, one with "2" waits 2 s, and
		// any other waits 1 s. A name containing both digits gets both offsets.
		if (ringObject.name.Contains("1")){
			countdown += coinRingDelayOffset;
		}
		if (ringObject.name.Contains("2")){
			countdown += (coinRingDelayOffset*2f);
		}
		
		ringObject.transform.position = beginPosition;
		
		while (countdown > 0f){
			countdown -= Time.deltaTime;
			yield return null;
		}
		
		// Move into position
		float timer = 0f;
		while (timer < bannerDuration){
			timer += Time.deltaTime;
			float t = Mathf.Clamp01(timer / bannerDuration);
			ringObject.transform.position = beginPosition + deltaPosition * bannerCurve.Evaluate(t);
			yield return null;
		}
	}

	IEnumerator ProcessCoin( GameObject coinObject ){
		Vector3 endScale = coinObject.transform.localScale;
		Vector3 beginScale = endScale * coinScalar;
		coinObject.transform.localScale = beginScale;
		
		int coinId = 0;
		// Coin delays: 2 s base, names containing "1" add 1.5 s (3.5 s total) and names containing
		// "2" add 3 s (5 s total). coinId follows the same digits.
		float countdown = coinRingDelay + coinExtraDelayOffset;
		if (coinObject.name.Contains("1")){
			countdown += (coinRingDelayOffset*3f);
			coinId = 1;
		}
		if (coinObject.name.Contains("2")){
			countdown += (coinRingDelayOffset*6f);
			coinId = 2;
		}
		
		coinObject.SetActive(false);
		while (countdown > 0f){
			countdown -= Time.deltaTime;
			yield return null;
		}
		
		// Count up
		coinObject.SetActive(true);
		// Only the last earned coin sets the message, as it appears. With coinCount 2, coin 1
		// shows "Great Work!" at 3.5 s.
		if (coinId == coinCount-1){
			SetMessageText();
		}
		
		float timer = 0f;
		float t = 0f;
		while (t < 1f){
			timer += Time.deltaTime;
			t = Mathf.Clamp01(timer / coinDuration);
			// The coin shrinks from eight times its resting size over coinDuration (0.5 s),
			// reusing textCurve for the easing.
			coinObject.transform.localScale = Vector3.Slerp(beginScale, endScale, textCurve.Evaluate(t));
			yield return null;
		}

		// Spawn an effect
		for( int i=0; i<coinEffectPrefabs.Length; i++ ){
			// Spawns one instance of each effect prefab, one unit along +z from the coin, keeping
			// the prefab's rotation and placed on the UI layer.
			GameObject effect = Instantiate( coinEffectPrefabs[i], coinObject.transform.position + Vector3.forward, coinEffectPrefabs[i].transform.rotation);
			effect.layer = LayerMask.NameToLayer("UI");
		}

		// The last coin finishing ends the intro; with coinCount 2 this is at about 4 s. With
		// coinCount 0 no coin matches, so only a click reaches JumpToEnd.
		if (coinId == coinCount-1){
			JumpToEnd();
		}
	}
	
	/// <summary>
	/// Uses the same fade-and-shrink as the defeat screen's text, but finishing does not call
	/// JumpToEnd; the coins end the intro instead.
	/// </summary>
	IEnumerator ProcessText()
	{
		Color beginColor = new Color(1f, 1f, 1f, 0f);
		Color endColor = Color.white;
		textEndScale = textObject.transform.localScale;
		Vector3 beginScale = textEndScale * textScalar;

		MeshRenderer meshRenderer = textObject.GetComponent<MeshRenderer>();
		Material mat = meshRenderer.material;
		mat.SetColor("_Color", beginColor);
		textObject.transform.localScale = beginScale;

		
		float countdown = textDelay;
		textObject.SetActive(false);
		
		while (countdown > 0f){
			countdown -= Time.deltaTime;
			yield return null;
		}
		
		textObject.SetActive(true);
		
		float timer = 0f;
		
		float t = 0f;
		while (t < 1f)
		{
			timer += Time.deltaTime;
			t = Mathf.Clamp01(timer / textDuration);
			
			mat.SetColor("_Color", Color.Lerp(beginColor, endColor, t));
			textObject.transform.localScale = Vector3.Slerp(beginScale, textEndScale, textCurve.Evaluate(t));
			
			yield return null;
		}
	}
}
