/*
 * App is the persistent singleton that runs the program and owns the single battle object. Awake
 * keeps the first instance alive across scene loads. Scene-level state (scenario file name,
 * standard-chess and demo flags, campaign scenario id) is set here by menus before BeginBattle
 * creates the battle prefab; the battle states read it back through Instance. Update handles
 * global keys for quitting, pausing, single-frame stepping and screenshots. LateUpdate finishes a
 * frame step by pausing again. EndBattle destroys the battle and picks the menu to return to from
 * the same flags.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class App : MonoBehaviour
{
    public static App Instance;
    public bool hasSeenAboutMessage { get; set; }
    public bool isDebugEnabled;
    public bool isDemo = false;
    public bool debugCpuCommander = false;
    public int debugBattleActionsLevel = 0;
    public bool skipTitleScreen = false;
    public bool isScreenShakeEnabled = true;
    public bool isPaused { get; private set; }
    public ECommanderPersona commanderPersona;
    // <scenario folder>/<scenario name> WITHOUT the ".txt"
    public string ScenarioDataFileName;
    public bool isStandardChess = false;
    public string[] demoScenarioFiles;
    public GameObject battlePrefab;
    /// <summary>
    /// Set together with advanceCountdown when Space is pressed while paused; LateUpdate clears it
    /// once the countdown runs out.
    /// </summary>
    private bool isAdvancingFrame = false;
    /// <summary>
    /// -1 means no campaign scenario is selected; Awake and ClearCampaignScenarioId set it to -1.
    /// </summary>
    int campaignScenarioId;
    int advanceCountdown = 0;
    float countdownToClearTaps = 0f;
    /// <summary>
    /// The one live instance of battlePrefab; BeginBattle replaces it and EndBattle destroys it.
    /// </summary>
    GameObject battleObject;

    void Awake()
    {
        if (Instance)
        {
            // A second App, for example one in a reloaded scene, is thrown away, but the surviving
            // instance reruns Start on the next frame so the new scene still gets its title menu
            // or its battle.
            Instance.Invoke("Start", 0f);
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            ClearCampaignScenarioId();
            if (isDemo)
            {
                // In the demo, a ProfileData is built at startup; the local is never read
                // afterwards.
                ProfileData profile = new ProfileData(isDemo, true);
            }
        }
    }

    void Start()
    {
        // skipTitleScreen is set by LoadScenarioFilename, so a reloaded scene goes straight to the
        // board instead of the launch menu.
        if (skipTitleScreen)
        {
            if (isStandardChess)
            {
                // This must run before BeginBattle so the battle loads the standard-chess
                // scenario.
                SetStandardChess();
            }
            ViewManager.Instance.GoToView(EViewName.BoardSetup, 10f);
            BeginBattle();
        }
        else
        {
            MenuManager.Instance.GoToMenu(EMenuType.GameLaunch, 0f, 0f);
        }
    }

    void Update()
    {
        // Escape only quits outside the Battle view.
        if (Input.GetKeyDown(KeyCode.Escape)
        && ViewManager.Instance.viewName != EViewName.Battle)
        {
            ExitApplication();
        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            SetPaused(!isPaused);
        }
        // Frame stepping: unpausing here and re-pausing in LateUpdate lets time run briefly. With
        // a countdown of 2, the LateUpdate of the press frame takes it to 1 and the next frame's
        // LateUpdate takes it to 0 and pauses, so one further full frame runs.
        if (isPaused && Input.GetKeyDown(KeyCode.Space))
        {
            SetPaused(false);
            isAdvancingFrame = true;
            advanceCountdown = 2;
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            // The saved counter is zero-padded to three digits in the file name and incremented
            // after each capture, so screenshots don't overwrite each other. The last argument
            // scales the capture resolution by 4.
            int screenshotId = SaveData.GetInt("ScreenshotId");
            Application.CaptureScreenshot("chessheroes_" + screenshotId.ToString("D3") + ".png", 4);
            SaveData.SetInt("ScreenshotId", screenshotId + 1);
        }
    }

    void LateUpdate()
    {
        if (isAdvancingFrame)
        {
            advanceCountdown--;
            if (advanceCountdown <= 0)
            {
                SetPaused(true);
                isAdvancingFrame = false;
            }
        }
    }

    public void BeginBattle()
    {
        // Make sure we only ever have one battle happening
        if (battleObject != null)
        {
            GameObject.Destroy(battleObject);
        }
        battleObject = GameObject.Instantiate(battlePrefab);
    }

    public void ClearCampaignScenarioId()
    {
        campaignScenarioId = -1;
    }

    public void EndBattle()
    {
        if (battleObject != null)
        {
            GameObject.Destroy(battleObject);
        }
        if (isDemo)
        {
            MenuManager.Instance.GoToMenu(EMenuType.DemoScenarios, 0f, 0f);
        }
        else if (isStandardChess)
        {
            MenuManager.Instance.GoToMenu(EMenuType.StandardChess, 0f, 1f);
        }
        else
        {
            MenuManager.Instance.GoToMenu(EMenuType.Campaign, 0f, 1f);
        }
    }

    public void ExitApplication()
    {
        // Prior to October, link to Kickstarter.
        if (DateTime.Now.Month < 10)
        {
            Application.OpenURL("https://www.kickstarter.com/projects/sample-studio/chess-heroes");
        }
        else
        {
            Application.OpenURL("http://www.game-site.example/");
        }
        Application.Quit();
    }

    /// <summary>
    /// True only for a non-null, non-empty name. SetScenarioDataFileName empties the name when
    /// loading fails, so this also means the last set name loaded.
    /// </summary>
    public bool HasValidScenarioData()
    {
        if (ScenarioDataFileName == null)
        {
            return false;
        }
        if (ScenarioDataFileName.Length == 0)
        {
            return false;
        }
        return true;
    }

    public TextAsset[] GetAllScenarios()
    {
        return GetAllScenarios(string.Empty);
    }

    /// <summary>
    /// The subfolder must not be null, since Equals is called on it. An empty subfolder loads every
    /// text asset under the Scenarios resources folder.
    /// </summary>
    public TextAsset[] GetAllScenarios(string subfolder)
    {
        if (subfolder.Equals(string.Empty))
        {
            return Resources.LoadAll<TextAsset>("Scenarios");
        }
        else
        {
            return Resources.LoadAll<TextAsset>("Scenarios/" + subfolder);
        }
    }

    public int GetCampaignScenarioId()
    {
        return campaignScenarioId;
    }

    public float GetDeltaGameTime()
    {
        // Returns zero while paused so callers' timers stop even if they don't rely on
        // Time.timeScale.
        if (isPaused)
        {
            return 0f;
        }
        return Time.deltaTime;
    }

    public TextAsset GetScenarioTextAsset()
    {
        // Resources.Load takes the path without extension, which is why ScenarioDataFileName omits
        // ".txt"; the error message adds it back only for readability.
        string filenameWithSubfolder = "Scenarios/" + ScenarioDataFileName;
        TextAsset textAsset = (TextAsset)Resources.Load(filenameWithSubfolder);
        if (textAsset == null)
        {
            Debug.LogError("Could not load '" + filenameWithSubfolder + ".txt'");
        }
        return textAsset;
    }

    public void LoadDemoScenario(int id)
    {
        SetScenarioDataFileName(demoScenarioFiles[id]);
    }

    public void LoadScenarioFilename(string filename)
    {
        // Setting skipTitleScreen before the scene reload makes Start begin the battle directly in
        // the new scene.
        skipTitleScreen = true;
        SetScenarioDataFileName(filename);
        SceneManager.LoadScene("CastleDev", LoadSceneMode.Single);
    }

    /// <summary>
    /// Tears down the board, cursor, both commanders and any open menu before BeginBattle.
    /// BeginBattle also destroys the previous battle object, so a fresh battle prefab starts from
    /// the same scenario, faded in from black over one second.
    /// </summary>
    public void RestartBattle()
    {
        MenuManager.Instance.CloseActiveMenu();
        Board.Instance.CloseBoard(true);
        Destroy(BattleCursor.Instance.gameObject);
        Destroy(BattleFSM.Instance.GetActiveCommander().gameObject);
        Destroy(BattleFSM.Instance.GetInactiveCommander().gameObject);
        ScreenFader.Instance.FadeInFromColor(Color.black, 1f);
        BeginBattle();
    }

    public void SetCampaignScenarioId(int id)
    {
        campaignScenarioId = id;
    }

    public void SetPaused(bool isPaused)
    {
        this.isPaused = isPaused;
        if (isPaused)
        {
            // Time.timeScale is kept in step with isPaused, so paused frames also freeze Unity's
            // scaled time.
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }
    }

    public void SetScenarioDataFileName(string filename)
    {
        ScenarioDataFileName = filename;
        // The asset is loaded once to check the name; on failure the name is emptied so
        // HasValidScenarioData reports false.
        TextAsset textAsset = GetScenarioTextAsset();
        if (textAsset == null)
        {
            ScenarioDataFileName = string.Empty;
        }
        // Any scenario change clears standard-chess mode, so SetStandardChess has to set the flag
        // after this call.
        isStandardChess = false;
    }

    public void SetStandardChess()
    {
        SetScenarioDataFileName("Dev/StandardChess");
        isStandardChess = true;
    }
}
