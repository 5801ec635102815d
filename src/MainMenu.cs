/*
 * Main menu hub: routes taps to the campaign, standard chess or About box. While the About box is
 * shown it is modal, so only its OK button responds. The About box opens by itself after the first
 * view entry, once per App session flag.
 */
using UnityEngine;

public class MainMenu : Menu {

	public GameObject btnCampaign;
	public GameObject btnOptions;
	public GameObject btnStandard;
	public GameObject btnAboutOk;
	public GameObject boxAbout;
	public TextMesh txtProfile;
	public TextMesh txtBottom;

	private bool isAboutVisible;
	private ProfileData profileData;

	public void OnButtonTap(GameObject buttonObject) {
		SoundManager.Instance.PlaySound(ESoundType.Menu_Click, Vector3.zero);
		// The click plays before this check, so ignored taps still make a sound.
		if (isAboutVisible) {
			if (buttonObject.Equals(btnAboutOk)) {
				boxAbout.SetActive(false);
				WorldCamera.Instance.cameraCursor.SetBroadcastCursorEvents(true);
				buttonObject.GetComponent<WorldButton>().SetSelected(false);
				isAboutVisible = false;
			}
 		} else {
			buttonObject.GetComponent<WorldButton>().SetSelected(true);
			// Campaign goes to demo scenarios in demo builds, to the campaign when saved data
			// exists, and to profile creation otherwise. Awake sets the label with the same rule.
			if (buttonObject.Equals(btnCampaign)) {
				if (App.Instance.isDemo) {
					MenuManager.Instance.GoToMenu(EMenuType.DemoScenarios);
				} else if (profileData.hasSavedData) {
					MenuManager.Instance.GoToMenu(EMenuType.Campaign);	
				} else {
					MenuManager.Instance.GoToMenu(EMenuType.CreateProfile);
				}
			} else if (buttonObject.Equals(btnOptions)) {
				ShowAboutWindow();
			} else if (buttonObject.Equals(btnStandard)) {
				MenuManager.Instance.GoToMenu(EMenuType.StandardChess);
			}
		}
	}

	protected override void OnOpenMenu() {
		btnCampaign.GetComponent<WorldButton>().SetSelected(false);
		btnOptions.GetComponent<WorldButton>().SetSelected(false);
		btnStandard.GetComponent<WorldButton>().SetSelected(false);
	}

	protected override void OnCloseMenu() {
		Destroy(gameObject);
	}

	private void Awake() {
		boxAbout.SetActive(false);

		profileData 							= new ProfileData(App.Instance.isDemo);
		if (App.Instance.isDemo) {
			txtProfile.text 					= "Challenges";
		} else {
			txtProfile.text 					= profileData.hasSavedData ? "Story Mode" : "New Profile";
		}
	}

	private void OnEnable() {
		// The static event is unsubscribed in OnDisable so a destroyed menu is not called.
		View.OnEnterViewComplete											+= TryToShowAboutWindow;
	}

	private void OnDisable() {
		View.OnEnterViewComplete											-= TryToShowAboutWindow;
	}

	private void TryToShowAboutWindow() {
		if (!App.Instance.hasSeenAboutMessage) {
			ShowAboutWindow();
		}
	}

	private void ShowAboutWindow() {
		WorldCamera.Instance.cameraCursor.SetBroadcastCursorEvents(false);
		boxAbout.SetActive(true);
		isAboutVisible 						= true;
		App.Instance.hasSeenAboutMessage	= true;
	}
}
