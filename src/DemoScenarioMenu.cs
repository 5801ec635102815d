/*
 * Demo scenario picker that rises into view, shows the chosen scenario on a set of info trays, and
 * sinks away when closed. It has two tray sets: A from the scene and B cloned from A in Awake.
 * Each change of scenario fills the idle set with the new data and animates it in while the shown
 * set animates out. Taps are ignored until Update has stepped every tray to rest. Back and Play
 * hand control to MenuManager.
 */
using UnityEngine;
using System;
using System.Collections;

public class DemoScenarioMenu : Menu {

	private const float downOffset				= 2;
	private const float moveDuration			= 2;
	private const float movePlanksDelay			= 0.5f;

	public DiageticInfoTray[] infoTraysA;
	public WorldButton[] scenarioButtons;
	public Material pushedButtonMaterial;
	public WorldButton backButton;
	public WorldButton playButton;

	private bool waitingForTrays;
	/// <summary>
	/// Game objects of the B trays, index-matched to infoTraysA; created and owned by this menu.
	/// </summary>
	private bool activeTrayIsB;
	private DiageticInfoTray[] infoTraysB;
	private GameObject selectedButtonObject;
	private int currentScenarioId;
	private ScenarioData currentScenarioData;

	private ScenarioTrayCollection scenarioTrayA;
	private ScenarioTrayCollection scenarioTrayB;

	public void OnButtonTap(GameObject buttonObject) {
		// While trays are moving, a tap does nothing and plays no click.
		if (waitingForTrays) {
			return;
		}

		SoundManager.Instance.PlaySound(ESoundType.Menu_Click, Vector3.zero);

		if (buttonObject.Equals(backButton.gameObject)) {
			backButton.SetSelected(true);
			MenuManager.Instance.GoToMenu(EMenuType.Main);
		} else if (buttonObject.Equals(playButton.gameObject)) {
			playButton.SetSelected(true);
			MenuManager.Instance.GoToMenu(EMenuType.BoardSetup);
		} else if (buttonObject.name.Contains("btn_scenario")) {
			if (buttonObject.Equals(selectedButtonObject)) {
				return;
			}

			selectedButtonObject = buttonObject;

			// Only the last character of the name becomes the id, so "btn_scenario3" gives 3 and
			// ids run 0 to 9.
			string s = buttonObject.name.Remove(0, buttonObject.name.Length - 1);
			int id = -1;
			int.TryParse(s, out id);
			if (id >= 0) {
				App.Instance.LoadDemoScenario(id);
				currentScenarioData = new ScenarioData(App.Instance.GetScenarioTextAsset());
				ShowDemoScenario(id);
			}
		}
	}

	protected override void OnCloseMenu() {
		StartCoroutine("SinkAndDestroy");
	}

	protected override void OnOpenMenu() {
		StartCoroutine("RiseIntoView");
	}

	private IEnumerator RiseIntoView() {
		// Moves the menu from downOffset (2) units below the origin up to the origin over
		// moveDuration (2) seconds, with the plank calls placed around it. A primary action ends
		// the loop early, and the position then snaps to the end.
		Vector3 beginPosition = Vector3.down * downOffset;
		Vector3 endPosition = Vector3.zero;
		
		float timer = 0;
		
		Board.Instance.plankVisibleX = 0;
		Board.Instance.plankVisibleY = 1;
		Board.Instance.OpenBoardPlanks(1.5f);
		
		// Shows scenario 0 on tray set A directly, with no tray animation, while the menu rises.
		ShowDemoScenario(0, true);
		
		while (timer < moveDuration && !Inputs.PrimaryActionBegin()) {
			timer += Time.deltaTime;
			
			transform.position = Vector3.Lerp(beginPosition, endPosition, Mathf.Clamp01(timer / moveDuration));
			yield return null;
		}
		
		transform.position = endPosition;
		Board.Instance.OpenBoardPlanks(0);
	}

