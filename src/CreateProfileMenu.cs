/*
 * Profile-creation screen that collects a player name from the keyboard and stores it in
 * ProfileData before moving to the campaign menu. Taps, Return and Escape switch an editing mode
 * through SetIsEnteringName, which keeps the name label, the input material and the Save button in
 * step. While editing is on, Update appends typed characters to playerName each frame.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class CreateProfileMenu : Menu {

	private const float CURSOR_DELAY			= 0.3f;

	public GameObject btnBack;
	public GameObject btnDeselectName;
	public GameObject btnName;
	public GameObject btnSave;
	public TextMesh txtName;
	public TextMesh txtSave;

	private bool isCursorVisible;
	private bool isEnteringName;
	/// <summary>
	/// Seconds left until isCursorVisible flips; it is reset to CURSOR_DELAY (0.3) on each flip and
	/// whenever editing starts.
	/// </summary>
	private float cursorCountdown;

	/// <summary>
	/// Buffer for the typed name; txtName shows it, or a placeholder when it is empty and editing
	/// is off.
	/// </summary>
	private string playerName				= string.Empty;
	private ProfileData profileData;

	public void OnButtonTap(GameObject buttonObject) {
		if (buttonObject.Equals(btnBack)) {
			MenuManager.Instance.GoToMenu(EMenuType.Main);
		} else if (buttonObject.Equals(btnDeselectName)) {
			SetIsEnteringName(false);
		} else if (buttonObject.Equals(btnName)) {
			SetIsEnteringName(!isEnteringName);
		} else if (buttonObject.Equals(btnSave)) {
			// Save is clickable only when editing is off and playerName is non-empty, and in that
			// state txtName.text equals playerName.
			profileData.SetName(txtName.text);
			MenuManager.Instance.GoToMenu(EMenuType.Campaign);
		} else {
			Debug.LogError(gameObject.name + " did not recognize " + buttonObject.name);
		}
	}

	protected override void OnCloseMenu() {
		Destroy(gameObject);
	}

	private void SetIsEnteringName(bool isEntering) {
		isEnteringName = isEntering;
		btnDeselectName.SetActive(isEnteringName);

		if (isEnteringName) {
			txtName.text = playerName;
			isCursorVisible = true;
			cursorCountdown = CURSOR_DELAY;
			btnName.GetComponent<MeshRenderer>().material = MenuManager.Instance.btnInputMaterial;
			SetSaveButtonActive(false);
		} else {
			if (playerName.Equals(string.Empty)) {
				txtName.text = "Click to enter your name";
				SetSaveButtonActive(false);
			} else {
				txtName.text = playerName;
				SetSaveButtonActive(true);
			}

			btnName.GetComponent<MeshRenderer>().material = MenuManager.Instance.btnActiveMaterial;
		}

		// DontRequireReceiver stops the broadcast from logging an error when nothing on the label
		// or its children handles UpdateTextMeshShadow.
		txtName.gameObject.BroadcastMessage("UpdateTextMeshShadow", SendMessageOptions.DontRequireReceiver);
	}

	private void SetSaveButtonActive(bool isActive) {
		if (isActive) {
			btnSave.GetComponent<MeshRenderer>().material = MenuManager.Instance.btnActiveMaterial;
			btnSave.GetComponent<Collider>().enabled = true;
			txtSave.color = MenuManager.Instance.txtColorActive;
		} else {
			btnSave.GetComponent<MeshRenderer>().material = MenuManager.Instance.btnInactiveMaterial;
			btnSave.GetComponent<Collider>().enabled = false;
			txtSave.color = MenuManager.Instance.txtColorInactive;
		}
	}

	private void Start() {
		profileData = new ProfileData(App.Instance.isDemo);
		SetIsEnteringName(false);
		SetSaveButtonActive(false);
	}

	protected override void OnOpenMenu() {
		// do nothing
	}

	private void Update() {
		// Return toggles editing, so one key both starts and finishes entry; Escape only ends it.
		if (Input.GetKeyDown(KeyCode.Return)) {
			SetIsEnteringName(!isEnteringName);
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			SetIsEnteringName(false);
		}

		if (isEnteringName) {
			cursorCountdown -= Time.deltaTime;
			if (cursorCountdown <= 0) {
				isCursorVisible = !isCursorVisible;
				cursorCountdown = CURSOR_DELAY;
			}

			// Each character is matched on its own, so only letters and digits pass; other
			// characters are dropped unless they are a backspace or a space.
			Regex r = new Regex("^[a-zA-Z0-9]*$");
			// At most one backspace and one space take effect per frame. For example, "ab\b\b"
			// appends a and b, the first backspace removes b and the second is ignored.
			bool hasPressedBackspace = false;
			bool hasPressedSpace = false;
			foreach (char achar in Input.inputString) {
				if (r.IsMatch(achar.ToString())) {
					if (!achar.Equals('\n') && !achar.Equals('\r')) {
						playerName += achar;
					}
				} else if (achar.Equals('\b') && !hasPressedBackspace) {
					if (playerName.Length > 0) {
						playerName = playerName.Substring(0, playerName.Length - 1);
						hasPressedBackspace = true;
					}
				} else if (achar.Equals(' ') && !hasPressedSpace) {
					playerName += " ";
					hasPressedSpace = true;
				}
			}

			txtName.text = playerName;

			txtName.gameObject.BroadcastMessage("UpdateTextMeshShadow", SendMessageOptions.DontRequireReceiver);
		}
	}
}
