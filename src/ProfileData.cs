/*
 * Loads a player profile from PlayerPrefs along with a fixed, ordered list of scenario files. Each
 * file's name, description, board size and starting pieces are parsed into parallel arrays indexed
 * by scenario id. The constructor picks the demo or campaign list, restores the name and highest
 * completed scenario id, then calls LoadScenarioData once per file, and the getters read the
 * arrays by that same index. SetName and SetScenarioIdComplete write straight back to PlayerPrefs,
 * and demo and campaign profiles share the same keys.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ProfileData
{
    #region Constants

    const string lastCompletedScenarioIdKey = "lastCompletedScenarioId";
    const string profileNameKey = "profileName";
    const string hasSeenDemoMessageKey = "hasSeenDemoMessage";

    #endregion Constants

    #region Properties

    public string name { get; private set; }
    public int lastCompletedScenarioId { get; private set; }
    /// <summary>
    /// Equals the length of the chosen file list, so valid ids run from 0 to scenarioCount - 1.
    /// </summary>
    public int scenarioCount
    {
        get { return scenarioFilenames.Length; }
    }
    /// <summary>
    /// True once a profile name exists in PlayerPrefs or has been set; a fresh non-demo profile
    /// leaves it false.
    /// </summary>
    public bool hasSavedData;

    private string[] scenarioFilenames;
    private string[] scenarioNames;
    private string[] scenarioDescriptions;
    private Vector2[] scenarioBoardSizes;
    private ArrayList[] scenarioPieces;

    public ProfileData(bool isDemo, bool forceReset = false)
    {
        if (isDemo)
        {
            // A demo profile is created, or wiped when forceReset is set, with the name "Demo", no
            // completed scenario and the demo message unseen. Otherwise the stored values are
            // kept. forceReset has no effect outside the demo branch.
            if (!PlayerPrefs.HasKey(profileNameKey) || forceReset)
            {
                PlayerPrefs.SetString(profileNameKey, "Demo");
                PlayerPrefs.SetInt(lastCompletedScenarioIdKey, -1);
                PlayerPrefs.DeleteKey(hasSeenDemoMessageKey);
            }

            name = PlayerPrefs.GetString(profileNameKey);
            lastCompletedScenarioId = PlayerPrefs.GetInt(lastCompletedScenarioIdKey);
            hasSavedData = true;

            scenarioFilenames = new string[]
            {
                "Demo/BeginnerPawn",
                "Demo/BeginnerRook",
                "Demo/BeginnerKnight",
                "Demo/BeginnerBishop",
                "Demo/BeginnerQueen",
                "Demo/BeginnerKing"
            };
        }
        else
        {
            if (PlayerPrefs.HasKey(profileNameKey))
            {
                name = PlayerPrefs.GetString(profileNameKey);
                hasSavedData = true;
            }
            else
            {
                // Used as the displayed name when no profile is stored; it is not written to
                // PlayerPrefs.
                name = "Create Profile";
            }

            if (PlayerPrefs.HasKey(lastCompletedScenarioIdKey))
            {
                lastCompletedScenarioId = PlayerPrefs.GetInt(lastCompletedScenarioIdKey);
            }
            else
            {
                lastCompletedScenarioId = -1; // user has not completed any challenges yet
            }

            scenarioFilenames = new string[]
            {
                "Campaign/PawnScenario01",
                "Campaign/PawnScenario02",
                "Campaign/PawnScenario03",
                "Campaign/RookScenario01",
                "Campaign/RookScenario02",
                "Campaign/RookScenario03",
                "Campaign/FightKnights",
                "Campaign/UseKnights",
                "Campaign/FightBishops",
                "Campaign/UseBishops",
                "Campaign/FightQueens",
                "Campaign/UseQueens",
                "Campaign/FightKings",
                "Campaign/StandardChess"
            };
        }

        scenarioNames = new string[scenarioFilenames.Length];
        scenarioDescriptions = new string[scenarioFilenames.Length];
        scenarioBoardSizes = new Vector2[scenarioFilenames.Length];
        scenarioPieces = new ArrayList[scenarioFilenames.Length];

        for (int i = 0; i < scenarioFilenames.Length; i++)
        {
            LoadScenarioData(i);
        }
    }

    #endregion Properties

    #region Methods

    public string GetScenarioDescription(int scenarioId)
    {
        return scenarioDescriptions[scenarioId];
    }

    public string GetScenarioName(int scenarioId)
    {
        return scenarioNames[scenarioId];
    }

    public string GetScenarioFilename(int scenarioId)
    {
        return scenarioFilenames[scenarioId];
    }

    public Vector2 GetScenarioBoardSize(int scenarioId)
    {
        return scenarioBoardSizes[scenarioId];
    }

    public ArrayList GetScenarioPieces(int scenarioId)
    {
        return scenarioPieces[scenarioId];
    }

    /// <summary>
    /// Removes the stored name and progress, but keeps the demo-message key and this object's
    /// in-memory name, progress and hasSavedData.
    /// </summary>
    public void Delete()
    {
        Debug.Log("Profile data deleted");
        PlayerPrefs.DeleteKey(profileNameKey);
        PlayerPrefs.DeleteKey(lastCompletedScenarioIdKey);
    }

    public bool HasUnlocked(EChessPieceType pieceType)
    {
        if (App.Instance.isDemo)
        {
            return true;
        }

        Debug.LogWarning("Profile 'HasUnlocked' will always return True");
        return true;
    }

    public void SetName(string name)
    {
        this.name = name;
        PlayerPrefs.SetString(profileNameKey, name);
        hasSavedData = true;
    }

    /// <summary>
    /// Progress only moves forward. With 3 stored, completing 1 changes nothing, while completing 5
    /// stores 5.
    /// </summary>
    public void SetScenarioIdComplete(int id)
    {
        if (id > lastCompletedScenarioId)
        {
            lastCompletedScenarioId = id;
            PlayerPrefs.SetInt(lastCompletedScenarioIdKey, id);
        }
    }

    /// <summary>
    /// Loads Scenarios/&lt;filename&gt; from a Resources folder as a TextAsset. If the asset is
    /// missing, the error is logged and slot id keeps its defaults, including a null piece list,
    /// because scenarioPieces[id] is only created after this check.
    /// </summary>
    private void LoadScenarioData(int id)
    {
        string filepath = "Scenarios/" + scenarioFilenames[id];
        TextAsset textAsset = (TextAsset)Resources.Load(filepath);
        if (textAsset == null)
        {
            Debug.LogError("Could not load '" + filepath + ".txt'");
            return;
        }

        string[] scenario_headers = new string[]
        {
            "# CHESS HEROES BATTLE DATA (c) 2016 BRASATRO LLC",
            "# SCENARIO NAME",
            "# SCENARIO DESCRIPTION",
            "# BOARD SIZE",
            "# SPECIAL BOARD TILES",
            "# PLAYER 1 PIECES",
            "# PLAYER 1 WIN CONDITIONS",
            "# PLAYER 2 PIECES",
            "# PLAYER 2 WIN CONDITIONS",
            "# PLAYER 2 GOES FIRST"
        };

        // mode is the index of the last header seen. At -1, before any header, lines fall through
        // the switch untouched.
        int mode = -1;

        scenarioPieces[id] = new ArrayList();

        char[] separators = new char[] { '\n', '\r' };
        // Splitting on both \n and \r and dropping empty entries handles either line-ending style
        // and skips blank lines.
        string[] contents = textAsset.ToString().Split(separators, StringSplitOptions.RemoveEmptyEntries);
        foreach (string line in contents)
        {
            if (line.StartsWith("//")) // skip comments added to file
            {
                continue;
            }

            // check for headers
            bool shouldBreak = false;
            // A line must equal a header exactly, with no surrounding spaces. A match switches the
            // mode, and the header line itself is not parsed as data.
            for (int i = 0; i < scenario_headers.Length; i++)
            {
                if (line.Equals(scenario_headers[i]))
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
                // Each line under the name or description header overwrites the one before, so
                // only the last line is kept.
                case 1:
                    {
                        scenarioNames[id] = line;
                    }
                    break;
                case 2:
                    {
                        scenarioDescriptions[id] = line;
                    }
                    break;
                case 3:
                    {
                        // A size such as 12x6 splits into "12" and "6" and stores (12, 6). A part
                        // that fails to parse becomes 0, because TryParse writes 0 on failure.
                        string[] split = line.Split('x');
                        if (split.Length == 2)
                        {
                            int sizeX = 0;
                            int.TryParse(split[0], out sizeX);
                            int sizeY = 0;
                            int.TryParse(split[1], out sizeY);

                            scenarioBoardSizes[id] = new Vector2(sizeX, sizeY);
                        }
                        else
                        {
                            Debug.LogError("Board size of scenario " + scenarioFilenames[id] + " is bad! Line reads: " + line + ". Proper format example: 8x8");
                        }
                    }
                    break;
                // Special tiles and player 1's win conditions are skipped here. Headers 0, 8 and 9
                // have no case, so their lines are ignored too.
                case 4:
                    {
                    }
                    break;
                case 5:
                    {
                        // Each piece line gets its side appended, so a line X is stored as
                        // "X,player1" and player 2's as "X,player2", all in one list.
                        scenarioPieces[id].Add(line + ",player1");
                    }
                    break;
                case 6:
                    {
                    }
                    break;
                case 7:
                    {
                        scenarioPieces[id].Add(line + ",player2");
                    }
                    break;
            }
        }
    }

    #endregion Methods
}
