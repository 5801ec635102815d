/*
 * Runs the battle menu built from Unity UI elements: a toggled list of option buttons, a
 * battle-info modal and a yes/no dialog modal. Buttons call Select, which hides the open modals
 * and the list before showing the one the option needs, and records activeOption for the dialog.
 * isBattleActive becomes true on the first Start. After that, the list shows Continue and labels
 * Start as RESTART. Start clones the list template once per option and then closes the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BattleMenuCanvas : Menu {

	#region Public Members

	public static BattleMenuCanvas Instance;

	public GameObject battleMenuListButton;
	public GameObject listContainer;
	public BattleMenuCanvasButton toggleButton;

	public Button topBarButton;

	public GameObject scenarioNameObject;

	public GameObject battleInfoModal;
	public GameObject leaveModal;
	public GameObject exitModal;

	public GameObject dialogModal;
	public Text dialogModalText;

	public Text contextualHelpText;
	public Text scenarioNameText;

	public Text victoryConditionText;
	public Text defeatConditionText;

	#endregion

	#region Private Members

	/// <summary>
	/// Set when Start is first chosen; later Start taps ask for a restart instead.
	/// </summary>
	private bool isBattleActive = false;
    private bool isMenuOpen = false;
    private BattleMenuCanvasButton[] buttons;
	/// <summary>
	/// Records which option opened the dialog so SelectYes knows what is being confirmed;
	/// OnCloseMenu resets it to None.
	/// </summary>
	private EBattleMenuOption activeOption = EBattleMenuOption.None;

	private int buttonCount;

	#endregion

	#region Public Functions 

	public void Select(EBattleMenuOption buttonOption) {
		// Everything is hidden first, so at most one modal is left showing after the switch.
		dialogModal.SetActive(false);
		battleInfoModal.SetActive(false);
		CloseOptions();

		activeOption = buttonOption;
		switch (buttonOption) {
			case EBattleMenuOption.Battle_Info:
				battleInfoModal.SetActive(true);
				break;
			case EBattleMenuOption.Continue:
				CloseMenu();
				break;
			case EBattleMenuOption.Exit_Game:
				dialogModal.SetActive(true);
				dialogModalText.text = "EXIT CHESS HEROES?";
				break;
			case EBattleMenuOption.Leave_Battle:
				dialogModal.SetActive(true);
				dialogModalText.text = "RETURN TO THE MAIN MENU?";
				break;
			case EBattleMenuOption.Start:
				if (isBattleActive) {
					dialogModal.SetActive(true);
					dialogModalText.text = "RESTART BATTLE FROM THE BEGINNING?";
				} else {
					// The first Start closes the menu, and setting the flag afterwards makes
					// Continue and RESTART appear the next time the list opens.
					CloseMenu();
					isBattleActive = true;
				}
				break;
			case EBattleMenuOption.Toggle:
				ToggleMenuOpen();
				break;
			default:
				break;
		}
	}

	public void SelectNo() {
		// Any "no" answer closes the whole menu rather than returning to the list.
		CloseMenu();
	}

	public void SelectYes() {
		// Only Exit_Game acts on "yes" here; other options leave the dialog open.
		if (activeOption == EBattleMenuOption.Exit_Game) {
			if (App.Instance) {
				App.Instance.ExitApplication();
			} else {
				//dev mode exit
				Application.Quit();
			}
		}
	}

	public void SetScenarioData(ScenarioData data) {
		scenarioNameText.text = data.name;
	}

	public void ToggleMenuOpen() {
		if (isMenuOpen) {
			CloseMenu();
		} else {
			OpenOptions();
		}
	}

	#endregion

	#region Menu Overrides

	protected override void OnCloseMenu() {
		CloseModals();
		CloseOptions();
		scenarioNameObject.SetActive(false);

		isMenuOpen = false;
		activeOption = EBattleMenuOption.None;
	}

	protected override void OnOpenMenu() {
	}

	#endregion

	#region Unity Functions

	private void Awake() {
		Instance = this;
	}

	private void Start() {
		contextualHelpText.gameObject.SetActive(false);

		// The array is sized to the full enum count, but slot 0 is never filled and every loop
		// starts at index 1.
		buttonCount = Enum.GetValues(typeof(EBattleMenuOption)).Length;
		toggleButton.Initialize(this, EBattleMenuOption.None);
		buttons = new BattleMenuCanvasButton[buttonCount];

		// The template button itself becomes the Toggle entry at slot 1, and clones fill slots 2
		// and up.
		buttons[1] = battleMenuListButton.GetComponent<BattleMenuCanvasButton>();
		buttons[1].Initialize(this, EBattleMenuOption.Toggle);

		for (int i = 2; i < buttonCount; ++i) {
			GameObject clone = Instantiate(battleMenuListButton, battleMenuListButton.transform.localPosition, Quaternion.identity);
			RectTransform rect = clone.GetComponent<RectTransform>();
			rect.SetParent(listContainer.transform, false);
			// Each clone is stacked one button height lower per step. For example, with a height
			// of 40, index 2 sits at -40 and index 3 at -80 inside the container.
			rect.localPosition = new Vector2(0, rect.sizeDelta.y * -(i - 1));
			buttons[i] = clone.GetComponent<BattleMenuCanvasButton>();
			buttons[i].Initialize(this, (EBattleMenuOption) i);
		}

		// Runs before CloseMenu, so Continue starts hidden and Start reads START.
		SetBattleIsActive(false);
		CloseMenu();
	}

	private void Update() {
	}

	#endregion

	#region Private Functions 

	private void CloseModals() {
		battleInfoModal.SetActive(false);
		dialogModal.SetActive(false);
	}

	private void CloseOptions() {
		SetListButtonsActive(false);
	}

	private void OpenOptions() {
		scenarioNameObject.SetActive(true);
		SetListButtonsActive(true);
		// Only opening the list sets isMenuOpen, which ToggleMenuOpen uses to decide whether to
		// close.
		isMenuOpen = true;
	}

	private void SetBattleIsActive(bool isActive) {
		for (int i = 1; i < buttonCount; ++i) {
			buttons[i].SetBattleIsActive(isActive);
		}
	}
		
	private void SetListButtonsActive(bool isActive) {
		for (int i = 1; i < buttonCount; ++i) {
			if (buttons[i].buttonOption == EBattleMenuOption.Continue) {
				// Continue appears only while the list is shown and the battle is active.
				buttons[i].gameObject.SetActive(isActive && isBattleActive);
			} else {
				buttons[i].gameObject.SetActive(isActive);
				if (isActive && buttons[i].buttonOption == EBattleMenuOption.Start && isBattleActive) {
					// Once the battle is active, Start is relabelled each time the list opens.
					buttons[i].gameObject.GetComponentInChildren<Text>().text = "RESTART";
				}
			}
		}
	}

	#endregion
}
