// The title menu, the battle options and controls menus, the scenario list, the battle menu
// canvas, the HUD message pages, a checkbox for an app setting and a text field, clicked through the
// UI camera's cursor.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Builds the title, HUD message, checkbox, text field and battle menus by hand, then clicks them
/// through the UI camera and checks the state each click leaves.
/// </summary>
public class OtherMenusTests : JobTest
{
    /// <summary>Stands for the menus these ones lead to (Main, BattleHud), which other jobs test.</summary>
    public class OtherMenu : Menu
    {
        /// <summary>
        /// Opening does nothing. Closing destroys the instance, so it does not stay behind once
        /// another menu is entered.
        /// </summary>
        protected override void OnOpenMenu() { }
        protected override void OnCloseMenu() { Destroy(gameObject); }
    }

    [Fact]
    public void OtherMenusAnswerTheirButtonsAndKeys()
    {
        // These are assigned in the scene callback and read by the assertions after it.
        TitleMenu title = null;
        BattleHudMessage message = null;
        InputCheckbox checkbox = null;
        TextMesh field = null;
        GameObject edit = null;
        LoadScene("CastleDev", () =>
        {
            // App serves its methods here; its launch menu and app keys (Start, Update) are tested elsewhere
            Add<App>("App").enabled = false;
            GameObject worldCamera = Obj("WorldCamera");
            // A culling mask of 0 makes the world camera render nothing. Every click is passed
            // through the UI camera instead.
            worldCamera.AddComponent<Camera>().cullingMask = 0;
            worldCamera.AddComponent<Cursor>();
            worldCamera.AddComponent<WorldCamera>();
            // The UI camera is orthographic at z -10, looking at the buttons placed at z 0.
            Camera uiCamera = Add<Camera>("UICamera", null, 0, 0, -10f);
            uiCamera.orthographic = true;
            uiCamera.gameObject.AddComponent<UICamera>();
            // Menus entered through the manager are instances of these prefabs, hence names such
            // as "MainMenu(Clone)".
            Add<MenuManager>("MenuManager").MenuPrefabs = new[] {
                Menu<OtherMenu>("MainMenu").gameObject, Menu<OtherMenu>("BattleHudMenu").gameObject,
                OptionsMenu(), ControlsMenu(), CanvasMenu() };

            title = Add<TitleMenu>("TitleMenu");
            GameObject t = title.gameObject;
            // The logo's fader is expected to bring its alpha to 1 within 2.5 s of opening.
            title.logoFader = Add<MeshRenderer>("logo", t, 0, 4.5f).gameObject.AddComponent<MaterialFader>();
            title.bkgLegal = Obj("bkgLegal", t);
            title.txtBegin = Obj("txtBegin", t);
            title.txtLegal = Obj("txtLegal", t);
            title.txtWebsite = Obj("txtWebsite", t);
            title.btnBegin = Button("btnBegin", t, t, -7f, 3.5f);
            title.btnWebsite = Button("btnWebsite", t, t, -5f, 3.5f);

            message = Add<BattleHudMessage>("BattleHudMessage");
            GameObject m = message.gameObject;
            message.txtTitle = Add<TextMesh>("txtTitle", m);
            message.txtMessage = Add<TextMesh>("txtMessage", m);
            message.btnNext = Button("btnNext", m, m, -7f, 2f);
            // The label under btnNext is where the "OK" text is checked on the last page.
            Add<TextMesh>("txtNext", message.btnNext);
            message.btnPrev = Button("btnPrev", m, m, -5f, 2f);

            // The collider is what lets the checkbox take clicks.
            checkbox = Add<InputCheckbox>("InputCheckbox", null, -7f, 0f);
            checkbox.gameObject.AddComponent<BoxCollider>();
            checkbox.imgDisabled = Obj("imgDisabled", checkbox.gameObject);
            checkbox.imgEnabled = Obj("imgEnabled", checkbox.gameObject);
            checkbox.txtLabel = Add<TextMesh>("txtLabel", checkbox.gameObject);

            TextFieldButton textField = Add<TextFieldButton>("TextField");
            field = textField.textMesh = textField.gameObject.AddComponent<TextMesh>();
            // "Name" is the placeholder that a cancelled edit leaves in place.
            field.text = "Name";
            GenericTapButton editButton = Add<GenericTapButton>("btnEdit", null, -5f, 0f);
            editButton.gameObject.AddComponent<BoxCollider>();
            // Clicking the edit button sends "Tap" to the text field's object.
            editButton.SelectObject = textField.gameObject;
            editButton.SelectBroadcast = "Tap";
            edit = editButton.gameObject;
        });
        Camera ui = UICamera.Instance.GetComponent<Camera>();

        // The legal background is still hidden at 0.5 s and shown by 2.5 s.
        title.OpenMenu();
        Run(0.5f);
        Assert.False(title.bkgLegal.activeSelf);
        Run(2f);
        Assert.True(title.bkgLegal.activeSelf);
        Assert.Equal(1f, title.logoFader.GetComponent<MeshRenderer>().material.color.a, 3);
        Click(title.btnWebsite, ui);
        Assert.Contains("OpenURL: http://www.website.example", Log);
        PlayerPrefs.SetString("profileName", "ANN");
        // Two presses of D keep the saved profile name, and the third deletes it.
        Press(KeyCode.D);
        Press(KeyCode.D);
        Assert.True(PlayerPrefs.HasKey("profileName"));
        Press(KeyCode.D);
        Assert.False(PlayerPrefs.HasKey("profileName"));
        // Begin hides the title's parts and opens Main.
        Click(title.btnBegin, ui);
        Run(1f);
        Assert.False(title.bkgLegal.activeSelf);
        Assert.False(title.logoFader.GetComponent<MeshRenderer>().enabled);
        Assert.Equal("MainMenu(Clone)", MenuManager.Instance.currentMenuObject.name);

        // On the first page Prev is hidden. On the last page Next reads "OK", and pressing it
        // finishes the messages and hides them.
        message.ShowMessages(new[] { "The first page", "The second page" });
        Assert.Equal("The first page", message.txtMessage.text);
        Assert.False(message.btnPrev.activeSelf);
        Click(message.btnNext, ui);
        Assert.Equal("The second page", message.txtMessage.text);
        Assert.Equal("OK", message.btnNext.GetComponentInChildren<TextMesh>().text);
        Click(message.btnPrev, ui);
        Assert.Equal("The first page", message.txtMessage.text);
        Click(message.btnNext, ui);
        Click(message.btnNext, ui);
        Assert.True(message.IsFinished());
        Assert.False(message.gameObject.activeSelf);

        // The checkbox takes its label and state from the setting. Each click flips it and saves
        // bool.ToString(), so two clicks restore the first value.
        AppSetting rotateBoard = AppSettings.GetSetting(EAppSetting.RotateBoardOnPlayerChange);
        bool wasOn = rotateBoard.GetBool();
        checkbox.Initialize(rotateBoard);
        Assert.Equal("Rotate Board on Player Change", checkbox.txtLabel.text);
        Assert.Equal(wasOn, checkbox.imgEnabled.activeSelf);
        Click(checkbox.gameObject, ui);
        Assert.Equal(!wasOn, checkbox.imgEnabled.activeSelf);
        Assert.Equal((!wasOn).ToString(), SaveData.GetString("RotateBoardOnPlayerChange"));
        Click(checkbox.gameObject, ui);
        Assert.Equal(wasOn, rotateBoard.GetBool());

        // Escape leaves the placeholder showing, and the next edit starts empty
        Click(edit, ui);
        Press(KeyCode.Escape);
        Assert.Equal("Name", field.text);
        // While editing, the typed text shows with a trailing underscore. Backspace removes "7"
        // and Return commits "Ann".
        Click(edit, ui);
        Input.inputString = "Ann7";
        Host.RunFrame(Frame);
        Assert.Equal("Ann7_", field.text);
        Press(KeyCode.Backspace);
        Press(KeyCode.Return);
        Assert.Equal("Ann", field.text);
        // Escape during an edit drops the typed "e" and keeps the committed text.
        Click(edit, ui);
        Input.inputString = "e";
        Press(KeyCode.Escape);
        Assert.Equal("Ann", field.text);

        MenuManager.Instance.GoToMenu(EMenuType.Battle);
        Host.RunFrame(Frame);
        BattleMenuCanvas canvas = BattleMenuCanvas.Instance;
        BattleMenuCanvasButton Option(EBattleMenuOption option) =>
            canvas.listContainer.transform.GetComponentsInChildren<BattleMenuCanvasButton>().SingleOrDefault(b => b.buttonOption == option);
        // While the list is closed it has no Start button.
        Assert.Null(Option(EBattleMenuOption.Start));
        canvas.ToggleMenuOpen();
        Assert.Equal(5, canvas.listContainer.transform.GetComponentsInChildren<BattleMenuCanvasButton>().Length);
        Assert.Equal("START", Option(EBattleMenuOption.Start).GetComponentInChildren<Text>().text);
        // Choosing Start closes the list. When reopened, the same option reads "RESTART".
        Option(EBattleMenuOption.Start).OnPointerClick();
        Assert.Null(Option(EBattleMenuOption.Start));
        canvas.ToggleMenuOpen();
        Assert.Equal("RESTART", Option(EBattleMenuOption.Start).GetComponentInChildren<Text>().text);
        Option(EBattleMenuOption.Battle_Info).OnPointerClick();
        Assert.True(canvas.battleInfoModal.activeSelf);
        canvas.ToggleMenuOpen();
        canvas.ToggleMenuOpen();
        Option(EBattleMenuOption.Exit_Game).OnPointerClick();
        Assert.StartsWith("EXIT ", canvas.dialogModalText.text);
        Assert.EndsWith("?", canvas.dialogModalText.text);
        // Confirming the exit dialog requests a quit.
        canvas.SelectYes();
        Assert.True(Host.QuitRequested);


        ui = UICamera.Instance.GetComponent<Camera>();
        // The world camera's cursor is off while the options menu is open and back on after
        // returning to the HUD.
        MenuManager.Instance.GoToMenu(EMenuType.BattleSettings);
        BattleOptionsMenu options = MenuManager.Instance.currentMenuObject.GetComponent<BattleOptionsMenu>();
        Assert.False(WorldCamera.Instance.cameraCursor.enabled);
        Click(options.btnExit, ui);
        // Exit first shows a confirmation box, and No brings back the options box.
        Assert.True(options.boxVerify.activeSelf);
        Assert.Equal("Exit the application? Are you sure?", options.txtVerify.text);
        Click(options.btnNo, ui);
        Assert.True(options.boxOptions.activeSelf);
        Click(options.btnReturn, ui);
        Assert.Equal("BattleHudMenu(Clone)", MenuManager.Instance.currentMenuObject.name);
        Assert.True(WorldCamera.Instance.cameraCursor.enabled);

        MenuManager.Instance.GoToMenu(EMenuType.BattleControls);
        Click(MenuManager.Instance.currentMenuObject.GetComponent<BattleControlsMenu>().btnReturn, ui);
        Assert.Equal("BattleHudMenu(Clone)", MenuManager.Instance.currentMenuObject.name);
        AssertNoErrors();
    }

