/*
 * Runs a 3D mesh button for BattleHud. Cursor taps go to the HUD either as a menu option or as a
 * yes/no dialog answer. Each visual state tints the material, either instantly or by a short fade.
 * The component stays disabled except during a fade, so Update runs only while a colour change is
 * in progress.
 */
using UnityEngine;

public class BattleMenuButton : MonoBehaviour {
	#region Enumerations

	public enum State { Default, Highlighted, Pressed, Selected }

	#endregion

	#region Public Members

	public EBattleMenuOption buttonOption { get; private set; }

	public MeshRenderer meshRenderer;
	public TextMesh txtLabel;
	public Color defaultColor = Color.gray;
	public Color highlightedColor = Color.white;
	public Color pressedColor = Color.red;
	public Color selectedColor = Color.magenta;

	#endregion

	#region Private Members

	/// <summary>
	/// Length of a colour fade in seconds.
	/// </summary>
	private const float colorChangeDuration = 0.1f;

	private BattleHud parentMenu;
	/// <summary>
	/// While true, the Selected tint survives the cursor moving away or being released; pressing
	/// the button clears it.
	/// </summary>
	private bool isSelected;
	private bool isDialog = false;
	private bool dialogValue = false;

	private Color beginColor;
	private Color endColor;
	private float colorChangeTimer;

	private Material buttonMaterial;
	private State state;

	#endregion

	#region Public Functions

	/// <summary>
	/// Only the Default, Highlighted, Pressed and Selected states have colours, so any other value
	/// changes state without changing the tint.
	/// </summary>
	public void GoToState(State newState, bool instantly = false) {
		state = newState;
		switch(state) {
			case State.Default:
				SetColor(defaultColor, instantly);
				break;
			case State.Highlighted:
				SetColor(highlightedColor, instantly);
				break;
			case State.Pressed:
				SetColor(pressedColor, instantly);
				break;
			case State.Selected:
				SetColor(selectedColor, instantly);
				break;
			default:
				break;
		}
	}

	public void Initialize(BattleHud parentMenu, EBattleMenuOption buttonOption) {
		this.parentMenu = parentMenu;
		this.buttonOption = buttonOption;

		// The label comes from the enum name, for example Leave_Battle becomes "LEAVE BATTLE".
		if (txtLabel) {
			string txt = buttonOption.ToString();
			txt = txt.ToUpper();
			txt = txt.Replace('_', ' ');

			SetText(txt);
		}
	}

	/// <summary>
	/// Dialog buttons report a fixed true or false answer; their buttonOption is never assigned.
	/// </summary>
	public void InitializeDialog(BattleHud parentMenu, bool value) {
		this.isDialog = true;
		this.parentMenu = parentMenu;
		this.dialogValue = value;
	}

	public void OnCursorOver() {
		GoToState(State.Highlighted);
	}

	public void OnCursorAway() {
		if(!isSelected) {
			GoToState(State.Default);
		}
	}

	public void OnCursorDown() {
		isSelected = false;
		GoToState(State.Pressed);
	}

	/// <summary>
	/// Dialog buttons send their stored answer; other buttons send their option.
	/// </summary>
	public void OnCursorTap() {
		if (isDialog) {
			parentMenu.OnDialogOptionTapped(dialogValue);
		} else {
			parentMenu.OnMenuOptionTapped(buttonOption);
		}
	}

	public void OnCursorRelease() {
		if(!isSelected) {
			GoToState(State.Highlighted);
		}
	}

	public void SetBattleIsActive(bool isActive) {
		if (buttonOption == EBattleMenuOption.Start) {
			if (isActive) {
				txtLabel.text = "RESTART";
			} else {
				txtLabel.text = "START";
			}
		} else
		if (buttonOption == EBattleMenuOption.Continue) {
			//hide the continue button until the battle begins
			gameObject.SetActive(isActive);
		}
	}

	public void SetSelected(bool isSelected) {
		this.isSelected = isSelected;
		if(isSelected) {
			GoToState(State.Selected);
		} else {
			GoToState(State.Default);
		}
	}

	public void SetText(string text) {
		if (txtLabel != null) {
			txtLabel.text = text;
		}
	}

	#endregion

	#region Unity Functions

	private void Awake() {
		// Reading renderer.material gives this renderer its own material instance, so tinting one
		// button does not recolour the others.
		buttonMaterial = meshRenderer.material;
		buttonMaterial.SetColor("_Color", defaultColor);
		state = State.Default;
		// Disabled until SetColor starts a fade.
		enabled = false;
	}

	#endregion

	#region Private Functions

	private void SetColor(Color newColor, bool instantly = false) {
		// Fetches the material here as well if it is still unset when a colour is requested.
		if(buttonMaterial == null) {
			buttonMaterial = meshRenderer.material;
		}
		if(instantly) {
			buttonMaterial.SetColor("_Color", newColor);
		} else {
			// The fade starts from the current colour, so interrupting a fade continues smoothly
			// from where it reached.
			beginColor = buttonMaterial.color;
			endColor = newColor;
			colorChangeTimer = 0.0f;
			enabled = true;
		}
	}

	private void Update() {
		colorChangeTimer += Time.deltaTime;
		// For example, 0.05 seconds into a 0.1-second fade gives progress 0.5, halfway between the
		// two colours.
		float progress = Mathf.Clamp01(colorChangeTimer / colorChangeDuration);
		Color lerpedColor = Color.Lerp(beginColor, endColor, progress);
		buttonMaterial.SetColor("_Color", lerpedColor);

		if(progress >= 1.0f) {
			// Turns itself off once the end colour is reached.
			enabled = false;
		}
	}

	#endregion
}
