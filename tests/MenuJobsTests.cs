// The menus, the standard and demo games and the app keys, played through the host example's
// CastleDev scene and its commands.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays command scripts through the CastleDev scene and checks menus, profiles, battles and app
/// keys against the printed UI and PlayerPrefs.
/// </summary>
public class MenuJobsTests : SceneJobTest
{
    /// <summary>
    /// Opens the battle menu, chooses to leave, confirms, then waits 6 s to get back to the menus.
    /// </summary>
    const string LeaveBattle = "click toggleButton\nclick LEAVE BATTLE\nclick dialogYesButton\nwait 6\n";

    /// <summary>
    /// The commander not on turn. Right after the opening white move, that is the opponent whose
    /// kind is being checked.
    /// </summary>
    static Commander Opponent => BattleFSM.Instance.GetInactiveCommander();
    static float CameraHeading => WorldCamera.Instance.transform.eulerAngles.y;
    /// <summary>
    /// Gives the smallest turn between two headings, from 0 to 180. C#'s % keeps the sign of the
    /// dividend, hence the + 540. For example, from 350 to 10: (−340 + 540) % 360 = 200, and |200 −
    /// 180| = 20.
    /// </summary>
    static float TurnFrom(float heading) => System.Math.Abs(((CameraHeading - heading) % 360f + 540f) % 360f - 180f);

    [Fact]
    public void LaunchOpensTheGateThenMainWithTheAboutBox()
    {
        // View.OnEnterViewComplete is a static event. The handler is removed after the loop so
        // that other tests don't count through it.
        int completes = 0;
        View.EnterViewComplete count = () => completes++;
        View.OnEnterViewComplete += count;
        // Four ways past the launch gate: waiting, Space, Return and clicking the door. Start runs
        // again for each one.
        foreach (string open in new[] { "wait 0.6", "key Space", "key Return", "click doorLeftObject" })
        {
            completes = 0;
            Start();
            Play("wait 0.5");
            Assert.NotNull(Current<GameLaunchMenu>());
            // the gate's view is entered at once and completes once
            Assert.Equal(1, completes);
            Play(open);
            Assert.NotNull(Current<MainMenu>());
        }
        View.OnEnterViewComplete -= count;
        // The about box appears after 5 s on Main and closes on its OK button.
        Assert.Contains("txtAbout: ABOUT THIS GAME", Play("wait 5\nprint"));
        string main = Play("click btnAboutOk\nprint");
        Assert.DoesNotContain("txtAbout", main);
        Assert.Contains("txtProfile: New Profile", main);
        AssertNoErrors();
    }

    [Fact]
    public void CreateAProfile()
    {
        Start();
        Play(Launch + "click btnCampaign\nwait 1\nclick btnSave\nwait 1");
        Assert.NotNull(Current<CreateProfileMenu>());
        // Typing "Bob1", a backspace and "x" gives "Bobx".
        Assert.Contains("txtName: Bobx", Play("click btnName\ntype Bob1\nkey Backspace\ntype x\nprint"));
        // The name is not stored until Save is clicked.
        Assert.False(PlayerPrefs.HasKey("profileName"));
        // Backing out without saving leaves the profile label at "New Profile".
        Assert.Contains("txtProfile: New Profile", Play("key Return\nclick btnBack\nwait 3\nprint"));
        Assert.NotNull(Current<MainMenu>());
        Play("click btnCampaign\nwait 1\nkey Return\ntype Ann\nkey Return\nclick btnSave\nwait 3");
        Assert.Equal("Ann", PlayerPrefs.GetString("profileName"));
        Assert.NotNull(Current<CampaignMenu>());
        // Once a name is saved, Main's label reads "Story Mode".
        Assert.Contains("txtProfile: Story Mode", Play("click btnBack\nwait 3\nprint"));
        AssertNoErrors();
    }

