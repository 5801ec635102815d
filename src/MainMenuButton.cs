/*
 * Routes a tap by the configured state: Activities and Adventure switch the menu manager's state,
 * and every other state only moves the camera.
 */
using UnityEngine;

public class MainMenuButton : MonoBehaviour
{
	public MainMenuStateType LoadsMainMenuState;

	#region Public Methods
	public void OnTap(int buttonId)
	{
		switch (LoadsMainMenuState)
		{
			case MainMenuStateType.Activities:
			case MainMenuStateType.Adventure:
				MainMenuManager.Instance.ChangeState(LoadsMainMenuState);
				break;

			default:
				MainMenuCamera.Instance.TransitionToCamera(LoadsMainMenuState, 1f);
				break;
		}

	}
	#endregion
}
