/*
 * This scripts handles the controls menu in battle.
 */
using UnityEngine;

public class BattleControlsMenu : Menu
{
    public GameObject btnReturn;

    #region Button Actions

    // Callback for button presses
    public void OnButtonTap(GameObject buttonObject)
    {
        // Return to the HUD screen
        if (buttonObject.Equals(btnReturn))
        {
            MenuManager.Instance.GoToMenu(EMenuType.BattleHud, 0f, 0f);
        }
    }
    #endregion

    protected override void OnOpenMenu()
    {
        WorldCamera.Instance.cameraCursor.enabled = false;
        UICamera.Instance.cameraCursor.SetBroadcastCursorEvents(true);
    }

    protected override void OnCloseMenu()
    {
        WorldCamera.Instance.cameraCursor.enabled = true;
        UICamera.Instance.cameraCursor.SetBroadcastCursorEvents(false);

        Destroy(gameObject);
    }

}
