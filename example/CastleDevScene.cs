// Builds the game's scene "CastleDev" as the Unity player loads it: the scene objects the game's
// scripts find and the prefabs they name, each public field a script dereferences set, art a blank
// placeholder. Menus and their buttons sit on layer UI before the UI camera; the board, tiles and
// pieces on layer Default before the main camera.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class CastleDevScene
{
    /// <summary>
    /// Load registers Build under this name and then loads by the same name, so one constant keeps
    /// the two calls matched.
    /// </summary>
    public const string Name = "CastleDev";
    /// <summary>
    /// These are Unity's built-in Default and UI layer numbers; the culling masks below shift 1 by
    /// them, so the UI layer's bit is 1 &lt;&lt; 5 = 32.
    /// </summary>
    const int DefaultLayer = 0, UILayer = 5;

    /// <summary>Sets App.isDemo in the scenes built from now on (--demo).</summary>
    public static bool IsDemo;

    /// <summary>
    /// This material is the template every Mat call copies. Build sets it first, before anything
    /// calls Mat.
    /// </summary>
    static Material blank;
    /// <summary>
    /// This prefab is created once per Build and handed to every ChessboardGizmo, so all gizmos
    /// share one icon prefab.
    /// </summary>
    static GameObject iconPrefab;

    /// <summary>Starts afresh, registers the scene and loads it.</summary>
    public static void Load(bool isDemo = false)
    {
        // The order matters: reset, set the flag, pair Name with Build, then load. Build reads
        // IsDemo when it runs, so the flag has to be set before the scene loads.
        Host.Reset();
        IsDemo = isDemo;
        SceneManager.RegisterScene(Name, Build);
        SceneManager.LoadScene(Name, LoadSceneMode.Single);
    }

    /// <summary>
    /// Build starts by setting the template material and the icon prefab, because Mat and Gizmo
    /// read those statics while the menus, views and board are built after them.
    /// </summary>
    public static void Build()
    {
        // The shared material of a fresh MeshRenderer on a prefab named "Materials" becomes the
        // template for every named material made later.
        blank = Host.CreatePrefab("Materials").AddComponent<MeshRenderer>().sharedMaterial;
        // The icon prefab sits on the UI layer because the gizmos that use it belong to menus the
        // UI camera draws.
        iconPrefab = Prefab("chessPieceIconPrefab", UILayer);
        iconPrefab.AddComponent<MeshFilter>();
        iconPrefab.AddComponent<MeshRenderer>();
        iconPrefab.AddComponent<ChessPieceIcon>();

        // App is a root object at the origin. Its isDemo is copied from the static flag that Load
        // set.
        App app = Obj("App", null, Vector3.zero).AddComponent<App>();
        app.isDemo = IsDemo;
        app.commanderPersona = ECommanderPersona.Computer;
        // Each piece name gets the same prefix. For example, "Pawn" becomes "Demo/BeginnerPawn",
        // which gives six paths in the order Pawn to King.
        app.demoScenarioFiles = new[] { "Pawn", "Rook", "Knight", "Bishop", "Queen", "King" }.Select(p => "Demo/Beginner" + p).ToArray();
        // Battle is built as a prefab, not as a scene object, and App holds only the reference.
        app.battlePrefab = BattlePrefab();

        MenuManager menuManager = Obj("MenuManager", null, Vector3.zero).AddComponent<MenuManager>();
        // Each of the four button materials is a separate copy of the blank template, told apart
        // by its name.
        menuManager.btnActiveMaterial = Mat("btnActive");
        menuManager.btnInactiveMaterial = Mat("btnInactive");
        menuManager.btnInputMaterial = Mat("btnInput");
        menuManager.btnSelectedMaterial = Mat("btnSelected");
        menuManager.txtColorActive = Color.white;
        menuManager.txtColorInactive = Color.gray;
        // There are sixteen menu prefabs. VictoryMenu is built twice, as the victory and the
        // stalemate menu, which differ only in name and flag. BoardSetupMenu is made inline
        // because its script gets no fields beyond those NewMenu sets.
        menuManager.MenuPrefabs = new[] {
            GameLaunchMenu(), MainMenu(), CreateProfileMenu(), CampaignMenu(), StandardChessMenu(),
            DemoScenariosMenu(), NewMenu<BoardSetupMenu>("BoardSetupMenu", EViewName.BoardSetup, 2f).gameObject,
            BattleHudMenu(), PromotePawnMenu(), VictoryMenu("CampaignVictoryMenu", false),
            DefeatMenu(), VictoryMenu("CampaignStalemateMenu", true), BattleSettingsMenu(),
            BattleControlsMenu(), StartCustomScenarioMenu(), BattleMenu() };

        ViewManager viewManager = Obj("ViewManager", null, Vector3.zero).AddComponent<ViewManager>();
        // The starting view is FrontGate, and the world camera is placed at FrontGate's position,
        // so the first view and the camera's start agree.
        viewManager.startingView = EViewName.FrontGate;
        // Each of the five views gets a camera position and tilt. They climb from (0,2,-30) level
        // at FrontGate to (0,12,-4) tilted 70 at OverBoard, and only Battle is flagged to ignore
        // its camera settings.
        viewManager.viewPrefabs = new[] {
            View<FrontGateView>(EViewName.FrontGate, V(0, 2, -30), V(0, 0, 0)),
            View<CourtyardView>(EViewName.Courtyard, V(0, 4, -16), V(10, 0, 0)),
            View<BoardSetupView>(EViewName.BoardSetup, V(0, 9, -9), V(45, 0, 0)),
            View<BattleView>(EViewName.Battle, V(0, 10, -8), V(50, 0, 0), true),
            View<OverBoardView>(EViewName.OverBoard, V(0, 12, -4), V(70, 0, 0)) };

        GameObject worldCamera = Obj("WorldCamera", null, V(0, 2, -30));
        // The MainCamera tag is what Camera.main finds, and the command runner falls back to
        // Camera.main when no camera matches a layer.
        worldCamera.tag = "MainCamera";
        Camera mainCamera = worldCamera.AddComponent<Camera>();
        // ~(1 << 5) keeps every layer but UI, so the menus are drawn by the UI camera alone and
        // the board by this one.
        mainCamera.cullingMask = ~(1 << UILayer);
        worldCamera.AddComponent<Cursor>();
        worldCamera.AddComponent<WorldCamera>();
        worldCamera.AddComponent<CameraFader>();
        // The fade quad is a child half a unit along the camera's local z, just in front of the
        // lens, so it moves with the camera.
        Art("fadeQuad", worldCamera, V(0, 0, 0.5f));

        // The UI camera sits at z -10 and looks along +z at menus built near z 0. That is why
        // labels at z -0.15 lie in front of their buttons and offsets of +0.1 push them away.
        GameObject uiCamera = Obj("UICamera", null, V(0, 0, -10));
        Camera uiCam = uiCamera.AddComponent<Camera>();
        uiCam.orthographic = true;
        // An orthographic size of 5 shows world y from -5 to 5 around the camera, which holds the
        // menu layouts whose y runs from -4.5 to 5.
        uiCam.orthographicSize = 5f;
        uiCam.cullingMask = 1 << UILayer;
        uiCamera.AddComponent<Cursor>();
        uiCamera.AddComponent<UICamera>();

        // The screen fader sits at y -100, far outside the UI camera's y range of -5 to 5. Its
        // children inherit the UI layer through Obj, and its own camera, at world (0,-100,-10),
        // sees only the FaderQuad.
        GameObject screenFader = Obj("ScreenFader", null, V(0, -100, 0), UILayer);
        Camera faderCamera = Obj("FaderCamera", screenFader, V(0, 0, -10)).AddComponent<Camera>();
        faderCamera.orthographic = true;
        faderCamera.cullingMask = 1 << UILayer;
        Art("FaderQuad", screenFader, Vector3.zero);
        screenFader.AddComponent<ScreenFader>();

        // The board is a live scene object, while its tiles exist only as a prefab for Board to
        // copy.
        BoardObject();

        SoundManager soundManager = Obj("SoundManager", null, Vector3.zero).AddComponent<SoundManager>();
        // Each name in ESoundType gets one empty AudioClip named after it, so the clip array has
        // one entry per enum name.
        soundManager.soundClips = Enum.GetNames(typeof(ESoundType)).Select(n => new AudioClip { name = n }).ToArray();
        soundManager.gameObject.AddComponent<AudioSource>();

        EffectsManager effects = Obj("EffectsManager", null, Vector3.zero).AddComponent<EffectsManager>();
        // Both ground effects, like every EffectPrefab, remove themselves after their lifetime
        // runs out.
        effects.groundHitPrefab = EffectPrefab("groundHitPrefab");
        effects.softLandingPrefab = EffectPrefab("softLandingPrefab");
    }

    #region Battle

    static GameObject BattlePrefab()
    {
        // Battle carries its data, its state machine and an asset holder. Its sub-prefabs are
        // referenced from BattleAssets rather than parented under it.
        GameObject battle = Prefab("Battle", DefaultLayer);
        battle.AddComponent<BattleData>();
        battle.AddComponent<BattleFSM>();
        BattleAssets assets = battle.AddComponent<BattleAssets>();
        assets.battleCameraPrefab = Prefab("battleCameraPrefab", DefaultLayer);
        assets.battleCameraPrefab.AddComponent<BattleCamera>();
        assets.targetArcPrefab = Prefab("targetArcPrefab", DefaultLayer);
        // The arc's LineRenderer gets sixteen points.
        assets.targetArcPrefab.AddComponent<LineRenderer>().positionCount = 16;
        assets.targetArcPrefab.AddComponent<TargetArc>();
        // The shared piece assets and the soldier set are separate prefabs that BattleAssets
        // points to.
        assets.sharedChessPieceAssetsPrefab = SharedChessPieceAssetsPrefab();
        assets.soldierPrefabs = SoldierPrefabsPrefab();
        return battle;
    }

    /// <summary>The board stays in the scene; its tiles are copies of the tile prefab.</summary>
    static void BoardObject()
    {
        Board board = Obj("Board", null, Vector3.zero, DefaultLayer).AddComponent<Board>();
        // The two planks are children of the board at x -2 and x 2, raised 0.1.
        board.planks = new[] { Art("plank0", board.gameObject, V(-2, 0.1f, 0)).transform, Art("plank1", board.gameObject, V(2, 0.1f, 0)).transform };
        GameObject tile = Prefab("tilePrefab", DefaultLayer);
        // The tile is scaled to a height of 0.2, and its children inherit that scale. The icon at
        // local y 0.55 sits 0.11 above the tile centre, just over its top face at 0.1, and the
        // pillar at local y 5 stands 1.0 above.
        tile.transform.localScale = V(1, 0.2f, 1);
        tile.AddComponent<MeshRenderer>();
        // With no mesh, the BoxCollider keeps a unit size, so after the scale it spans 1 by 0.2 by
        // 1 and matches the tile's footprint.
        tile.AddComponent<BoxCollider>();
        Tile tileScript = tile.AddComponent<Tile>();
        tileScript.iconObject = Art("iconObject", tile, V(0, 0.55f, 0));
        tileScript.pillarObject = Art("pillarObject", tile, V(0, 5, 0));
        // Icon and pillar start hidden on the prefab, so every copied tile starts without them
        // until something activates them.
        tileScript.iconObject.SetActive(false);
        tileScript.pillarObject.SetActive(false);
        board.tilePrefab = tile;
    }

    static GameObject SharedChessPieceAssetsPrefab()
    {
        SharedChessPieceAssets shared = Prefab("sharedChessPieceAssetsPrefab", DefaultLayer).AddComponent<SharedChessPieceAssets>();
        shared.pawnPromotionFXPrefab = EffectPrefab("pawnPromotionFXPrefab");
        return shared.gameObject;
    }

    static GameObject SoldierPrefabsPrefab()
    {
        SoldierPrefabs soldiers = Prefab("soldierPrefabs", DefaultLayer).AddComponent<SoldierPrefabs>();
        // One capture glow and one select glow are made here and passed to all six piece prefabs,
        // so every piece refers to the same two objects.
        GameObject captureGlow = Prefab("CaptureGlowPrefab", DefaultLayer), selectGlow = Prefab("SelectGlowPrefab", DefaultLayer);
        captureGlow.AddComponent<MeshRenderer>();
        selectGlow.AddComponent<MeshRenderer>();
        // Each PiecePrefab call builds a complete, separate prefab. Only the glow references are
        // shared between them.
        soldiers.pawnPrefab = PiecePrefab<CP_Pawn>(captureGlow, selectGlow);
        soldiers.rookPrefab = PiecePrefab<CP_Rook>(captureGlow, selectGlow);
        soldiers.knightPrefab = PiecePrefab<CP_Knight>(captureGlow, selectGlow);
        soldiers.bishopPrefab = PiecePrefab<CP_Bishop>(captureGlow, selectGlow);
        soldiers.queenPrefab = PiecePrefab<CP_Queen>(captureGlow, selectGlow);
        soldiers.kingPrefab = PiecePrefab<CP_King>(captureGlow, selectGlow);
        return soldiers.gameObject;
    }

    /// <summary>A piece stands on its tile's top; its box, above the tile, meets a ray aimed at the tile first.</summary>
    static GameObject PiecePrefab<T>(GameObject captureGlow, GameObject selectGlow) where T : ChessPiece
    {
        // The prefab is named after the piece class, for example "CP_Pawn".
        GameObject piece = Prefab(typeof(T).Name, DefaultLayer);
        piece.AddComponent<MeshRenderer>();
        BoxCollider box = piece.AddComponent<BoxCollider>();
        // A centre of 0.25 with a height of 0.5 spans local y 0 to 0.5. The width of 0.6 is
        // narrower than a tile's 1, so pieces on neighbouring tiles don't overlap.
        box.center = V(0, 0.25f, 0);
        box.size = V(0.6f, 0.5f, 0.6f);
        // Being kinematic, the body is not moved by physics forces, while the piece keeps a
        // Rigidbody alongside its collider.
        piece.AddComponent<Rigidbody>().isKinematic = true;
        UniformAssets uniform = piece.AddComponent<UniformAssets>();
        uniform.CaptureGlowPrefab = captureGlow;
        uniform.SelectGlowPrefab = selectGlow;
        piece.AddComponent<SoldierCollision>();
        piece.AddComponent<SoldierFSM>();
        // The piece script is added after UniformAssets exists, so its uniformAssets field can
        // point to the same object's component.
        T chessPiece = piece.AddComponent<T>();
        chessPiece.uniformAssets = uniform;
        // The emote object floats 1.5 above the piece origin and starts hidden.
        chessPiece.emoteObject = Art("emoteObject", piece, V(0, 1.5f, 0));
        chessPiece.emoteObject.SetActive(false);
        // This is a placeholder renderer at the piece origin with no script reference kept.
        Art("Outline Mesh", piece, Vector3.zero);
        piece.AddComponent<ActorInterface>();
        return piece;
    }

    /// <summary>A placeholder particle effect that removes itself when done.</summary>
    static GameObject EffectPrefab(string name)
    {
        // The effect sits on the Default layer, so the world camera draws it, not the UI camera.
        GameObject effect = Prefab(name, DefaultLayer);
        effect.AddComponent<MeshRenderer>();
        effect.AddComponent<EffectLifetime>();
        return effect;
    }

    /// <summary>Stands in for a particle system set to destroy its object once it has played.</summary>
    public class EffectLifetime : MonoBehaviour
    {
        /// <summary>
        /// The lifetime is in seconds of game time, one second unless set otherwise.
        /// </summary>
        public float duration = 1f;

        void Update()
        {
            // Time.deltaTime is subtracted each frame, and the object destroys itself on the first
            // frame the remainder reaches zero or below.
            duration -= Time.deltaTime;
            if (duration <= 0f) Destroy(gameObject);
        }
    }

    #endregion

    #region Menus

    static GameObject GameLaunchMenu()
    {
        // The launch menu needs the FrontGate view and switches to it with no transition time.
        GameLaunchMenu m = NewMenu<GameLaunchMenu>("GameLaunchMenu", EViewName.FrontGate, 0f);
        GameObject g = m.gameObject;
        // The doors are placeholders at x -2 and x 2, one unit behind the menu plane, so they sit
        // behind the welcome text.
        m.doorLeftObject = Art("doorLeftObject", g, V(-2, 0, 1));
        m.doorRightObject = Art("doorRightObject", g, V(2, 0, 1));
        m.txtWelcomeObject = Txt("txtWelcomeObject", g, V(0, -3), "CLICK TO BEGIN").gameObject;
        // EaseInOut(0,0,1,1) runs from value 0 to 1 over time 0 to 1, slow at both ends.
        m.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        return g;
    }

    static GameObject MainMenu()
    {
        MainMenu m = NewMenu<MainMenu>("MainMenu", EViewName.Courtyard, 2f);
        GameObject g = m.gameObject;
        // The campaign button gets a null label, so Btn adds no label child. Its text comes from
        // txtProfile, which sits 0.15 toward the camera.
        m.btnCampaign = Btn("btnCampaign", g, g, V(0, 2), null);
        m.txtProfile = Txt("txtProfile", m.btnCampaign, V(0, 0, -0.15f), "");
        m.btnStandard = Btn("btnStandard", g, g, V(0, 0.5f), "STANDARD CHESS");
        m.btnOptions = Btn("btnOptions", g, g, V(0, -1), "ABOUT");
        // boxAbout is a plain grouping object at x 5 with no script. Its OK button still names the
        // menu object g, so taps report to MainMenu.
        m.boxAbout = Obj("boxAbout", g, V(5, 0));
        Txt("txtAbout", m.boxAbout, V(0, 1), "ABOUT THIS GAME");
        m.btnAboutOk = Btn("btnAboutOk", g, m.boxAbout, V(0, -1.5f), "OK");
        return g;
    }

    static GameObject CreateProfileMenu()
    {
        CreateProfileMenu m = NewMenu<CreateProfileMenu>("CreateProfileMenu", EViewName.Courtyard, 1f);
        GameObject g = m.gameObject;
        Txt("txtTitle", g, V(0, 3), "CREATE PROFILE");
        // The name field is 6 wide instead of the default 2, while its height stays at 0.6.
        m.btnName = Btn("btnName", g, g, V(0, 1), null, 6f);
        m.txtName = Txt("txtName", m.btnName, V(0, 0, -0.15f), "");
        // Save's label is kept in its own field, not made by Btn, so MainMenu-style code can
        // change its text.
        m.btnSave = Btn("btnSave", g, g, V(2, -1), null);
        m.txtSave = Txt("txtSave", m.btnSave, V(0, 0, -0.15f), "SAVE");
        m.btnBack = Btn("btnBack", g, g, V(-2, -1), "BACK");
        m.btnDeselectName = Btn("btnDeselectName", g, g, V(0, -2.5f), "DONE");
        return g;
    }

    static GameObject CampaignMenu()
    {
        CampaignMenu m = NewMenu<CampaignMenu>("CampaignMenu", EViewName.OverBoard, 2f);
        GameObject g = m.gameObject;
        m.txtPlayerName = Txt("txtPlayerName", g, V(0, 4.5f), "");
        EChessPieceType[] types = { EChessPieceType.Pawn, EChessPieceType.Rook, EChessPieceType.Knight, EChessPieceType.Bishop, EChessPieceType.Queen, EChessPieceType.King };
        // The buttons are 2.5 apart starting at x -6.25. Pawn (i 0) sits at -6.25 and King (i 5)
        // at 6.25, so 2-wide buttons leave 0.5 gaps. Each label is the enum name in capitals, such
        // as "PAWN".
        m.chessPieceButtons = types.Select((t, i) => new CampaignMenu.ChessPieceButton {
            pieceType = t, btnObject = Btn("chessPieceButton" + i, g, g, V(-6.25f + 2.5f * i, 3), t.ToString().ToUpper()) }).ToArray();

        // The scenario tray is a child of the menu at x 3.5, opposite the piece tray at x -3.5.
        GameObject trayObject = Obj("scenarioTray", g, V(3.5f, -0.5f));
        CampaignMenuScenarioTray tray = trayObject.AddComponent<CampaignMenuScenarioTray>();
        tray.campaignMenu = m;
        tray.txtName = Txt("txtName", trayObject, V(0, 1.5f), "");
        tray.txtDesc = Txt("txtDesc", trayObject, V(0, 0.5f), "");
        // Three challenge buttons sit at x -1.5, 0 and 1.5, labelled "1" to "3". They name the
        // tray, not the menu, as the object they report taps to. The coins and texts below reuse
        // the same three columns.
        tray.btnChallengeIcons = Enumerable.Range(0, 3).Select(i => ScenarioBtn("btnChallengeIcon" + i, trayObject, V(-1.5f + 1.5f * i, -1.2f), (i + 1).ToString())).ToArray();
        tray.imgChallengeCoins = Enumerable.Range(0, 3).Select(i => Art("imgChallengeCoin" + i, trayObject, V(-1.5f + 1.5f * i, -2.1f))).ToArray();
        tray.txtChallenges = Enumerable.Range(0, 3).Select(i => Txt("txtChallenge" + i, trayObject, V(-1.5f + 1.5f * i, -2.5f), "")).ToArray();
        m.scenarioTray = tray;

        // The piece tray is a separate UI prefab, not a child of the menu, and its position is set
        // on the prefab itself.
        GameObject pieceTray = Prefab("pieceTrayPrefab", UILayer);
        pieceTray.transform.position = V(-3.5f, -0.5f);
        CampaignMenuPieceTray pieceTrayScript = pieceTray.AddComponent<CampaignMenuPieceTray>();
        pieceTrayScript.nameTextMesh = Txt("nameTextMesh", pieceTray, V(0, 1.5f), "");
        pieceTrayScript.descTextMesh = Txt("descTextMesh", pieceTray, V(0, 0.5f), "");
        pieceTrayScript.chessboardGizmo = Gizmo("chessboardGizmo", pieceTray, V(0, -1.5f));
        m.pieceTrayPrefab = pieceTray;

        m.btnBack = Btn("btnBack", g, g, V(-7, -4), "BACK");
        m.btnPlay = Btn("btnPlay", g, g, V(7, -4), "PLAY");
        // The message box groups the message text and its OK button, which reports to the menu
        // object g.
        m.boxMessage = Obj("boxMessage", g, V(0, -3));
        Txt("txtMessage", m.boxMessage, V(0, 0.6f), "EVERY SCENARIO IS COMPLETE");
        m.btnMessageOk = Btn("btnMessageOk", g, m.boxMessage, V(0, -0.6f), "OK");
        return g;
    }

    static GameObject StandardChessMenu()
    {
        // The standard chess menu shares the Courtyard view with the main menu, so switching
        // between them needs no view change beyond the transition time of 1.
        BeginStandardMenu m = NewMenu<BeginStandardMenu>("StandardChessMenu", EViewName.Courtyard, 1f);
        GameObject g = m.gameObject;
        Txt("txtTitle", g, V(0, 2), "STANDARD CHESS");
        m.btnComputer = Btn("btnComputer", g, g, V(-2, 0), "COMPUTER");
        m.btnHuman = Btn("btnHuman", g, g, V(2, 0), "HUMAN");
        m.btnBack = Btn("btnBack", g, g, V(0, -2), "BACK");
        return g;
    }

    static GameObject DemoScenariosMenu()
    {
        DemoScenarioMenu m = NewMenu<DemoScenarioMenu>("DemoScenariosMenu", EViewName.OverBoard, 2f);
        GameObject g = m.gameObject;
        string[] pieces = { "PAWN", "ROOK", "KNIGHT", "BISHOP", "QUEEN", "KING" };
        // The buttons use the campaign layout, 2.5 apart from x -6.25 but at y 3.5. The menu keeps
        // the WorldButton components rather than the objects.
        m.scenarioButtons = pieces.Select((p, i) => Btn("btn_scenario" + i, g, g, V(-6.25f + 2.5f * i, 3.5f), p).GetComponent<WorldButton>()).ToArray();
        // This is one extra copy of the blank material, named for a pressed button.
        m.pushedButtonMaterial = Mat("pushedButton");
        m.backButton = Btn("backButton", g, g, V(-7, -4), "BACK").GetComponent<WorldButton>();
        m.playButton = Btn("playButton", g, g, V(7, -4), "PLAY").GetComponent<WorldButton>();
        // The four trays sit at different spots, and the order in infoTraysA is victory, loss,
        // description, board. Several children share the name txt_desc but sit under different
        // trays.
        DiageticInfoTray victory = InfoTray("infoTrayA0", g, V(-5, 1)), loss = InfoTray("infoTrayA1", g, V(-5, -1.5f));
        DiageticInfoTray description = InfoTray("infoTrayA2", g, V(0, 1)), board = InfoTray("infoTrayA3", g, V(5, 0));
        Txt("txt_desc", victory.gameObject, Vector3.zero, "");
        Txt("txt_desc", loss.gameObject, Vector3.zero, "");
        Txt("txt_title", description.gameObject, V(0, 1), "");
        Txt("txt_type", description.gameObject, V(0, 0.5f), "");
        Txt("txt_desc", description.gameObject, V(0, -0.5f), "");
        Gizmo("chessboardGizmo", board.gameObject, Vector3.zero);
        m.infoTraysA = new[] { victory, loss, description, board };
        return g;
    }

    static GameObject BattleHudMenu()
    {
        // The HUD has no required view and no transition time, so showing it leaves the current
        // view in place.
        BattleHud m = NewMenu<BattleHud>("BattleHudMenu", EViewName.None, 0f);
        GameObject g = m.gameObject;
        m.toggleButton = HudBtn("toggleButton", g, V(7.5f, 4.3f));
        // The list button "prefab" is a child of the HUD object, not a separate prefab, and the
        // menu keeps its GameObject.
        m.listButtonPrefab = HudBtn("listButtonPrefab", g, V(6.5f, 3f)).gameObject;
        m.scenarioNameObject = Obj("scenarioNameObject", g, V(0, 4.3f));
        // The scenario name uses a UI Text on a plain object, unlike the TextMesh labels
        // elsewhere.
        m.scenarioNameText = Obj("scenarioNameText", m.scenarioNameObject, Vector3.zero).AddComponent<Text>();
        m.conditionsObject = Obj("conditionsObject", g, V(-3, 1));
        m.victoryTextMesh = Txt("victoryTextMesh", m.conditionsObject, V(0, 1.5f), "");
        m.defeatTextMesh = Txt("defeatTextMesh", m.conditionsObject, V(0, 0.5f), "");
        m.conditionsOkButton = HudBtn("conditionsOkButton", m.conditionsObject, V(0, -1.5f), "OK");
        m.dialogObject = Obj("dialogObject", g, V(2, -0.5f));
        m.dialogQuestionTextMesh = Txt("dialogQuestionTextMesh", m.dialogObject, V(0, 0.5f), "");
        m.dialogYesButton = HudBtn("dialogYesButton", m.dialogObject, V(-1, -1), "YES");
        m.dialogNoButton = HudBtn("dialogNoButton", m.dialogObject, V(1, -1), "NO");
        m.warningBkg = Art("warningBkg", g, V(0, 2.5f, 0.1f));
        m.warningTextMesh = Txt("warningTextMesh", g, V(0, 2.5f), "");
        m.commanderTextMesh = Txt("commanderTextMesh", g, V(-6, 4.3f), "");
        m.soldierTextMesh = Txt("soldierTextMesh", g, V(-6, -4.3f), "");
        m.actionTextMesh = Txt("actionTextMesh", g, V(0, -4.3f), "");
        // The debug texts below are stacked 0.4 apart at x -6, at y -2.8, -3.2 and -3.6. They are
        // children of the menu, not of boxCpuDebug.
        m.boxCpuDebug = Obj("boxCpuDebug", g, V(-6, 0));
        m.battleStateTextMesh = Txt("battleStateTextMesh", g, V(-6, -2.8f), "");
        m.camTargetTextMesh = Txt("camTargetTextMesh", g, V(-6, -3.2f), "");
        m.soldierStateTextMesh = Txt("soldierStateTextMesh", g, V(-6, -3.6f), "");
        return g;
    }

    static GameObject PromotePawnMenu()
    {
        PromotePawnMenu m = NewMenu<PromotePawnMenu>("PromotePawnMenu", EViewName.None, 0f);
        GameObject g = m.gameObject;
        Txt("txtTitle", g, V(0, 1.5f), "PROMOTE YOUR PAWN");
        // The four buttons are 2.5 apart, centred on x 0, at -3.75, -1.25, 1.25 and 3.75.
        m.btnQueen = Btn("btnQueen", g, g, V(-3.75f, 0), "QUEEN");
        m.btnRook = Btn("btnRook", g, g, V(-1.25f, 0), "ROOK");
        m.btnBishop = Btn("btnBishop", g, g, V(1.25f, 0), "BISHOP");
        m.btnKnight = Btn("btnKnight", g, g, V(3.75f, 0), "KNIGHT");
        return g;
    }

    /// <summary>
    /// Victory and stalemate share this builder. The flag picks the banner text and sets
    /// isStalemate on the script.
    /// </summary>
    static GameObject VictoryMenu(string name, bool isStalemate)
    {
        CampaignVictoryMenu m = NewMenu<CampaignVictoryMenu>(name, EViewName.None, 0f);
        GameObject g = m.gameObject;
        m.isStalemate = isStalemate;
        m.bannerObject = Art("bannerObject", g, V(0, 5, 0.2f));
        m.textBackgroundObject = Art("textBackgroundObject", g, V(0, 2, 0.1f));
        m.textObject = Txt("textObject", g, V(0, 2), isStalemate ? "STALEMATE" : "VICTORY").gameObject;
        // The coin rings sit at x -2, 0 and 2 at z 0.1, just behind the coins in the same columns
        // at z 0.
        m.coinRings = Enumerable.Range(0, 3).Select(i => Art("coinRing" + i, g, V(-2 + 2 * i, 0, 0.1f))).ToArray();
        m.coinObjects = Enumerable.Range(0, 3).Select(i => Art("coinObject" + i, g, V(-2 + 2 * i, 0))).ToArray();
        m.messageTextMesh = Txt("messageTextMesh", g, V(0, -1.5f), "");
        m.btnContinue = Btn("btnContinue", g, g, V(0, -3.5f), "CONTINUE");
        m.bannerCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        m.textCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        // There is only one coin effect prefab, built like the other self-removing effects.
        m.coinEffectPrefabs = new[] { EffectPrefab("coinEffectPrefab0") };
        return g;
    }

    static GameObject DefeatMenu()
    {
        // The defeat menu uses its own script, with a menu and a restart button instead of
        // continue.
        CampaignDefeatMenu m = NewMenu<CampaignDefeatMenu>("CampaignDefeatMenu", EViewName.None, 0f);
        GameObject g = m.gameObject;
        m.bannerObject = Art("bannerObject", g, V(0, 5, 0.2f));
        m.textObject = Txt("textObject", g, V(0, 2), "DEFEAT").gameObject;
        m.messageTextMesh = Txt("messageTextMesh", g, V(0, -1.5f), "");
        m.btnMenu = Btn("btnMenu", g, g, V(-2, -3.5f), "MENU");
        m.btnRestart = Btn("btnRestart", g, g, V(2, -3.5f), "RESTART");
        m.bannerCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        m.textCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        return g;
    }

    static GameObject BattleSettingsMenu()
    {
        BattleOptionsMenu m = NewMenu<BattleOptionsMenu>("BattleSettingsMenu", EViewName.None, 0f);
        GameObject g = m.gameObject;
        // Options sit in a box at x -3 and the yes/no check in a box at x 3. All six buttons
        // report to the menu object g.
        m.boxOptions = Obj("boxOptions", g, V(-3, 0));
        m.btnReturn = Btn("btnReturn", g, m.boxOptions, V(0, 1.5f), "RETURN");
        m.btnRestart = Btn("btnRestart", g, m.boxOptions, V(0, 0.5f), "RESTART");
        m.btnQuit = Btn("btnQuit", g, m.boxOptions, V(0, -0.5f), "QUIT");
        m.btnExit = Btn("btnExit", g, m.boxOptions, V(0, -1.5f), "EXIT");
        m.boxVerify = Obj("boxVerify", g, V(3, 0));
        m.txtVerify = Txt("txtVerify", m.boxVerify, V(0, 1), "");
        m.btnYes = Btn("btnYes", g, m.boxVerify, V(-1, -1), "YES");
        m.btnNo = Btn("btnNo", g, m.boxVerify, V(1, -1), "NO");
        return g;
    }

    static GameObject BattleControlsMenu()
    {
        BattleControlsMenu m = NewMenu<BattleControlsMenu>("BattleControlsMenu", EViewName.None, 0f);
        GameObject g = m.gameObject;
        // The text has a line break. Print writes it as a literal \n so each text stays on one
        // output line.
        Txt("txtControls", g, V(0, 1), "LEFT BUTTON: SELECT AND MOVE\nRIGHT BUTTON: TURN THE CAMERA");
        m.btnReturn = Btn("btnReturn", g, g, V(0, -3), "RETURN");
        return g;
    }

    static GameObject StartCustomScenarioMenu()
    {
        // This menu gets no children of its own, only a prefab for its list entries.
        MenuScenarioList m = NewMenu<MenuScenarioList>("StartCustomScenarioMenu", EViewName.Courtyard, 1f);
        GameObject button = Prefab("scenarioButtonPrefab", UILayer);
        button.transform.position = V(0, 3.5f);
        button.AddComponent<MeshRenderer>();
        // The list entry's collider is 4 by 0.4, wider and lower than the default button.
        button.AddComponent<BoxCollider>().size = V(4, 0.4f, 0.2f);
        // imgSelected sits at x -2.2, just past the entry's left edge at -2.
        button.AddComponent<ScenarioButton>().imgSelected = Art("imgSelected", button, V(-2.2f, 0));
        Txt("txtScenarioName", button, V(0, 0, -0.15f), "");
        m.scenarioButtonPrefab = button;
        return m.gameObject;
    }

    static GameObject BattleMenu()
    {
        BattleMenuCanvas m = NewMenu<BattleMenuCanvas>("BattleMenu", EViewName.None, 0f);
        GameObject g = m.gameObject;
        m.listContainer = Obj("listContainer", g, V(6, 3));
        // The list button is a canvas-style child of the list container, and the menu keeps its
        // GameObject.
        m.battleMenuListButton = CanvasBtn("battleMenuListButton", m.listContainer).gameObject;
        m.toggleButton = CanvasBtn("toggleButton", g);
        m.scenarioNameObject = Obj("scenarioNameObject", g, V(0, 4.3f));
        // The scenario name and the dialog text use UI Text components on plain child objects.
        m.scenarioNameText = Obj("scenarioNameText", m.scenarioNameObject, Vector3.zero).AddComponent<Text>();
        m.battleInfoModal = Obj("battleInfoModal", g, V(-3, 0));
        m.dialogModal = Obj("dialogModal", g, V(0, 0));
        m.dialogModalText = Obj("dialogModalText", m.dialogModal, Vector3.zero).AddComponent<Text>();
        m.contextualHelpText = Obj("contextualHelpText", g, V(0, -4)).AddComponent<Text>();
        return g;
    }

    #endregion

    #region Helpers

    /// <summary>
    /// z defaults to 0, so menu positions on the UI plane read as V(x, y).
    /// </summary>
    static Vector3 V(float x, float y, float z = 0f)
    {
        return new Vector3(x, y, z);
    }

    static Material Mat(string name)
    {
        // Each call returns a new copy of the template with a name of its own. It needs blank to
        // be set, which Build does first.
        return new Material(blank) { name = name };
    }

    static GameObject Prefab(string name, int layer)
    {
        GameObject go = Host.CreatePrefab(name);
        // Prefab builders pass the layer explicitly because a prefab has no parent to inherit one
        // from.
        go.layer = layer;
        return go;
    }

    /// <summary>An empty object at a local position, on its parent's layer (or the given one).</summary>
    static GameObject Obj(string name, GameObject parent, Vector3 localPosition, int layer = -1)
    {
        GameObject go = new GameObject(name);
        // A child first takes its parent's layer. An explicit layer of 0 or more overrides it, and
        // the default of -1 means none. For example, boxAbout under a UI-layer menu lands on layer
        // 5.
        if (parent != null)
        {
            go.layer = parent.layer;
            go.transform.parent = parent.transform;
        }
        if (layer >= 0) go.layer = layer;
        // The local position is set after parenting, so it is measured from the parent. Root
        // objects get it as a world position.
        go.transform.localPosition = localPosition;
        return go;
    }

    static GameObject Art(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject go = Obj(name, parent, localPosition);
        // The bare MeshRenderer, with no mesh, is the blank art placeholder.
        go.AddComponent<MeshRenderer>();
        return go;
    }

    static TextMesh Txt(string name, GameObject parent, Vector3 localPosition, string text)
    {
        // Text is an Art object with a TextMesh added, so the helper returns the TextMesh and the
        // caller can reach the object through it.
        TextMesh textMesh = Art(name, parent, localPosition).AddComponent<TextMesh>();
        textMesh.text = text;
        return textMesh;
    }

    static GameObject Clickable(string name, GameObject parent, Vector3 localPosition, float width = 2f, float height = 0.6f)
    {
        GameObject go = Art(name, parent, localPosition);
        // The default collider is 2 by 0.6 by 0.2. Only the width is passed in by Btn, and
        // ScenarioBtn passes 1 by 1.
        go.AddComponent<BoxCollider>().size = V(width, height, 0.2f);
        return go;
    }

    /// <summary>A WorldButton that tells `menu` of its taps; a label child when `label` is given.</summary>
    static GameObject Btn(string name, GameObject menu, GameObject parent, Vector3 localPosition, string label, float width = 2f)
    {
        // The parent decides where the button sits, and the menu decides who hears it, so a button
        // inside a box can still report to its menu.
        GameObject go = Clickable(name, parent, localPosition, width);
        WorldButton button = go.AddComponent<WorldButton>();
        button.menuObject = menu;
        // A selected button moves 0.1 along +z, away from the UI camera, as if pressed in.
        button.selectedOffset = V(0, 0, 0.1f);
        // The label child is named after the button plus "Label" and sits 0.15 toward the camera.
        if (label != null) Txt(name + "Label", go, V(0, 0, -0.15f), label);
        return go;
    }

    static GameObject ScenarioBtn(string name, GameObject tray, Vector3 localPosition, string label)
    {
        GameObject go = Clickable(name, tray, localPosition, 1f, 1f);
        ScenarioWorldButton button = go.AddComponent<ScenarioWorldButton>();
        button.menuObject = tray;
        // The glow sits just behind the disc and the disc centre just in front, at z 0.05 and
        // -0.05.
        button.imgGlow = Art("imgGlow", go, V(0, 0, 0.05f));
        button.discCenterRenderer = Art("discCenter", go, V(0, 0, -0.05f)).GetComponent<MeshRenderer>();
        // Each scenario button gets its own copy of the locked material.
        button.lockedMaterial = Mat("locked");
        button.selectedOffset = V(0, 0, 0.1f);
        Txt(name + "Label", go, V(0, 0, -0.15f), label);
        return go;
    }

    static BattleMenuButton HudBtn(string name, GameObject parent, Vector3 localPosition, string label = "")
    {
        GameObject go = Clickable(name, parent, localPosition);
        BattleMenuButton button = go.AddComponent<BattleMenuButton>();
        button.meshRenderer = go.GetComponent<MeshRenderer>();
        button.txtLabel = Txt(name + "Label", go, V(0, 0, -0.15f), label);
        return button;
    }

    static BattleMenuCanvasButton CanvasBtn(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent, Vector3.zero);
        // The canvas button is sized 160 by 40 through its RectTransform and has a UI Text child
        // named after it.
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(160, 40);
        Obj(name + "Text", go, Vector3.zero).AddComponent<Text>();
        return go.AddComponent<BattleMenuCanvasButton>();
    }

    static ChessboardGizmo Gizmo(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject go = Art(name, parent, localPosition);
        // The gizmo is scaled 2 by 2 in the menu plane. Its four materials are new copies for each
        // gizmo, while the icon prefab is shared.
        go.transform.localScale = V(2, 2, 1);
        ChessboardGizmo gizmo = go.AddComponent<ChessboardGizmo>();
        gizmo.uiBoardDarkMaterial = Mat("uiBoardDark");
        gizmo.uiBoardLightMaterial = Mat("uiBoardLight");
        gizmo.gizmoPitDarkMaterial = Mat("gizmoPitDark");
        gizmo.gizmoPitLightMaterial = Mat("gizmoPitLight");
        gizmo.chessPieceIconPrefab = iconPrefab;
        return gizmo;
    }

    static DiageticInfoTray InfoTray(string name, GameObject parent, Vector3 localPosition)
    {
        DiageticInfoTray tray = Obj(name, parent, localPosition).AddComponent<DiageticInfoTray>();
        // Every tray gets the same offset and distances.
        tray.offscreenOffset = V(-20, 0, 0);
        tray.downDistanceHigher = 3f;
        tray.downDistanceLower = 12f;
        return tray;
    }

    static T NewMenu<T>(string name, EViewName requiredView, float viewTransitionTime) where T : Menu
    {
        // Every menu is a prefab on the UI layer, so only the UI camera draws it once it is copied
        // into the scene.
        T menu = Prefab(name, UILayer).AddComponent<T>();
        menu.requiredView = requiredView;
        menu.viewTransitionTime = viewTransitionTime;
        return menu;
    }

    static GameObject View<T>(EViewName viewName, Vector3 position, Vector3 rotation, bool ignoreCameraSettings = false) where T : View
    {
        // The prefab name is the enum name plus "View", for example "BattleView". Every view uses
        // a field of view of 60.
        T view = Prefab(viewName + "View", DefaultLayer).AddComponent<T>();
        view.ignoreCameraSettings = ignoreCameraSettings;
        view.cameraSettings = new CameraSettings { fieldOfView = 60f, position = position, rotation = rotation };
        return view.gameObject;
    }

    #endregion
}
