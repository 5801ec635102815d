// Small helpers the job tests share: a fresh stand-in engine per test, scenes built as Unity loads
// them (every field set before Awake), frames, keys, clicks through a camera, and the engine's log.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public abstract class JobTest : IDisposable
{
    protected const float Frame = 1f / 30f;
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();
    readonly string prefsPath = Path.GetTempFileName();

    protected JobTest()
    {
        Host.Reset();
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsPath);
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefsPath);
    }

    /// <summary>What the engine logged so far; no game callback may have logged an error.</summary>
    protected string Log => log.ToString();
    protected void AssertNoErrors() => Assert.DoesNotContain("[Error]", Log);

    protected static void LoadScene(string name, Action build)
    {
        SceneManager.RegisterScene(name, build);
        SceneManager.LoadScene(name, LoadSceneMode.Single);
    }

    protected static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    protected static T Add<T>(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f) where T : Component =>
        Obj(name, parent, x, y, z).AddComponent<T>();

    protected static void Run(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) Host.RunFrame(Frame);
    }

    protected static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Host.RunFrame(Frame);
        Input.SetKey(key, false);
        Host.RunFrame(Frame);
    }

    /// <summary>Points the mouse at the object through the camera, then presses and releases the left button.</summary>
    protected static void Click(GameObject target, Camera camera)
    {
        Input.mousePosition = camera.WorldToScreenPoint(target.transform.position);
        Host.RunFrame(Frame);
        Input.SetMouseButton(0, true);
        Host.RunFrame(Frame);
        Input.SetMouseButton(0, false);
        Host.RunFrame(Frame);
    }
}