	private IEnumerator SinkAndDestroy() {
		Vector3 beginPosition = Vector3.zero;
		Vector3 endPosition = Vector3.down * downOffset;

		float timer = 0;
		
		while (timer < moveDuration) {
			timer += Time.deltaTime;

			transform.position = Vector3.Lerp(beginPosition, endPosition, Mathf.Clamp01(timer / moveDuration));
			
			// From movePlanksDelay (0.5 s) on, the close call is made on any frame in which the
			// planks are not moving.
			if (!Board.Instance.AreBoardPlanksMoving() && timer >= movePlanksDelay) {
				Board.Instance.CloseBoardPlanks(1.5f);
			}
			
			yield return null;
		}

		// Destroy waits until the planks have stopped, even after the sink has finished.
		while (Board.Instance.AreBoardPlanksMoving()) {
			yield return null;
		}

		Destroy(gameObject);
	}

	// Use this for initialization
	private void Awake() {
		infoTraysB = new DiageticInfoTray[infoTraysA.Length];
		for (int i = 0; i < infoTraysA.Length; i++) {
			// Cloned trays keep A's world pose and are then parented to this menu;
			// SnapToLowPosition puts them at their Low spot until their first move.
			GameObject newObject = Instantiate(infoTraysA[i].gameObject, infoTraysA[i].transform.position, infoTraysA[i].transform.rotation);
			newObject.transform.parent = transform;
			infoTraysB[i] = newObject.GetComponent<DiageticInfoTray>();
			infoTraysB[i].SnapToLowPosition();
		}

		scenarioTrayA = new ScenarioTrayCollection(infoTraysA);
		scenarioTrayB = new ScenarioTrayCollection(infoTraysB);
		
		transform.position = Vector3.down * downOffset;
	}

	/// <summary>
	/// Fills the idle tray set and animates the swap. Choosing a lower or equal id drops the shown
	/// trays to Low while the new trays slide in from offscreen to Medium and rise to High. A
	/// higher id drops the shown trays to Medium and slides them off, while the new ones wait at
	/// Low and then rise.
	/// </summary>
	private void ShowDemoScenario(int newScenarioId, bool skipTransition = false) {
		App.Instance.LoadDemoScenario(newScenarioId);
		currentScenarioData = new ScenarioData(App.Instance.GetScenarioTextAsset());

		// The previous button is cleared first, so on a first call with both ids at 0 the button
		// still ends up selected.
		scenarioButtons[currentScenarioId].SetSelected(false);
		scenarioButtons[newScenarioId].SetSelected(true, pushedButtonMaterial);

		if (skipTransition) {
			if (activeTrayIsB) {
				scenarioTrayB.SetData(currentScenarioData);
			} else {
				scenarioTrayA.SetData(currentScenarioData);
			}
		} else {
			DiageticInfoTray[] mediumTrayArray = infoTraysB;
			DiageticInfoTray[] highTrayArray = infoTraysA;

			if (activeTrayIsB) {
				mediumTrayArray = infoTraysA;
				highTrayArray = infoTraysB;
				scenarioTrayA.SetData(currentScenarioData);
			} else {
				scenarioTrayB.SetData(currentScenarioData);
			}

			if (newScenarioId <= currentScenarioId) {
				for (int i = 0; i < infoTraysA.Length; i++) {
					highTrayArray[i].ExitLow();
					mediumTrayArray[i].EnterMedium();
				}
			} else {
				for (int i = 0; i < infoTraysA.Length; i++) {
					highTrayArray[i].ExitMedium();
					mediumTrayArray[i].EnterLow();
				}
			}

			// The flag flips only on the animated path, so it always names the set that ends at
			// High.
			activeTrayIsB = !activeTrayIsB;

			waitingForTrays = true;
		}
		currentScenarioId = newScenarioId;
	}

	private void Start() {
		WorldCamera.Instance.cameraCursor.enabled = true;
		WorldCamera.Instance.cameraCursor.SetBroadcastCursorEvents(true);
		App.Instance.commanderPersona = ECommanderPersona.Computer;
	}

	// Update is called once per frame
	private void Update() {
		if (waitingForTrays) {
			bool areAnyMoving = false;
			for (int i = 0; i < infoTraysA.Length; i++) {
				infoTraysA[i].Process();
				infoTraysB[i].Process();

				if (infoTraysA[i].IsMoving()) {
					areAnyMoving = true;
				}
				if (infoTraysB[i].IsMoving()) {
					areAnyMoving = true;
				}
			}

			// The trays are stepped only here, so their motion runs only while waitingForTrays is
			// set.
			waitingForTrays = areAnyMoving;
		}
	}

