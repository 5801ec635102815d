/*
 * Base for menus: OpenMenu switches to requiredView unless it is None, using a positive override
 * time or else viewTransitionTime, then runs OnOpenMenu.
 */
using UnityEngine;

public abstract class Menu : MonoBehaviour {

	public EViewName requiredView;
	public float viewTransitionTime;

	public void OpenMenu(float overrideViewTransitionTime = 0) {
		if (requiredView != EViewName.None) {
			if (overrideViewTransitionTime > 0) {
				ViewManager.Instance.GoToView(requiredView, overrideViewTransitionTime);
			} else {
				ViewManager.Instance.GoToView(requiredView, viewTransitionTime);
			}
		}
		OnOpenMenu();
	}

	public void CloseMenu() {
		OnCloseMenu();
	}

	protected abstract void OnCloseMenu();
	protected abstract void OnOpenMenu();
}
