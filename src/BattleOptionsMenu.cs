/*
 * Runs a two-step battle options menu. The first box picks Exit, Quit or Restart, and the second
 * box asks for confirmation before acting. currentMenuOptionAction set to None means the first box
 * is showing. A non-None value tells the Yes button which action to run.
 */
using UnityEngine;

public class BattleOptionsMenu : Menu {
	public GameObject boxOptions;
	public GameObject btnExit;
	public GameObject btnQuit;
	public GameObject btnRestart;
	public GameObject btnReturn;

	public GameObject boxVerify;
	public GameObject btnNo;
	public GameObject btnYes;
	public TextMesh txtVerify;

	enum MenuOptionAction {
		None, Quit, Restart, Exit
	}
	MenuOptionAction currentMenuOptionAction;

	/// <summary>
	/// Opening hands the cursor to the UI camera and always starts on the first box.
	/// </summary>
	protected override void OnOpenMenu() {
		WorldCamera.Instance.cameraCursor.enabled = false;
		UICamera.Instance.cameraCursor.SetBroadcastCursorEvents(true);
		SetMenuOptionAction(MenuOptionAction.None);
	}

	protected override void OnCloseMenu() {
		// Closing restores the world cursor, stops UI cursor broadcasts and destroys the menu.
		WorldCamera.Instance.cameraCursor.enabled = true;
		UICamera.Instance.cameraCursor.SetBroadcastCursorEvents(false);
		Destroy(gameObject);
	}

	public void OnButtonTap(GameObject buttonObject) {
		if(currentMenuOptionAction == MenuOptionAction.None) {
			if(buttonObject.Equals(btnExit)) {
				SetMenuOptionAction(MenuOptionAction.Exit);
			} else if(buttonObject.Equals(btnQuit)) {
				SetMenuOptionAction(MenuOptionAction.Quit);
			} else if(buttonObject.Equals(btnRestart)) {
				SetMenuOptionAction(MenuOptionAction.Restart);
			} else if(buttonObject.Equals(btnReturn)) {
				// Return skips confirmation and switches straight back to the battle HUD.
				MenuManager.Instance.GoToMenu(EMenuType.BattleHud, 0.0f, 0.0f);
			}
		} else if(buttonObject.Equals(btnNo)) {
			SetMenuOptionAction(MenuOptionAction.None);
		} else if(buttonObject.Equals(btnYes) && currentMenuOptionAction == MenuOptionAction.Exit) {
			App.Instance.ExitApplication();
		} else if(buttonObject.Equals(btnYes) && currentMenuOptionAction == MenuOptionAction.Quit) {
			BattleFSM.Instance.GoToState(EBattleState.Exit);
		} else if(buttonObject.Equals(btnYes) && currentMenuOptionAction == MenuOptionAction.Restart) {
			App.Instance.RestartBattle();
		}
	}

	private string GetTextForAction(MenuOptionAction menuOptionAction) {
		// Returned for None, which has no case in the switch.
		string txt = "UNDEFINED";
		switch(menuOptionAction) {
		case MenuOptionAction.Exit:
			txt = "Exit the application? Are you sure?";
			break;
		case MenuOptionAction.Quit:
			txt = "Quit and return to the main menu?";
			break;
		case MenuOptionAction.Restart:
			txt = "Start a new game? Are you sure?";
			break;
		}
		return txt;
	}

	private void SetMenuOptionAction(MenuOptionAction newMenuOptionAction) {
		currentMenuOptionAction = newMenuOptionAction;

		// None shows the option list; any other action shows the verify box with its question.
		if(newMenuOptionAction == MenuOptionAction.None) {
			//show the first window
			boxOptions.SetActive(true);
			boxVerify.SetActive(false);
		} else {
			//show the second window with specified text and hide the first window
			boxOptions.SetActive(false);
			boxVerify.SetActive(true);
			
			txtVerify.text = GetTextForAction(currentMenuOptionAction);
		}
	}
}
