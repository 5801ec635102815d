/*
 * Singleton set in Awake. GoToMenu closes the active menu, then builds the prefab whose name is
 * the enum name plus "Menu" (Main gives "MainMenu") as a child and opens it. A request for the
 * menu already current is ignored, and None only closes.
 */
using UnityEngine;
using System;

public class MenuManager : MonoBehaviour {

	public static MenuManager Instance;
	public GameObject[] MenuPrefabs;
	public Material btnActiveMaterial;
	public Material btnInactiveMaterial;
	public Material btnInputMaterial;
	public Material btnSelectedMaterial;
	public Color txtColorActive;
	public Color txtColorInactive;
	public GameObject currentMenuObject { get; private set; }

	private Menu activeMenu;
	private EMenuType _currentMenuType;

	public void CloseActiveMenu() {
		if (activeMenu != null) {
			_currentMenuType					= EMenuType.None;
			activeMenu.CloseMenu();
			activeMenu							= null;
		}
	}

	public void GoToMenu(EMenuType menuName, float overrideViewTransitionTime = 0, float fadeInTime = 0) {
		// After CloseActiveMenu the type is None, so a repeated None request returns here.
		if (_currentMenuType.Equals(menuName)) {
			return;
		}
		CloseActiveMenu();
		if (fadeInTime > 0) {
			ScreenFader.Instance.FadeInFromColor(Color.black, fadeInTime);
		}

		if (menuName.Equals(EMenuType.None)) {
			_currentMenuType					= EMenuType.None;
			return;
		}
		String newMenuName					= menuName.ToString() + "Menu";
		for (int i = 0; i < MenuPrefabs.Length; i++) {
			if (MenuPrefabs[i].name.Equals(newMenuName)) {
				currentMenuObject			= GameObject.Instantiate(MenuPrefabs[i]);
				currentMenuObject.transform.parent = gameObject.transform;
				_currentMenuType			= menuName;
				activeMenu					= currentMenuObject.GetComponent<Menu>();
			}
		}
		// The type is still None when no prefab matched, which is how a missing prefab is
		// detected.
		if (!_currentMenuType.Equals(menuName)) {
			Debug.LogError("MenuManager: Could not find prefab for menu name " + menuName.ToString());
			activeMenu							= null;
		} else {
			// A prefab without a Menu component stays in the scene and counts as current, but
			// IsMenuActive reports false.
			if (activeMenu == null) {
				Debug.Log(currentMenuObject.name + " does not have a Menu component");
			} else {
				activeMenu.OpenMenu(overrideViewTransitionTime);
			}
		}
	}

	public bool IsMenuActive() {
		return activeMenu != null;
	}

	private void Awake() {
		Instance								= this;
	}
}
