/*
 * Closes the board planks when opened, then checks every frame and begins the battle once they
 * stop moving.
 */
using UnityEngine;

public class BoardSetupMenu : Menu {

	protected override void OnOpenMenu() {
		Board.Instance.CloseBoardPlanks(2.0f);
	}

	private void Update() {
		if(!Board.Instance.AreBoardPlanksMoving()) {
			App.Instance.BeginBattle();
			// Disabling stops the polling, so BeginBattle runs only once.
			enabled = false;
		}
	}

	protected override void OnCloseMenu() {
		Destroy(gameObject);
	}
}