    [Fact]
    public void CampaignMenuChoosesAndPlaysAScenario()
    {
        Start();
        // a standard game against a human first: the campaign's opponent is still the computer
        Play(Launch + "click btnStandard\nwait 2\nclick btnHuman\nwait 12\nclick OK\n" + LeaveBattle + "click btnBack\nwait 3");
        Play("click btnCampaign\nclick btnName\ntype Bob\nkey Return\nclick btnSave\nwait 3");
        // Supplies the expected scenario names to compare the menu against.
        var profile = new ProfileData(false);
        string menu = Play("print");
        Assert.Contains("txtPlayerName: KING BOB", menu);
        Assert.Contains("txtName: " + profile.GetScenarioName(0), menu);
        // The printout shows wrapped line breaks as the two characters backslash and n, hence
        // "\\n" here.
        Assert.Contains("txtDesc: Pawns step straight \\nahead,", menu);
        Assert.True(GameObject.Find("chessPieceButton0").GetComponent<WorldButton>().isSelected);
        // Piece button 1 with challenge icon 1 selects scenario 3.
        Assert.Contains("txtName: " + profile.GetScenarioName(3), Play("click chessPieceButton1\nwait 1\nclick btnChallengeIcon1\nprint"));
        Assert.Equal(3, App.Instance.GetCampaignScenarioId());
        // After scenario 4 is recorded as completed, the reopened menu selects piece 2 and icon 1,
        // and Play then starts scenario 5.
        PlayerPrefs.SetInt("lastCompletedScenarioId", 4);
        Play("click btnBack\nwait 3");
        Assert.NotNull(Current<MainMenu>());
        Play("click btnCampaign\nwait 3");
        Assert.True(GameObject.Find("chessPieceButton2").GetComponent<WorldButton>().isSelected);
        Assert.True(GameObject.Find("btnChallengeIcon1").GetComponent<ScenarioWorldButton>().isSelected);
        // The plank is at -7 before Play and has partly slid in by 1 s into board setup.
        Assert.Equal(-7f, Board.Instance.planks[0].localPosition.x, 2);
        Play("click btnPlay\nwait 1");
        Assert.NotNull(Current<BoardSetupMenu>());
        Assert.InRange(Board.Instance.planks[0].localPosition.x, -5.5f, -3.5f);
        Play("wait 8");
        Assert.Equal(profile.GetScenarioName(5), BattleData.Instance.scenarioData.name);
        // The campaign opponent is the computer, even though a standard game against a human came
        // first.
        Assert.True(Opponent.isComputer);
        AssertNoErrors();
    }

    [Fact]
    public void StandardChessAgainstHumanOrComputer()
    {
        Start();
        Play(Launch);
        float tilt = WorldCamera.Instance.transform.eulerAngles.x;
        Play("click btnStandard");
        // leaving Main's courtyard view keeps the camera's tilt
        Assert.Equal(tilt, WorldCamera.Instance.transform.eulerAngles.x, 1);
        Play("wait 2");
        // Human first, then computer. The same opening move is checked each time.
        foreach (bool isComputer in new[] { false, true })
        {
            Assert.NotNull(Current<BeginStandardMenu>());
            Play((isComputer ? "click btnComputer" : "click btnHuman") + "\nwait 12\nclick OK");
            Assert.True(App.Instance.isStandardChess);
            Assert.Equal(isComputer, Opponent.isComputer);
            // Tile 4,1 to 4,3 is white's king pawn moving two squares. The board prints with
            // black's back rank first.
            string board = Play("click Tile 4,1\nclick Tile 4,3\nwait 8\nboard").Replace("\r", "");
            Assert.StartsWith("rnbqkbnr\n", board);
            Assert.EndsWith("\n....P...\n........\nPPPP.PPP\nRNBQKBNR\n", board);
            // Only a computer opponent replies within the 8 s, breaking black's full pawn rank.
            Assert.Equal(isComputer, !board.Contains("\npppppppp\n"));
            Play(LeaveBattle);
        }
        Assert.NotNull(Current<BeginStandardMenu>());
        AssertNoErrors();
    }