    /// <summary>
    /// Creates a prefab with the given name and adds the menu component to it.
    /// </summary>
    static T Menu<T>(string name) where T : Menu => Host.CreatePrefab(name).AddComponent<T>();

    /// <summary>
    /// The collider makes the button clickable. menuObject ties the button to the menu that owns
    /// it, which can differ from its parent box.
    /// </summary>
    static GameObject Button(string name, GameObject menu, GameObject parent, float x, float y)
    {
        GameObject button = Obj(name, parent, x, y);
        button.AddComponent<BoxCollider>();
        button.AddComponent<WorldButton>().menuObject = menu;
        return button;
    }

    /// <summary>
    /// The options buttons sit in one column inside boxOptions. Yes and No sit side by side inside
    /// boxVerify.
    /// </summary>
    static GameObject OptionsMenu()
    {
        BattleOptionsMenu menu = Menu<BattleOptionsMenu>("BattleSettingsMenu");
        GameObject m = menu.gameObject;
        menu.boxOptions = Obj("boxOptions", m);
        menu.btnReturn = Button("btnReturn", m, menu.boxOptions, 2f, 3f);
        menu.btnRestart = Button("btnRestart", m, menu.boxOptions, 2f, 2f);
        menu.btnQuit = Button("btnQuit", m, menu.boxOptions, 2f, 1f);
        menu.btnExit = Button("btnExit", m, menu.boxOptions, 2f, 0f);
        menu.boxVerify = Obj("boxVerify", m);
        menu.txtVerify = Add<TextMesh>("txtVerify", menu.boxVerify);
        menu.btnYes = Button("btnYes", m, menu.boxVerify, 4f, 0f);
        menu.btnNo = Button("btnNo", m, menu.boxVerify, 6f, 0f);
        return m;
    }

