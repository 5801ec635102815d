/*
 * Links one Unity UI button to a BattleMenuCanvas option. It labels itself from the option name,
 * forwards clicks to the canvas's Select, and updates its Start or Continue appearance when the
 * battle begins.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleMenuCanvasButton : MonoBehaviour {
	#region Public Members

	public EBattleMenuOption buttonOption { get; private set; }

	#endregion

	#region Private Members

	private BattleMenuCanvas parentMenu;

	#endregion

	#region Public Functions

	public void Initialize(BattleMenuCanvas parentMenu, EBattleMenuOption buttonOption) {
		this.parentMenu = parentMenu;
		this.buttonOption = buttonOption;

		// The first Text found on the object or its children gets the label, written in upper case
		// with underscores turned into spaces; no text is set if none exists.
		if (gameObject.GetComponentInChildren<Text>()) {
			string txt = buttonOption.ToString();
			txt = txt.ToUpper();
			txt = txt.Replace('_', ' ');
			gameObject.GetComponentInChildren<Text>().text = txt;
		}
	}

	public void OnPointerClick() {
		// Hands the stored option to the parent canvas.
		parentMenu.Select(buttonOption);
	}

	public void SetBattleIsActive(bool isActive) {
		if (buttonOption == EBattleMenuOption.Start) {
			Text t = gameObject.GetComponentInChildren<Text>();
			if (isActive) {
				t.text = "RESTART";
			} else {
				t.text = "START";
			}
		} else
		if (buttonOption == EBattleMenuOption.Continue) {
			//hide the continue button until the battle begins
			gameObject.SetActive(isActive);
		}
	}

	#endregion
}
