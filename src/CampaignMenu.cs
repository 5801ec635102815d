/*
 * Drives the campaign selection screen. OnOpenMenu raises the board planks, loads the profile into
 * profileData, gives each chess piece button a pair of scenario ids and selects one based on the
 * last completed scenario. OnSelectPieceType then swaps in a new piece tray and sets up the
 * scenario tray. SelectSubScenarioId writes the chosen scenario's file name and id to App before
 * Play moves on to board setup. A message box, opened when the view finishes entering and the
 * final scenario is complete, blocks every tap except OK. Closing sinks the menu and destroys it
 * once the planks stop moving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Campaign menu.
/// </summary>
public class CampaignMenu : Menu
{

	// ======================================================================================================
	// Vars: Prefab references
	// ------------------------------------------------------------------------------------------------------
	public GameObject btnBack;
	public GameObject btnMessageOk;
	public GameObject btnPlay;
	public GameObject boxMessage;

	[Tooltip("Assign the pre-constructed tray object to this variable.")]
	public GameObject pieceTrayPrefab;
    public CampaignMenuScenarioTray scenarioTray;

    public TextMesh txtPlayerName;
    public TextMesh txtCoinCount;

	// ------------------------------------------------------------------------------------------------------
	// Vars: Content-based references
	// ------------------------------------------------------------------------------------------------------
	public ChessPieceButton[] chessPieceButtons;

	// ======================================================================================================

	[System.Serializable]
	public class ChessPieceButton {
		public EChessPieceType pieceType;
		public GameObject btnObject;

		private MeshRenderer btnMeshRenderer;
		private WorldButton button;

		public int scenarioId0 { get; private set; }
		public int scenarioId1 { get; private set; }

		public void Initialize(ProfileData profileData, int baseId){
			if (!profileData.HasUnlocked(pieceType)){
			}
			// Non-demo buttons receive baseId = index * 2, so button 2 covers scenarios 4 and 5.
			// Demo buttons receive baseId = index.
			scenarioId0 = baseId;
			scenarioId1 = baseId + 1;

			button = btnObject.GetComponent<WorldButton>();
		}

		public void SetSelected(bool isSelected, ProfileData profileData){
			button.SetSelected(isSelected);
		}
	}
	
	private bool isMessageWindowOpen = false;

	/// <summary>
	/// Set by OnSelectPieceType. SelectSubScenarioId reads its scenario ids, so it must be non-null
	/// by then.
	/// </summary>
	private ChessPieceButton selectedChessPieceButton;
	/// <summary>
	/// The tray on screen. When a new selection replaces it, it is told to slide out and it then
	/// destroys itself.
	/// </summary>
	private GameObject pieceTrayObjectCurrent;
	private GameObject pieceTrayObjectPrevious;

	private ProfileData profileData = null;

	private void Awake(){
		boxMessage.SetActive(false);
	}

	private void OnEnable()
	{
		// Subscribing while enabled and unsubscribing in OnDisable keeps the static event from
		// calling a disabled or destroyed menu.
		View.OnEnterViewComplete += ShowDemoMessageWindow;
	}
	
	private void OnDisable()
	{
		View.OnEnterViewComplete -= ShowDemoMessageWindow;
	}
	
	public void OnButtonTap ( GameObject buttonObject) {
		// While the message box is open, every tap other than OK is swallowed. OK closes the box
		// and turns cursor broadcasting back off.
		if (isMessageWindowOpen){
			// Tapped ok
			if (buttonObject.Equals(btnMessageOk)){
				boxMessage.SetActive(false);
				UICamera.Instance.cameraCursor.SetBroadcastCursorEvents(false);
				isMessageWindowOpen = false;
			}
			return;
		}

		if (buttonObject.Equals(btnBack)){
			App.Instance.ClearCampaignScenarioId();
			btnBack.GetComponent<WorldButton>().SetSelected(true);
			MenuManager.Instance.GoToMenu(EMenuType.Main);
		}

		else if (buttonObject.Equals(btnPlay)){
			btnPlay.GetComponent<WorldButton>().SetSelected(true);
			App.Instance.commanderPersona = ECommanderPersona.Computer;
			MenuManager.Instance.GoToMenu(EMenuType.BoardSetup);
		}
		else {
			// Deselect everything
			if (selectedChessPieceButton != null){
				Debug.Log(selectedChessPieceButton.btnObject.name);
				// Tapping the piece that is already selected returns early, so its tray is not
				// rebuilt.
				if (selectedChessPieceButton.btnObject.Equals(buttonObject)){
					return;
				}
			}
			else
				Debug.Log("selectedChessPieceButton is null");
			
			selectedChessPieceButton = null;
			
			// The tapped button goes to OnSelectPieceType, which selects it by piece type. Every
			// other button is deselected.
			for (int i=0; i<chessPieceButtons.Length; i++){
				if (chessPieceButtons[i].btnObject.Equals(buttonObject)){
					OnSelectPieceType( chessPieceButtons[i].pieceType, false );
				}
				else {
					chessPieceButtons[i].SetSelected( false, profileData );
				} 
			}
		}
	}
    public void SelectSubScenarioId(int id)
    {
        int scenarioId = -1;
        // Id 0 picks the button's first scenario, and any other id picks its second.
        if (id == 0)
        {
            scenarioId = selectedChessPieceButton.scenarioId0;
            
        }
        else
        {
            scenarioId = selectedChessPieceButton.scenarioId1;
        }

		if (scenarioId == -1)
		{
			Debug.LogError("campaignScenarioId is -1");
			return;
		}

        App.Instance.SetScenarioDataFileName(profileData.GetScenarioFilename(scenarioId));
        // The victory and defeat menus read this id back to mark the scenario complete.
        App.Instance.SetCampaignScenarioId(scenarioId);
        scenarioTray.SetScenarioSelected(id);
        scenarioTray.SetScenarioInfo(profileData.GetScenarioName(scenarioId), profileData.GetScenarioDescription(scenarioId));
    }

	protected override void OnCloseMenu()
	{
		Board.Instance.CloseBoardPlanks();

		StartCoroutine("SinkAndDestroy");
	}

	protected override void OnOpenMenu()
	{
		// Prep board
		Board.Instance.plankVisibleX = 0f;
		Board.Instance.plankVisibleY = 1f;
		Board.Instance.OpenBoardPlanks(1f);

		// Load profile
		profileData = new ProfileData(App.Instance.isDemo,false);

		// Prep pieces
		EChessPieceType pieceType = EChessPieceType.Pawn;
		if (App.Instance.isDemo){
            for (int i = 0; i < chessPieceButtons.Length; i++)
            {
                chessPieceButtons[i].Initialize(profileData, i);
            }
			
			// The demo treats each button as one scenario. The clamped id is used directly as a
			// button index, so scenarioCount must not exceed the button count.
			int scenarioId = Mathf.Clamp(profileData.lastCompletedScenarioId + 1, 0, profileData.scenarioCount-1);
			chessPieceButtons[scenarioId].SetSelected(true,profileData);
			pieceType = chessPieceButtons[scenarioId].pieceType;
            txtPlayerName.text = "BEGINNER SCENARIOS";
		}
		else {
			// Two scenarios per button. With last completed id 3, (3 + 1) / 2 = 2 selects button
			// 2, whose scenarios are 4 and 5. If the index is past the last button, none is
			// selected and pieceType stays Pawn.
			int buttonIndex = (profileData.lastCompletedScenarioId+1)/2;
			for (int i=0; i<chessPieceButtons.Length; i++){
				chessPieceButtons[i].Initialize(profileData,i*2);
				if (i == buttonIndex){
					chessPieceButtons[i].SetSelected(true,profileData);
					pieceType = chessPieceButtons[i].pieceType;
				}				
				else {
					chessPieceButtons[i].SetSelected(false,profileData);
				}
            }

            txtPlayerName.text = "KING " + profileData.name.ToUpper();
		}
		// Passing true snaps the first tray straight into place instead of popping it up.
		OnSelectPieceType( pieceType, true );
		
		// Animate
		StartCoroutine("RiseIntoView");
	}

	private void OnSelectPieceType( EChessPieceType pieceType, bool moveIntoPlaceImmediately = false )
	{
		// Deselect everything
		selectedChessPieceButton = null;
		for (int i=0; i<chessPieceButtons.Length; i++){
			// The first button with a matching type wins. If none matches, the selection stays
			// null, yet the scenario setup below relies on it.
			if (chessPieceButtons[i].pieceType.Equals(pieceType)){
				selectedChessPieceButton = chessPieceButtons[i];
				selectedChessPieceButton.SetSelected(true,profileData);
				break;
			}
		}
		
		// Bring in the new tray
		if (pieceTrayObjectCurrent != null){
			pieceTrayObjectCurrent.GetComponent<CampaignMenuPieceTray>().SlideOut();
		}
		
		// Construct the prefab group for the enum givens
		pieceTrayObjectCurrent = Instantiate( pieceTrayPrefab );
		pieceTrayObjectCurrent.transform.parent = transform;
		CampaignMenuPieceTray pieceTray = pieceTrayObjectCurrent.GetComponent<CampaignMenuPieceTray>();
		pieceTray.SetPieceInfo(pieceType);
		
		if (moveIntoPlaceImmediately){
			pieceTray.MoveIntoPlaceImmediately();
		}
		else {
			pieceTray.PopUp();
		}

		// Setup scenario tray
        if (App.Instance.isDemo){
            scenarioTray.SetScenarioCount(3);
            SelectSubScenarioId(0);
            scenarioTray.SetScenarioLocked(1,true);
            scenarioTray.SetScenarioLocked(2,true);
        }
        else
        {
            scenarioTray.SetScenarioCount(2);
            if (profileData.lastCompletedScenarioId < selectedChessPieceButton.scenarioId0){
                SelectSubScenarioId(0);
            }
            else if (profileData.lastCompletedScenarioId == selectedChessPieceButton.scenarioId0)
            {
                SelectSubScenarioId(1);
            } else
            {
                SelectSubScenarioId(0);
            }
        }
	}

	private IEnumerator RiseIntoView()
	{
		Vector3 beginPosition = Vector3.down*3f;
		Vector3 endPosition = Vector3.zero;

		float timer = 0f;
		float moveTime = 2f;
		// A primary action press cuts the rise short. The position is then snapped to the end
		// either way.
		while (timer < moveTime && !Inputs.PrimaryActionBegin()){
			// Clamping timer keeps timer / moveTime at most 1, so the lerp never overshoots.
			timer = Mathf.Clamp( timer + Time.deltaTime, 0f, moveTime);
			transform.position = Vector3.Lerp(beginPosition, endPosition, (timer / moveTime) );
			yield return null;
		}

		transform.position = endPosition;
		Board.Instance.OpenBoardPlanks(0f);
	}

	private IEnumerator SinkAndDestroy()
	{
		Vector3 beginPosition = Vector3.zero;
		Vector3 endPosition = Vector3.down*3f;
		
		float timer = 0f;
		float moveTime = 2f;
		while (timer < moveTime){
			timer = Mathf.Clamp( timer + Time.deltaTime, 0f, moveTime);
			transform.position = Vector3.Lerp(beginPosition, endPosition, (timer / moveTime) );
			yield return null;
		}
		
		// Wait for the board to drop
		while (Board.Instance.AreBoardPlanksMoving()) {
			yield return null;
		}
		
		Destroy(gameObject);
	}

	private void ShowDemoMessageWindow()
	{
		// Shown only when the last completed id equals the final scenario index, scenarioCount -
		// 1. It reads the profileData loaded in OnOpenMenu.
		if (profileData.lastCompletedScenarioId == profileData.scenarioCount-1){
			isMessageWindowOpen = true;
			// Cursor events are broadcast while the box is open, and the OK branch of OnButtonTap
			// turns them off again.
			UICamera.Instance.cameraCursor.SetBroadcastCursorEvents(true);
			boxMessage.SetActive(true);
		}
	}

}