    static GameObject ControlsMenu()
    {
        BattleControlsMenu menu = Menu<BattleControlsMenu>("BattleControlsMenu");
        menu.btnReturn = Button("btnReturn", menu.gameObject, menu.gameObject, 2f, -3f);
        return menu.gameObject;
    }

    /// <summary>
    /// Builds the canvas menu's parts: the list container with its list button, the toggle, and the
    /// info and dialog modals with their texts.
    /// </summary>
    static GameObject CanvasMenu()
    {
        BattleMenuCanvas menu = Menu<BattleMenuCanvas>("BattleMenu");
        GameObject m = menu.gameObject;
        menu.listContainer = Obj("listContainer", m);
        menu.battleMenuListButton = CanvasButton("battleMenuListButton", menu.listContainer);
        menu.toggleButton = CanvasButton("toggleButton", m).GetComponent<BattleMenuCanvasButton>();
        menu.scenarioNameObject = Obj("scenarioNameObject", m);
        menu.battleInfoModal = Obj("battleInfoModal", m);
        menu.dialogModal = Obj("dialogModal", m);
        menu.dialogModalText = Add<Text>("dialogModalText", menu.dialogModal);
        menu.contextualHelpText = Add<Text>("contextualHelpText", m);
        return m;
    }

    /// <summary>
    /// Each canvas button gets a RectTransform and a Text child, the label that the START and
    /// RESTART checks read.
    /// </summary>
    static GameObject CanvasButton(string name, GameObject parent)
    {
        GameObject button = Obj(name, parent);
        button.AddComponent<RectTransform>();
        button.AddComponent<BattleMenuCanvasButton>();
        Add<Text>("txtLabel", button);
        return button;
    }
}
