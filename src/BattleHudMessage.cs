/*
 * Shows a paged series of text messages with Prev and Next buttons. When Next is tapped on the
 * last page, it hides itself and sets a finished flag that callers can poll through IsFinished.
 */
using UnityEngine;

public class BattleHudMessage : MonoBehaviour {
	public GameObject btnNext;
	public GameObject btnPrev;
	public TextMesh txtMessage;
	public TextMesh txtTitle;
	bool isFinished = false;

	int messageId = 0;
	string[] messages = null;

	void Awake() {
		SetVisible(false);
	}

	public bool IsFinished() {
		return isFinished;
	}

	public void OnButtonTap(GameObject buttonObject) {
		if(buttonObject == btnNext) {
			GoToMessageOffset(1);
		} else if(buttonObject == btnPrev) {
			GoToMessageOffset(-1);
		}
	}

	public void SetVisible(bool isVisible) {
		// The true flag includes inactive children, and the result also contains this object's own
		// transform, so hiding deactivates the root as well.
		Transform[] childrenToHide = GetComponentsInChildren<Transform>(true);

		foreach (Transform childTransform in childrenToHide) {
			childTransform.gameObject.SetActive(isVisible);
		}
	}

	public void ShowMessage(string message) {
		ShowMessages(new string[] {message});
	}

	public void ShowMessages(string[] messages) {
		this.messages = messages;
		// Each new set starts on page 0; offset 0 then draws that page without moving.
		messageId = 0;
		SetVisible(true);
		isFinished = false;
		GoToMessageOffset(0);
	}

	void GoToMessageOffset(int offset) {
		// Next on the last page ends the sequence instead of advancing.
		if(offset == 1 && messageId == messages.Length-1) {
			isFinished = true;
			SetVisible(false);
		} else {
			// With three messages, Next from page 1 moves to page 2 and relabels Next as OK, while
			// Prev on page 0 stays at 0 because of the clamp.
			messageId = Mathf.Clamp(messageId + offset, 0, messages.Length);
			btnPrev.SetActive(messageId != 0);
			if(messageId == messages.Length-1) {
				btnNext.GetComponentInChildren<TextMesh>().text = "OK";
			} else {
				btnNext.GetComponentInChildren<TextMesh>().text = "NEXT";
			}
			txtMessage.text = BreakText.ConvertText(messages[messageId], 50);
		}
	}
}
