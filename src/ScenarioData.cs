/*
 * Parses one scenario text asset into its settings: name, description, board size, special tiles,
 * each side's starting pieces and victory conditions, who moves first, and two turn thresholds
 * used for scoring. The constructor sets defaults, then walks the lines once. A header line picks
 * the section, and the lines after it belong to that section until the next header. Victory
 * condition lines go to VictoryCondition.Read, and GetScoreForTurnCount compares a turn count
 * against the thresholds.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class ScenarioData
{
    #region Properties

    public VictoryCondition[] victoryConditions;
    /// <summary>
    /// Section headers whose indexes the constructor's switch uses; index 0 has no case, so lines
    /// under it are ignored.
    /// </summary>
    private string[] scenarioDataHeaders;
    /// <summary>
    /// Two ascending turn limits, 8 and 16 unless the file's turns-per-star section replaces them.
    /// </summary>
    private int[] turnsPerStar;

	public ScenarioData(TextAsset textAsset)
    {
        SetScenarioDataHeaders();

        // Defaults are set before parsing. A file lacking a section still leaves empty lists, two
        // blank victory conditions and the 8/16 limits.
        specialBoardTiles = new ArrayList();
        startingPieces = new ArrayList[2];
        startingPieces[0] = new ArrayList();
        startingPieces[1] = new ArrayList();
        victoryConditions = new VictoryCondition[2];
        victoryConditions[0] = new VictoryCondition();
        victoryConditions[1] = new VictoryCondition();
        turnsPerStar = new int[] { 8, 16 };
        this.filename = textAsset.name;

        // Stays -1 until the first header, so lines before any header fall through the switch.
        int mode = -1;
        char[] separators = new char[] { '\n', '\r' };
        string[] contents = textAsset.ToString().Split(separators, StringSplitOptions.RemoveEmptyEntries);
        foreach (string line in contents)
        {
            if (line.StartsWith("//")) // skip comments added to file
            {
                continue;
            }
            
            // check for headers
            bool shouldBreak = false;
            // A line must equal a header exactly to change sections, and the header line itself is
            // then skipped.
            for (int i = 0; i < scenarioDataHeaders.Length; i++)
            {
                if (line.Equals(scenarioDataHeaders[i]))
                {
                    mode = i;
                    shouldBreak = true;
                }
            }
            if (shouldBreak)
            {
                continue;
            }

            switch (mode)
            {
                case 1:
                    {
                        this.name = line;
                    }
                    break;
                case 2:
                    {
                        this.description = line;
                    }
                    break;
                case 3:
                    {
                        // 12x6 gives boardSizeX 12 and boardSizeY 6; a number that fails to parse
                        // leaves that size at 0.
                        string[] split = line.Split('x');
                        if (split.Length == 2)
                        {
                            int sizeX = 0;
                            int.TryParse(split[0], out sizeX);
                            boardSizeX = sizeX;
                            
                            int sizeY = 0;
                            int.TryParse(split[1], out sizeY);
                            boardSizeY = sizeY;
                        }
                        else
                        {
                            Debug.LogError("Board size of scenario " + filename + " is bad! Line reads: " + line + ". Proper format example: 8x8");
                        }
                    }
                    break;
                case 4:
                    {
                        specialBoardTiles.Add(line);
                    }
                    break;
                // Index 0 is player 1 and index 1 is player 2, in both startingPieces and
                // victoryConditions.
                case 5:
                    {
                        startingPieces[0].Add(line);
                    }
                    break;
                case 6:
                    {
                        // Each line goes to Read, which overwrites the condition's fields, so when
                        // a side lists several lines the last one wins.
                        victoryConditions[0].Read(line);
                    }
                    break;
                case 7:
                    {
                        startingPieces[1].Add(line);
                    }
                    break;
                case 8:
                    {
                        victoryConditions[1].Read(line);
                    }
                    break;
                case 9:
                    {
                        // Lowercasing lets True or TRUE parse; any other text leaves
                        // player2GoesFirst false.
                        bool value = false;
                        Boolean.TryParse(line.ToLower(), out value);
                        player2GoesFirst = value;
                    }
                    break;
                case 10:
                    {
                        // A line such as 2,6 replaces the limits with 2 and 6. A wrong field count
                        // logs an error and keeps the previous pair.
                        string[] split = line.Split(',');
                        if (split.Length == 2)
                        {
                            turnsPerStar = new int[2];
                            for (int i = 0; i < 2; i++)
                            {
                                int.TryParse(split[i], out turnsPerStar[i]);
                            }
                        }
                        else
                        {
                            Debug.LogError("Turns per star of scenario " + filename + " is bad! Line reads: " + line + ". Proper format example: 2,6");
                        }
                    }
                    break;
            }
        }
    }

    public ArrayList[] startingPieces { get; private set; }
    public ArrayList specialBoardTiles { get; private set; }
    public bool player2GoesFirst { get; private set; }
    public int boardSizeX { get; private set; }
    public int boardSizeY { get; private set; }

    public string name { get; private set; }
    public string description { get; private set; }
    public string filename { get; private set; }

    #endregion Properties

    #region Methods

    /// <summary>
    /// With limits 8 and 16, a count of 8 or fewer returns 0, 9 to 16 returns 1, and 17 or more
    /// returns 2.
    /// </summary>
    public int GetScoreForTurnCount(int turnCount)
    {
        if (turnCount <= turnsPerStar[0])
        {
            return 0;
        }
        else if (turnCount <= turnsPerStar[1])
        {
            return 1;
        }
        else
        {
            return 2;
        }
    }

    private void SetScenarioDataHeaders()
    {
        scenarioDataHeaders = new string[11];

        scenarioDataHeaders[0] = "# CHESS HEROES BATTLE DATA (c) 2016 BRASATRO LLC";
        scenarioDataHeaders[1] = "# SCENARIO NAME";
        scenarioDataHeaders[2] = "# SCENARIO DESCRIPTION";
        scenarioDataHeaders[3] = "# BOARD SIZE";
        scenarioDataHeaders[4] = "# SPECIAL BOARD TILES";
        scenarioDataHeaders[5] = "# PLAYER 1 PIECES";
        scenarioDataHeaders[6] = "# PLAYER 1 WIN CONDITIONS";
        scenarioDataHeaders[7] = "# PLAYER 2 PIECES";
        scenarioDataHeaders[8] = "# PLAYER 2 WIN CONDITIONS";
        scenarioDataHeaders[9] = "# PLAYER 2 GOES FIRST";
        scenarioDataHeaders[10] = "# TURNS PER STAR";
    }

    #endregion Methods
}
