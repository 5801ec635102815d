/*
 * A world-space scenario disc with three separate states. Enabled turns the collider on or off and
 * flips the disc over. Locked swaps the center material and ignores taps. Selected shows a glow
 * that spins every frame. Awake records the starting material and rotation that the setters go
 * back to.
 */
using UnityEngine;

public class ScenarioWorldButton : CursorTarget {

	public bool isEnabled { get; private set; }
	public bool isLocked { get; private set; }
	public bool isSelected { get; private set; }
	public GameObject imgGlow;
	
	public GameObject menuObject;
	public MeshRenderer discCenterRenderer;
	public Vector3 selectedOffset;
	public Material lockedMaterial;
	Material scenarioMaterial;
	Quaternion baseRotation;

	public override void OnCursorTap()
	{
		if(isLocked)
		{
			return;
		}
		
		// RequireReceiver logs an error if nothing under menuObject handles OnButtonTap; the
		// tapped GameObject is the argument.
		menuObject.BroadcastMessage("OnButtonTap", gameObject, SendMessageOptions.RequireReceiver);
	}

	public void SetEnabled(bool isEnabled)
	{
		this.isEnabled = isEnabled;
		GetComponent<Collider>().enabled = isEnabled;
		
		// Resetting to baseRotation first means repeated calls don't add another 180 degrees each
		// time.
		transform.rotation = baseRotation;
		
		if(!isEnabled)
		{
			transform.Rotate(Vector3.forward * 180, Space.Self);
			SetSelected(false);
		}
	}

	public void SetLocked(bool isLocked)
	{
		this.isLocked = isLocked;

		if(isLocked)
		{
			discCenterRenderer.material = lockedMaterial;
		}else{
			discCenterRenderer.material = scenarioMaterial;
		}
	}

	public void SetSelected(bool isSelected)
	{
		this.isSelected = isSelected;

		imgGlow.SetActive(isSelected);
	}
	
	void Awake()
	{
		scenarioMaterial = discCenterRenderer.material;

		baseRotation = transform.rotation;
		SetSelected(false);
	}
	
	void Update()
	{
		if(isSelected)
		{
			// 360 degrees per second around world up, whatever the frame rate.
			imgGlow.transform.Rotate(Vector3.up * 360 * Time.deltaTime, Space.World); 
		}
	}
}
