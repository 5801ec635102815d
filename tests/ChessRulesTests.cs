// The chess rules the battle jobs rest on, played through the CastleDev scene on small scenarios:
// legal targets read from the active pieces' action lists, moves played by clicking tiles.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ChessRulesTests : SceneJobTest
{
    const string Mate = "Checkmate,Checkmate the enemy king";

    /// <summary>Writes the scenario under Resources/Scenarios/Test, starts it as App does when it skips the
    /// title screen, runs to the first turn and closes the battle info.</summary>
    void StartBattle(string size, string p1, string p1Win, string p2, string p2Win, string tiles = "",
        ECommanderPersona persona = ECommanderPersona.Human, bool p2First = false, int seed = 1, string stars = "8,16")
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Scenarios", "Test", "Rules.txt");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, string.Join("\n", "# SCENARIO NAME", "Rules", "# SCENARIO DESCRIPTION", "Rules", "# BOARD SIZE", size,
            "# SPECIAL BOARD TILES", tiles, "# PLAYER 1 PIECES", p1, "# PLAYER 1 WIN CONDITIONS", p1Win, "# PLAYER 2 PIECES", p2,
            "# PLAYER 2 WIN CONDITIONS", p2Win, "# PLAYER 2 GOES FIRST", p2First.ToString(), "# TURNS PER STAR", stars).Replace(';', '\n'));
        try
        {
            Start(seed: seed);
            App.Instance.commanderPersona = persona;
            App.Instance.skipTitleScreen = true;
            App.Instance.SetScenarioDataFileName("Test/Rules");
            RunToTurn();
        }
        finally { File.Delete(file); }
        Play("click OK");
    }

    /// <summary>Runs frames until a human may pick a piece (and the camera has turned to that side) or the match is over.</summary>
    void RunToTurn()
    {
        for (int i = 0; i < 600; i++)
        {
            Host.RunFrame(Frame);
            if (Result() != null) return;
            if (BattleFSM.Instance.GetComponent<BS_WaitForHumanSelectPiece>() != null) { Run(2f); return; }
        }
        Assert.Fail("no human turn or result came\n" + Play("board") + Log);
    }

    /// <summary>Plays "from>to" moves (x,y tiles) one turn each; the match must still be on before each.</summary>
    void Move(string moves)
    {
        foreach (string move in moves.Split(' '))
        {
            Assert.True(Result() == null, "the match ended before " + move);
            string[] ends = move.Split('>');
            Play("click Tile " + ends[0] + "\nclick Tile " + ends[1]);
            RunToTurn();
        }
    }

    /// <summary>The tiles the piece on x,y may play to now, sorted, space separated.</summary>
    static string Targets(int x, int y) =>
        string.Join(" ", BattleData.Instance.GetChessPieceAtCoordinates(new BoardCoordinates(x, y)).actionList.Cast<BattleAction>()
            .Select(a => a.primaryEndTile.x + "," + a.primaryEndTile.y).OrderBy(s => s, StringComparer.Ordinal));

    /// <summary>The victorious commander id once the match is over (-1 a draw), else null.</summary>
    static int? Result() =>
        BattleFSM.Instance != null && BattleFSM.Instance.GetComponent<BS_MatchResults>() != null ? BattleData.Instance.GetVictoriousCommanderId() : null;

    [Fact]
    public void PitsAndPillarsStopMovesAndLinesOfAttack()
    {
        StartBattle("5x5", "2,0,King;4,2,Rook;0,0,Knight;1,1,Pawn", Mate, "0,4,King;2,4,Rook", Mate, "Pit,2,2;Pillar,1,2");
        Assert.Equal("3,2 4,0 4,1 4,3 4,4", Targets(4, 2)); // the rook slides up to the pit, not onto or past it
        Assert.Equal("2,1", Targets(0, 0));                 // the knight does not land on the pillar
        Assert.Equal("", Targets(1, 1));                    // the pawn neither steps onto nor jumps the pillar
        Assert.Equal("1,0 2,1 3,0 3,1", Targets(2, 0));     // the enemy rook's file ends at the pit: 2,1 is safe
        AssertNoErrors();
    }

    [Fact]
    public void APinnedPieceKeepsToThePinningLine()
    {
        StartBattle("5x5", "0,0,King;0,2,Rook;1,1,Knight", Mate, "4,4,King;0,4,Rook;3,3,Bishop", Mate);
        Assert.Equal("0,1 0,3 0,4", Targets(0, 2)); // along the file, up to taking the pinning rook
        Assert.Equal("", Targets(1, 1));            // every knight move leaves the diagonal open
    }

    [Fact]
    public void InCheckOnlyBlockingTakingOrSafeKingStepsRemain()
    {
        StartBattle("5x5", "2,1,King;0,3,Rook;0,2,Bishop", Mate, "4,2,King;2,4,Rook;3,2,Rook", Mate);
        Assert.Equal("1,0 1,1", Targets(2, 1)); // not back along the checking file, not onto attacked or protected tiles
        Assert.Equal("2,3", Targets(0, 3));     // the rook may only block
        Assert.Equal("2,4", Targets(0, 2));     // the bishop may only take the checking rook
    }

    // Checkmate is also the Checkmate win condition: it ends the match whatever the scenario's conditions.
    [Theory]
    [InlineData("0,0,King", "", "0,4,Rook;1,4,Rook;4,4,King", 1)] // player 1 checkmated
    [InlineData("0,0,King", "", "1,2,Queen;4,4,King", -1)]        // player 1 stalemated: a draw
    [InlineData("4,0,King;2,1,Queen", "2,1>1,2", "0,4,King", 0)]  // player 2 stalemated: the point goes to player 1
    public void NoLegalMoveIsCheckmateOrStalemate(string p1, string moves, string p2, int winner)
    {
        StartBattle("5x5", p1, Mate, p2, Mate);
        if (moves.Length > 0) Move(moves);
        Assert.Equal(winner, Result());
        AssertNoErrors();
    }

    [Fact]
    public void CastlingNeitherThroughNorOutOfCheck()
    {
        StartBattle("8x3", "4,0,King;0,0,Rook;7,0,Rook", Mate, "4,2,King;3,2,Rook", Mate);
        Assert.Equal("5,0 6,0", Targets(4, 0)); // king side castles; the queen side passes the attacked 3,0
        Move("4,0>6,0");
        Assert.EndsWith("R....RK.\n", Play("board"));

        StartBattle("8x3", "4,0,King;0,0,Rook;7,0,Rook", Mate, "6,2,King;4,2,Rook", Mate);
        Assert.Equal("3,0 3,1 5,0", Targets(4, 0)); // in check: no castling either way
    }

    [Fact]
    public void EnPassantTakesAPawnThatJustSteppedTwice()
    {
        StartBattle("5x6", "0,0,King;1,3,Pawn", Mate, "4,5,King;2,5,Pawn", Mate);
        Move("0,0>0,1 2,5>2,3");
        Assert.Equal("1,4 1,5 2,4", Targets(1, 3));
        Move("1,3>2,4");
        Assert.Equal("....k\n..P..\n.....\n.....\nK....\n.....\n", Play("board"));
        AssertNoErrors();
    }

    [Fact]
    public void APawnOnTheFarRowIsPromoted()
    {
        StartBattle("5x5", "0,0,King;3,3,Pawn", Mate, "0,4,King", Mate);
        Play("click Tile 3,3\nclick Tile 3,4\nwait 2\nclick btnKnight");
        RunToTurn();
        Assert.StartsWith("k..N.\n", Play("board")); // the human's choice

        StartBattle("5x5", "0,4,King", Mate, "3,1,Pawn", Mate, "", ECommanderPersona.Computer, true);
        Assert.EndsWith("...q.\n", Play("board"));  // the computer takes a queen
        AssertNoErrors();
    }

    [Theory]
    [InlineData("0,0,King;2,0,Rook", "Capture,Any,None,Capture any piece", "4,4,King;2,3,Knight", Mate, "2,0>2,3", 0)]
    [InlineData("0,0,King;2,0,Rook", "Capture,Type,Queen,Capture the queen", "4,4,King;2,2,Pawn;2,4,Queen", Mate, "2,0>2,2 4,4>4,3 2,2>2,4", 0)]
    [InlineData("0,0,King;1,0,Knight;1,2,Knight", "Reach,3,3,Type,Knight,Reach the corner", "4,0,King", Mate, "1,0>3,1 4,0>4,1 1,2>3,3", 0)]
    [InlineData("0,0,King", Mate, "4,4,King", "TurnNumber,2,Survive 2 turns", "0,0>0,1 4,4>4,3 0,1>0,0", 1)]
    [InlineData("2,0,Knight;2,2,Pawn", Mate, "2,4,Queen", "CaptureAll,Capture all pieces", "2,2>2,3 2,4>2,3 2,0>3,2 2,3>3,2", 1)]
    public void EachWinConditionEndsTheMatchWhenMet(string p1, string p1Win, string p2, string p2Win, string moves, int winner)
    {
        StartBattle("5x5", p1, p1Win, p2, p2Win);
        Move(moves);
        Assert.Equal(winner, Result());
        AssertNoErrors();
    }

    [Theory]
    [InlineData("0,1", 2)]
    [InlineData("0,0", 1)]
    public void VictoryCoinsFollowTheTurnsPerStar(string stars, int coins)
    {
        StartBattle("5x5", "0,0,King;2,0,Rook", "Capture,Any,None,Capture any piece", "4,4,King;2,3,Knight", Mate, stars: stars);
        Move("2,0>2,3");
        Run(8f);
        GameObject[] coinObjects = Current<CampaignVictoryMenu>().coinObjects;
        Assert.Equal(coins, coinObjects.Count(CommandRunner.IsActiveInHierarchy));
        AssertNoErrors();
    }

    [Fact]
    public void TheComputerPlaysOneOfItsThreeBestActions()
    {
        // Capture value + tile value: the queen takes the rook 5+1, the centre knight 3+3 or the bishop 3.5+2;
        // the other knight (3+2) is fourth, plain moves score 1-2.
        var played = new HashSet<string>();
        for (int seed = 1; seed <= 6; seed++)
        {
            StartBattle("5x5", "0,0,King;0,4,Rook;2,2,Knight;0,2,Bishop;4,2,Knight", Mate, "2,4,Queen;4,0,King", Mate, "", ECommanderPersona.Computer, true, seed);
            ChessPiece queen = BattleFSM.Instance.GetInactiveCommander().GetChessPieces(EChessPieceType.Queen)[0];
            played.Add(queen.x + "," + queen.y);
        }
        Assert.Subset(new HashSet<string> { "0,4", "2,2", "0,2" }, played);
        Assert.True(played.Count > 1, "always the same action");
    }
}
