/*
 * Runs the title screen: opening hides the menu elements and fades in the logo, and a delayed
 * invoke reveals the elements two seconds later. The begin button hides them, fades the logo out
 * and moves to the main menu, while the website button opens the site in a browser. Three D
 * presses delete the saved profile, and closing the menu destroys the object after a short wait.
 */
using UnityEngine;

public class TitleMenu : Menu
{
    #region Private Variables

    /// <summary>
    /// Counts D presses since the last deletion and is not reset otherwise, so any three presses
    /// trigger it, however far apart.
    /// </summary>
    private int deleteProfileDataKeyCount = 0;

    #endregion


    public MaterialFader logoFader;


    public GameObject bkgLegal;


    public GameObject btnBegin;


    public GameObject btnWebsite;


    public GameObject txtBegin;


    public GameObject txtLegal;


    public GameObject txtWebsite;


    // Define an action to take when we open this menu
    protected override void OnOpenMenu()
    {
        this.SetMenuElementsActive(false);

        this.logoFader.FadeIn(1f, false);
        this.Invoke("ShowMenuElements", 2f);
    }


    void ShowMenuElements()
    {
        this.SetMenuElementsActive(true);
    }


    // Respond to HUD buttons
    public void OnButtonTap(GameObject buttonObject)
    {
        if (buttonObject.Equals(this.btnBegin))
        {
            this.SetMenuElementsActive(false);

            logoFader.FadeOut(0.5f, true);

            // Stops a pending reveal, which would otherwise switch the elements back on over the
            // main menu if begin is pressed before the two seconds pass.
            this.CancelInvoke("ShowMenuElements");

            MenuManager.Instance.GoToMenu(EMenuType.Main, 0f, 0f);            
        }
        else if (buttonObject.Equals(this.btnWebsite))
        {
            Application.OpenURL("http://www.website.example");
        }
        else
        {
            Debug.LogError(this.gameObject.name + " did not recognize " + buttonObject.name);
        }
    }


    // Toggle elements on/off
    void SetMenuElementsActive(bool isActive)
    {
        this.bkgLegal.SetActive(isActive);
        this.btnWebsite.SetActive(isActive);
        this.txtBegin.SetActive(isActive);
        this.txtLegal.SetActive(isActive);
        this.txtWebsite.SetActive(isActive);
    }


    void Update()
    {
        // Delete local profile data
        if (Input.GetKeyDown(KeyCode.D))
        {
            deleteProfileDataKeyCount++;

            // On the third press the profile for the current demo setting is deleted and the count
            // returns to zero, so three more presses are needed.
            if (deleteProfileDataKeyCount >= 3)
            {
                ProfileData profileData = new ProfileData(
                    App.Instance.isDemo,
                    false);

                profileData.Delete();

                deleteProfileDataKeyCount = 0;
            }
        }
    }


    void Die()
    {
        Destroy(this.gameObject);
    }


    protected override void OnCloseMenu()
    {
        // wait for destruction
        this.Invoke("Die", 0.7f);
    }
}