	private class ScenarioTrayCollection {
		private ChessboardTray chessboardTray;
		private ConditionTray victoryTray;
		private ConditionTray lossTray;
		private DescriptionTray descriptionTray;

		/// <summary>
		/// The trays must be in this order: victory, loss, description, chessboard, so infoTraysA
		/// needs at least four entries.
		/// </summary>
		public ScenarioTrayCollection(DiageticInfoTray[] infoTrays) {
			victoryTray				= new ConditionTray(infoTrays[0].gameObject);
			lossTray				= new ConditionTray(infoTrays[1].gameObject);
			descriptionTray			= new DescriptionTray(infoTrays[2].gameObject);
			chessboardTray			= new ChessboardTray(infoTrays[3].gameObject);
		}

		public void SetData(ScenarioData data) {
			descriptionTray.SetData(data.name, "DEMO", data.description);
			chessboardTray.SetData(data);
			// victoryConditions[0] is shown as the win condition and [1] as the loss condition.
			victoryTray.SetDescription(data.victoryConditions[0].GetDescription());
			lossTray.SetDescription(data.victoryConditions[1].GetDescription());
		}
	}

	private class ChessboardTray {
		private ChessboardGizmo chessboardGizmo;

		public ChessboardTray(GameObject trayObject) {
			chessboardGizmo = trayObject.transform.GetComponentInChildren<ChessboardGizmo>();
		}

		public void SetData(ScenarioData data) {
			chessboardGizmo.CreateBoard(data, true);

			for (int i = 0; i < data.startingPieces[0].Count; i++) {
				AddPieceFromString((string)data.startingPieces[0][i], false);
			}

			for (int i = 0; i < data.startingPieces[1].Count; i++) {
				AddPieceFromString((string)data.startingPieces[1][i], true);
			}
		}

		private void AddPieceFromString(string pieceLine, bool isPlayer2) {
			pieceLine = pieceLine.Trim();
			
			// A line has the form "x,y,TypeName"; for example "3,0,King" places a King piece on
			// tile (3,0). A type name with no match stays None, and a number that fails to parse
			// stays 0.
			string[] parsedArray = pieceLine.Split(","[0]);
			EChessPieceType pieceType = EChessPieceType.None;
			// Casts each index from 0 up to the member count, so the match relies on
			// EChessPieceType values running contiguously from 0.
			for (int i = 0; i < Enum.GetValues(typeof(EChessPieceType)).Length; i++) {
				EChessPieceType compareType = (EChessPieceType)i;
				if (parsedArray[2].Equals(compareType.ToString())) {
					pieceType = compareType;
					break;
				}
			}
			int tileX = 0;
			int.TryParse(parsedArray[0], out tileX);
			int tileY = 0;
			int.TryParse(parsedArray[1], out tileY);
			
			chessboardGizmo.AddChessPiece(pieceType, tileX, tileY, isPlayer2);
		}
	}

	private class ConditionTray {
		private TextMesh txtDesc;

		public ConditionTray(GameObject trayObject) {
			txtDesc = trayObject.transform.Find("txt_desc").GetComponent<TextMesh>();
			if (txtDesc == null) {
				Debug.LogError(trayObject.name + " does not have child named txt_desc");
			}

			SetDescription(string.Empty);
		}

		public void SetDescription(string text) {
			txtDesc.text = BreakText.ConvertText(text, 28);
		}
	}

	private class DescriptionTray {
		private TextMesh txtTitle;
		private TextMesh txtType;
		private TextMesh txtDesc;

		public DescriptionTray(GameObject trayObject) {
			txtTitle = trayObject.transform.Find("txt_title").GetComponent<TextMesh>();
			if (txtTitle == null) {
				Debug.LogError(trayObject.name + " does not have child named txt_title");
			}
			txtType = trayObject.transform.Find("txt_type").GetComponent<TextMesh>();
			if (txtType == null) {
				Debug.LogError(trayObject.name + " does not have child named txt_type");
			}
			txtDesc = trayObject.transform.Find("txt_desc").GetComponent<TextMesh>();
			if (txtDesc == null) {
				Debug.LogError(trayObject.name + " does not have child named txt_desc");
			}

			SetData(string.Empty, string.Empty, string.Empty);
		}

		public void SetData(string title, string type, string description) {
			txtTitle.text = title;
			txtType.text = type;
			txtDesc.text = BreakText.ConvertText(description, 25);
		}
	}
}
