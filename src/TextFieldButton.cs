/*
 * Editable text field built on TapButton: a tap switches editing on, and Update then reads keys
 * and typed characters into editText while drawing a blinking underscore cursor. Enter saves, and
 * Escape restores the text shown before editing; both then call Tap again so OnTap switches
 * editing off.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextFieldButton : TapButton {
    private const float cursorBlinkDuration = 0.3f;
    public TextMesh textMesh;

    private bool isShiftKeyDown;
    private float cursorTimer;
    private string editText;
    private string preEditText;
    private string userText;
    private string acceptableChars;

    public override void Dim () {}

    public override void Highlight () {}

    /// <summary>
    /// The enabled flag is the editing state; entering keeps the shown text in preEditText for
    /// Escape and starts editing from the last saved userText.
    /// </summary>
    protected override void OnTap () {
        if (enabled) {
            enabled = false;
        } else {
            preEditText = textMesh.text;
            textMesh.text = userText;
            editText = userText;
            isShiftKeyDown = false;
            enabled = true;
        }
    }

    private void Awake() {
        acceptableChars = " !@#$%^&*()[],.<>/\\?:;'\"";
        enabled = false;
    }

    private void CancelText() {
        textMesh.text = preEditText;
        Tap();
    }

    private void SaveText() {
        textMesh.text = editText;
        userText = editText;
        Tap();
    }

    private void Update() {
        // Shift is tracked from key-down and key-up events, so Shift+Return inserts a newline and
        // Shift+Backspace clears all the text.
        if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift)) {
            isShiftKeyDown = true;
        }
        if (Input.GetKeyUp(KeyCode.LeftShift) || Input.GetKeyUp(KeyCode.RightShift)) {
            isShiftKeyDown = false;
        }
        if (Input.GetKeyDown(KeyCode.Escape)) {
            CancelText();
            return;
        }
        if (Input.GetKeyDown(KeyCode.Return)) {
            if (isShiftKeyDown) {
                editText += "\n";
            } else {
                SaveText();
            }
            return;
        }
        if (Input.GetKeyDown(KeyCode.Backspace)) {
            if (isShiftKeyDown) {
                editText = string.Empty;
            } else if (!string.IsNullOrEmpty(editText)) {
                editText = editText.Remove(editText.Length - 1);
            }
            cursorTimer = 0;
        }
        // Only letters, digits and the listed symbols are appended; control characters such as
        // backspace or return in inputString fail both tests and are dropped, so they do not
        // repeat the key handling above.
        char character;
        string inputString = Input.inputString;
        for (int i = 0; i < inputString.Length; i++) {
            character = inputString[i];
            if (char.IsLetterOrDigit(character)) {
                editText += character;
                cursorTimer = 0;
            } else if (acceptableChars.Contains(character.ToString())) {
                editText += character;
                cursorTimer = 0;
            }
        }
        // Blink cycle: the underscore shows for the first 0.3 s, hides until 0.6 s, then the timer
        // wraps to 0; every edit resets the timer so the cursor shows at once.
        cursorTimer += App.Instance.GetDeltaGameTime();
        if (cursorTimer < cursorBlinkDuration) {
            textMesh.text = editText + '_';
        } else {
            textMesh.text = editText;
            if (cursorTimer >= 2.0f * cursorBlinkDuration) {
                cursorTimer = 0;
            }
        }
    }
}
