// Jobs played as a player plays them: the host example's CastleDev scene driven by its commands.
using System.IO;
using UnityEngine;

public abstract class SceneJobTest : JobTest
{
    protected const string Launch = "wait 6\nclick btnAboutOk\n";
    readonly StringWriter output = new StringWriter();
    protected readonly CommandRunner runner;

    protected SceneJobTest()
    {
        runner = new CommandRunner(output);
    }

    /// <summary>Loads CastleDev (as --demo when asked), seeds Random, then plays the script.</summary>
    protected void Start(bool isDemo = false, int seed = 1)
    {
        CastleDevScene.Load(isDemo);
        Random.InitState(seed);
    }

    /// <summary>Plays the script's commands and returns what they printed.</summary>
    protected string Play(string script)
    {
        int start = output.GetStringBuilder().Length;
        runner.Run(new StringReader(script));
        return output.ToString().Substring(start);
    }

    /// <summary>Launches, closes the About box and makes a profile; leaves the Campaign menu open.</summary>
    protected void CreateProfile(string name = "Bob") =>
        Play(Launch + "click btnCampaign\nclick btnName\ntype " + name + "\nkey Return\nclick btnSave\nwait 3\n");

    /// <summary>The menu open now, as its menu class.</summary>
    protected static T Current<T>() where T : Component => MenuManager.Instance.currentMenuObject.GetComponent<T>();
}
