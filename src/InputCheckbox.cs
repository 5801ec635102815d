/*
 * A checkbox bound to one AppSetting: Initialize reads the setting's bool and name, and each tap
 * flips the value, swaps the two icons and writes the value back. Initialize must run before any
 * tap.
 */
using UnityEngine;

public class InputCheckbox : TapButton {

	public GameObject imgDisabled;
	public GameObject imgEnabled;
	public TextMesh txtLabel;

	AppSetting appSetting; // setting that controls this checkbox

	bool isOptionEnabled;

	public override void Dim() {
		//ignore
	}

	public override void Highlight() {
		//ignore
	}

	public void Initialize(AppSetting appSetting) {
		this.appSetting = appSetting;

		isOptionEnabled = appSetting.GetBool();
		this.UpdateIcon();

		this.txtLabel.text = appSetting.name;

		// Asks this object and its children to redraw text shadows now that the label has changed.
		this.gameObject.BroadcastMessage("UpdateTextMeshShadow",SendMessageOptions.DontRequireReceiver);
	}

	protected override void OnTap() {
		isOptionEnabled = !isOptionEnabled;
		this.UpdateIcon();

		appSetting.SetBool(isOptionEnabled);
	}

	void UpdateIcon() {
		if(isOptionEnabled) {
			this.imgDisabled.SetActive(false);
			this.imgEnabled.SetActive(true);
		} else {
			this.imgDisabled.SetActive(true);
			this.imgEnabled.SetActive(false);
		}
	}
}
