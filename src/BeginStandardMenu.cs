/*
 * Runs the start menu for a standard game. Back returns to the main menu. The Computer and Human
 * buttons both switch to the battle view, set standard chess, record the opponent persona and open
 * board setup.
 */
using UnityEngine;

public class BeginStandardMenu : Menu {
	public GameObject btnBack;
	public GameObject btnComputer;
	public GameObject btnHuman;

	protected override void OnOpenMenu() {
	}

	protected override void OnCloseMenu() {
		Destroy(gameObject);
	}

	void Awake() {
	}

	public void OnButtonTap(GameObject buttonObject) {
		if(buttonObject.Equals(btnBack)) {
			//go back to main screen
			MenuManager.Instance.GoToMenu(EMenuType.Main);
		} else if(buttonObject.Equals(btnComputer)) {
			//start battle with computer
			ViewManager.Instance.GoToView(EViewName.Battle, 10.0f);
			App.Instance.SetStandardChess();
			App.Instance.commanderPersona = ECommanderPersona.Computer;
			MenuManager.Instance.GoToMenu(EMenuType.BoardSetup);
		} else if(buttonObject.Equals(btnHuman)) {
			//start battle with human
			ViewManager.Instance.GoToView(EViewName.Battle, 10.0f);
			App.Instance.SetStandardChess();
			App.Instance.commanderPersona = ECommanderPersona.Human;
			MenuManager.Instance.GoToMenu(EMenuType.BoardSetup);
		} else {
			// Any other button is logged as an error with both object names and has no other
			// effect.
			Debug.LogError(this.gameObject.name + " did not recognize " + buttonObject.name);
		}
	}
}