    [Fact]
    public void DemoBuildOffersSixChallenges()
    {
        Start(isDemo: true);
        Assert.Contains("txtProfile: Challenges", Play(Launch + "print"));
        Play("click btnCampaign\nwait 4");
        string[] pieces = { "Pawn", "Rook", "Knight", "Bishop", "Queen", "King" };
        ScenarioData data = null;
        ChessboardGizmo gizmo = null;
        // Counts down from King to Pawn, so the data and gizmo kept after the loop belong to the
        // Pawn scenario.
        for (int i = 5; i >= 0; i--)
        {
            data = new ScenarioData((TextAsset)Resources.Load("Scenarios/Demo/Beginner" + pieces[i]));
            // raw keeps the two-character line breaks for the wrapping check. tray turns them into
            // spaces so the whole description can be matched.
            string raw = Play("click btn_scenario" + i + "\nwait 3\nprint"), tray = raw.Replace("\\n", " ");
            Assert.Contains("txt_title: " + data.name, tray);
            // Appending "\n" to both sides makes the description match only if it ends the
            // txt_desc line.
            Assert.Contains("txt_desc: " + data.description + "\n", tray + "\n");
            // Finds the description's line by its first word, drops the 10 characters of
            // "txt_desc: " and splits it into wrapped lines.
            string[] lines = raw.Split('\n').First(l => l.StartsWith("txt_desc: " + data.description.Split(' ')[0])).Substring(10).Split("\\n");
            Assert.True(lines.Length > 1 && lines.All(l => l.Trim().Length <= 25), "the description is wrapped at 25 characters");
            Assert.Contains("txt_desc: " + data.victoryConditions[0].GetDescription(), tray);
            Assert.Contains("txt_desc: " + data.victoryConditions[1].GetDescription(), tray);
            // Takes the highest gizmo by y.
            gizmo = Current<DemoScenarioMenu>().GetComponentsInChildren<ChessboardGizmo>().OrderBy(g => g.transform.position.y).Last();
            // There is one icon per starting piece, summed over the Count of each entry.
            Assert.Equal(data.startingPieces.Sum(p => p.Count), gizmo.GetComponentsInChildren<ChessPieceIcon>().Length);
        }
        // a board built while its gizmo is turned about its vertical axis stays centred on it
        gizmo.transform.Rotate(Vector3.up * 180f);
        gizmo.CreateBoard(data);
        Host.RunFrame(Frame);
        // The tiles' mean x must equal the gizmo's x, even with the gizmo turned 180°.
        Assert.Equal(gizmo.transform.position.x, gizmo.GetComponentsInChildren<Transform>().Where(t => t.name.StartsWith("Tile ")).Average(t => t.position.x), 3);
        // Button 2 is pieces[2], the Knight scenario.
        Play("click btn_scenario2\nwait 3\nclick playButton\nwait 12");
        Assert.Equal("Beginner Knight", BattleData.Instance.scenarioData.name);
        Assert.True(Opponent.isComputer);
        AssertNoErrors();
    }

    [Fact]
    public void AppKeysAndSettings()
    {
        Start();
        // P pauses the game, so Time.time stays put over a 1 s wait.
        Play(Launch + "key P");
        float time = Time.time;
        Play("wait 1");
        Assert.Equal(time, Time.time);
        // While paused, Space advances exactly one frame step.
        Play("key Space\nwait 1");
        Assert.Equal(time + CommandRunner.FrameStep, Time.time, 4);
        // P resumes, and S twice takes two screenshots. The first file ends in _001 and the saved
        // counter ends at 2.
        Play("key P\nkey S\nkey S");
        Assert.Contains("_001.png", Log);
        Assert.Equal(2, PlayerPrefs.GetInt("ScreenshotId"));

        AppSetting rotate = AppSettings.GetSetting(EAppSetting.RotateBoardOnPlayerChange);
        // Escape during a battle does not quit.
        Play("click btnStandard\nwait 2\nclick btnHuman\nwait 12\nclick OK\nkey Escape");
        Assert.False(Host.QuitRequested);
        float home = CameraHeading;
        // With rotation on, white's move turns the camera 180° from its starting heading.
        rotate.SetBool(true);
        Play("click Tile 4,1\nclick Tile 4,3\nwait 4");
        Assert.Equal(180f, TurnFrom(home), 1);
        // With rotation off, black's reply leaves the camera where it was, still 180° away. The
        // setting is saved as bool.ToString().
        rotate.SetBool(false);
        Assert.Equal("False", PlayerPrefs.GetString("RotateBoardOnPlayerChange"));
        Play("click Tile 4,6\nclick Tile 4,4\nwait 4");
        Assert.Equal(180f, TurnFrom(home), 1);

        float before = CameraHeading;
        // O starts auto-orbit, which changes the heading within 2 s.
        Play("key O\nwait 2");
        Assert.NotNull(BattleFSM.Instance.GetComponent<BS_AutoOrbit>());
        Assert.NotEqual(before, CameraHeading, 1);
        // Clicking a tile leaves orbit and returns to waiting for a piece selection.
        Play("click Tile 3,3\nwait 1");
        Assert.NotNull(BattleFSM.Instance.GetComponent<BS_WaitForHumanSelectPiece>());
        Assert.NotEqual(EBattleCameraState.AutoOrbit, BattleCamera.Instance.currentStateType);

        // Escape outside a battle quits and also opens a URL.
        Play(LeaveBattle + "key Escape");
        Assert.True(Host.QuitRequested);
        Assert.Contains("Application.OpenURL", Log);
        AssertNoErrors();
    }
}
