/*
 * Runs the in-battle HUD: a toggleable list of battle options, a yes/no dialog, a conditions panel
 * and status and debug text. Menu buttons report taps to OnMenuOptionTapped, which stores the
 * option in selectedOption and opens the matching panel. Dialog buttons report to
 * OnDialogOptionTapped, which acts on that stored option. ReturnToBattle closes every panel and
 * turns the world camera cursor back on. On its first call it also marks the battle as started,
 * which reveals Continue and relabels Start. Awake builds the option list from a prefab, and
 * Update shows or hides the debug text to follow App's debug flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class BattleHud : Menu {
	#region Enumerations

	#endregion

	#region Public Members

	/// <summary>
	/// Set in Awake, so it points at the most recently awoken HUD.
	/// </summary>
	public static BattleHud Instance;

	public GameObject listButtonPrefab;

	/// <summary>
	/// True while any HUD panel is open; the Toggle option reads it to decide between opening the
	/// list and returning to battle.
	/// </summary>
	public bool isActive { get; set; }

	public GameObject scenarioNameObject;

	public GameObject conditionsObject;
	public BattleHudMessage battleHudMessage;
	public TextMesh defeatTextMesh;
	public TextMesh victoryTextMesh;
	public Text scenarioNameText;

	public BattleMenuButton toggleButton;
	public BattleMenuButton dialogNoButton;
	public BattleMenuButton dialogYesButton;
	public BattleMenuButton conditionsOkButton;

	public GameObject dialogObject;
	public TextMesh dialogQuestionTextMesh;

	public GameObject warningBkg;

	public TextMesh actionTextMesh;
	public TextMesh commanderTextMesh;
	public TextMesh soldierTextMesh;
	public TextMesh warningTextMesh;

	public GameObject[] topRowIcons;

	public GameObject btnCpuGo;
	public GameObject boxCpuDebug;

	//Battle Action Debug Reporting
	public GameObject battleActionDisplayPrefab;
	public TextMesh battleStateTextMesh;
	public TextMesh camTargetTextMesh;
	public TextMesh soldierStateTextMesh;
	private ArrayList debugBattleActions;

	#endregion

	#region Private Members

	/// <summary>
	/// Vertical gap, in world units, between consecutive cloned list buttons.
	/// </summary>
	private const float listButtonOffsetY = 1.4f;

	/// <summary>
	/// One button per enum value from index 2 upward, created in Awake; index i holds option i + 2.
	/// </summary>
	private BattleMenuButton[] menuButtons;

	/// <summary>
	/// Stays false until the first ReturnToBattle. It hides Continue and makes Start begin the
	/// battle instead of asking to restart.
	/// </summary>
	private bool hasBattleStarted = false;

	/// <summary>
	/// The last option tapped. OnDialogOptionTapped reads it to know which question the yes or no
	/// answers.
	/// </summary>
	private EBattleMenuOption selectedOption = EBattleMenuOption.Toggle;

	private int buttonCount;

	private Vector3 topListButtonPosition;

	#endregion

	#region Public Functions

	public void OnMenuOptionTapped(EBattleMenuOption option) {
		//block any presses while the dialog or conditions is up
		if (dialogObject.activeSelf) {
			return;
		}
		if (conditionsObject.activeSelf) {
			return;
		}

		SoundManager.Instance.PlaySound(ESoundType.Menu_Click, Vector3.zero);

		selectedOption = option;
		switch (option) {
			case EBattleMenuOption.Battle_Info:
				SetOptionsVisible(false);
				// The guard above has already returned if the panel was showing, so this always
				// passes true here.
				SetConditionsVisible(!conditionsObject.activeSelf);
				toggleButton.SetSelected(false);
				isActive = true;
				// Each branch that opens a panel disables the world camera cursor; ReturnToBattle
				// re-enables it.
				WorldCamera.Instance.cameraCursor.enabled = false;
				break;
			case EBattleMenuOption.Continue:
				ReturnToBattle();
				break;
			case EBattleMenuOption.Exit_Game:
				SetOptionsVisible(false);
				toggleButton.SetSelected(false);
				SetDialogVisible(true, "EXIT THE APPLICATION?");
				isActive = true;
				WorldCamera.Instance.cameraCursor.enabled = false;
				break;
			case EBattleMenuOption.Leave_Battle:
				SetOptionsVisible(false);
				toggleButton.SetSelected(false);
				SetDialogVisible(true, "LEAVE THIS BATTLE?");
				isActive = true;
				WorldCamera.Instance.cameraCursor.enabled = false;
				break;
			case EBattleMenuOption.Start:
				// The first Start only closes the HUD and starts the battle; later taps ask for
				// confirmation to restart.
				if (!hasBattleStarted) {
					ReturnToBattle();
				} else {
					SetOptionsVisible(false);
					toggleButton.SetSelected(false);
					SetDialogVisible(true, "RESTART?");
					isActive = true;
					WorldCamera.Instance.cameraCursor.enabled = false;
				}
				break;
			case EBattleMenuOption.Toggle:
				if (isActive) {
					ReturnToBattle();
				} else {
					isActive = true;
					SetScenarioNameVisible(true);
					SetOptionsVisible(true);					
					toggleButton.SetSelected(true);
					WorldCamera.Instance.cameraCursor.enabled = false;
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// The conditions OK button is initialized as a dialog button, so it arrives here with
	/// selectedOption Battle_Info, and either answer just returns to battle.
	/// </summary>
	public void OnDialogOptionTapped(bool yes) {
		switch (selectedOption) {
			case EBattleMenuOption.Battle_Info:
				ReturnToBattle();
				break;
			case EBattleMenuOption.Exit_Game:
				if (yes) {
					App.Instance.ExitApplication();
				} else {
					ReturnToBattle();
				}
				break;
			case EBattleMenuOption.Leave_Battle:
				if (yes) {
					// Leaving fades in from black over 0.5 seconds while the battle state machine
					// moves to Exit; the HUD panels are not closed here.
					ScreenFader.Instance.FadeInFromColor(Color.black, 0.5f);
					BattleFSM.Instance.GoToState(EBattleState.Exit);
				} else {
					ReturnToBattle();
				}
				break;
			case EBattleMenuOption.Start:
				if (yes) {
					// Closes the HUD and restores the cursor before asking App to restart the
					// battle.
					ReturnToBattle();
					App.Instance.RestartBattle();
				} else {
					ReturnToBattle();
				}
				break;
			case EBattleMenuOption.Toggle:
				break;
			default:
				break;
		}
	}

	public void SetWarningVisible(bool value) {
		warningBkg.SetActive(value);
		warningTextMesh.gameObject.SetActive(value);
	}

	public void ShowCommanderView() {
		BattleCamera.Instance.ShowCommanderView(BattleFSM.Instance.GetActiveCommanderId());
	}
		
	public void UndoLastMove() {
		Debug.Log("undo!");
	}

	public void SetActionText(string text) {
		actionTextMesh.text = text;
	}

	public void SetBattleStateText(string text) {
		battleStateTextMesh.text = "BATTLE STATE: " + text;
	}

	public void SetCamTargetText(string text) {
		camTargetTextMesh.text = "CAM TARGET: " + text;
	}

	public void SetActiveCommander(Commander commander) {
		commanderTextMesh.text = commander.GetPlayerName();

		//if the commander is a cpu and we want them to show their moves, then show the cpu debug box
		boxCpuDebug.SetActive(App.Instance.debugCpuCommander && commander.isComputer);
	}

	public void SetConditionsVisible(bool isVisible) {
		conditionsObject.SetActive(isVisible);
		// Resets the OK button's tint instantly, so a highlight left from the last visit does not
		// show.
		conditionsOkButton.GoToState(BattleMenuButton.State.Default, true);
		SetScenarioNameVisible(isVisible);
	}

	public void SetDialogVisible(bool isVisible, string questionText = "") {
		dialogObject.SetActive(isVisible);
		dialogNoButton.GoToState(BattleMenuButton.State.Default, true);
		dialogYesButton.GoToState(BattleMenuButton.State.Default, true);
		// An empty string keeps the previous question, which lets ReturnToBattle hide the dialog
		// without clearing its text.
		if (questionText != string.Empty) {
			dialogQuestionTextMesh.text = questionText;
		}
		SetScenarioNameVisible(isVisible);
	}

	public void SetScenarioData(ScenarioData data) {
		scenarioNameText.text = data.name;
		// Condition 0 goes to the victory text and condition 1 to the defeat text, so the scenario
		// needs at least two conditions.
		victoryTextMesh.text = BreakText.ConvertText(data.victoryConditions[0].GetDescription(), 28);
		defeatTextMesh.text = BreakText.ConvertText(data.victoryConditions[1].GetDescription(), 28);
	}

	public void SetScenarioNameVisible(bool isVisible) {
		scenarioNameObject.SetActive(isVisible);
	}

	public void SetSoldierText(string text) {
		soldierTextMesh.text = text;
	}

	public void SetSoldierStateText(string text) {
		soldierStateTextMesh.text = "SOLDIER STATE: " + text;
	}

	public void SetWarning(string text) {
		SetWarningVisible(true);
		warningTextMesh.text = text;
	}

	#endregion

	#region Menu Overrides

	protected override void OnOpenMenu() {
	}

	protected override void OnCloseMenu() {
		// Closing through the menu system destroys the whole HUD object rather than hiding it.
		Destroy(gameObject);
	}

	#endregion

	#region Unity Functions

	private void Awake() {
		Instance = this;

		SetWarningVisible(false);

		//set the debug text visibility at start
		battleStateTextMesh.gameObject.SetActive(false);
		camTargetTextMesh.gameObject.SetActive(false);
		soldierStateTextMesh.gameObject.SetActive(false);
		boxCpuDebug.SetActive(false);

		toggleButton.Initialize(this, EBattleMenuOption.Toggle);

		// The first two enum values get no list button. For example, an 8-value enum gives 6
		// buttons for values 2 through 7, placed 0, 1.4, 2.8 and so on units below the prefab.
		buttonCount = Enum.GetValues(typeof(EBattleMenuOption)).Length - 2;
		menuButtons = new BattleMenuButton[buttonCount];

		topListButtonPosition = listButtonPrefab.transform.position;
		for (int i = 0; i < buttonCount; ++i) {
			Vector3 newButtonPosition = topListButtonPosition + (Vector3.down * listButtonOffsetY * i);
			// Clones take the prefab's position and rotation, then become children of the HUD so
			// they move and hide with it.
			GameObject clone = Instantiate(listButtonPrefab, newButtonPosition, listButtonPrefab.transform.rotation);
			clone.transform.parent = transform;
			menuButtons[i] = clone.GetComponent<BattleMenuButton>();
			menuButtons[i].Initialize(this, (EBattleMenuOption) (i + 2));
		}
		// The prefab only serves as a template, so it is hidden and only its clones are shown.
		listButtonPrefab.SetActive(false);

		// The list starts hidden; it also needs menuButtons to be filled, so it runs after the
		// loop.
		SetOptionsVisible(false);

		dialogNoButton.InitializeDialog(this, false);
		dialogYesButton.InitializeDialog(this, true);
		dialogObject.SetActive(false);

		scenarioNameObject.SetActive(false);
		
		conditionsOkButton.InitializeDialog(this, true);
		conditionsObject.SetActive(false);
	}

	private void ReturnToBattle() {
		if (!hasBattleStarted) {
			hasBattleStarted = true;

			// Runs only on the first return, relabelling Start to RESTART once the battle is under
			// way.
			for (int i = 0; i < menuButtons.Length; ++i) {
				if (menuButtons[i].buttonOption == EBattleMenuOption.Start) {
					menuButtons[i].SetText("RESTART");
				}
			}
		}

		toggleButton.SetSelected(false);

		SetConditionsVisible(false);
		SetDialogVisible(false, string.Empty);
		SetOptionsVisible(false);
		SetScenarioNameVisible(false);

		// Clearing isActive means the next Toggle opens the list again.
		isActive = false;
		WorldCamera.Instance.cameraCursor.enabled = true;
	}

	private void SetOptionsVisible(bool isVisible) {
		for (int i = 0; i < buttonCount; ++i) {
			if (menuButtons[i].buttonOption == EBattleMenuOption.Continue) {
				// Continue shows only once the battle has started, even when the list is being
				// shown.
				menuButtons[i].gameObject.SetActive(hasBattleStarted && isVisible);
			} else {
				menuButtons[i].gameObject.SetActive(isVisible);
			}
			// Every button snaps back to the Default tint, which clears any Highlighted or Pressed
			// tint from the last time the list was open.
			menuButtons[i].GoToState(BattleMenuButton.State.Default, true);
		}
	}

	private void Start() {
		UICamera.Instance.cameraCursor.SetBroadcastCursorEvents(true);
	}

	private void Update() {
		// Skipped when no App exists. Otherwise the three debug texts follow isDebugEnabled every
		// frame, overriding the hidden state set in Awake.
		if (App.Instance) {
			battleStateTextMesh.gameObject.SetActive(App.Instance.isDebugEnabled);
			camTargetTextMesh.gameObject.SetActive(App.Instance.isDebugEnabled);
			soldierStateTextMesh.gameObject.SetActive(App.Instance.isDebugEnabled);
		}
	}

	#endregion
}
