// Runs host commands against the running game: frames of 1/30 s through Host.RunFrame, input set
// as a player gives it, texts and the board written to a TextWriter.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class CommandRunner
{
    /// <summary>
    /// One frame is 1/30 s, so a wait of 1 s runs 30 frames.
    /// </summary>
    public const float FrameStep = 1f / 30f;
    readonly TextWriter output;

    /// <summary>
    /// The flag is set by the quit command or by the host asking to quit after a frame. From then
    /// on Execute ignores lines and Frame runs nothing.
    /// </summary>
    public bool IsStopped { get; private set; }

    public CommandRunner(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>Runs each line until the script ends, a quit, or the game quits.</summary>
    public void Run(TextReader script)
    {
        string line;
        while (!IsStopped && (line = script.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    public void Execute(string line)
    {
        // Everything from the first '#' on is dropped, including inside arguments to type, so a
        // line that is all comment or blank does nothing.
        int hash = line.IndexOf('#');
        line = (hash >= 0 ? line.Substring(0, hash) : line).Trim();
        if (line.Length == 0 || IsStopped) return;
        // The command is the word before the first space and the trimmed rest is its argument, so
        // "click   PLAY" gives "PLAY".
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (command)
        {
            // Parsing uses the invariant culture, so "0.5" means half a second in any locale. A
            // malformed number throws out of Execute.
            case "wait": Wait(float.Parse(argument, CultureInfo.InvariantCulture)); break;
            case "click": Click(argument); break;
            case "key":
                KeyCode key;
                // Key names match case-insensitively, so "return" gives KeyCode.Return.
                if (Enum.TryParse(argument, true, out key)) Key(key);
                else output.WriteLine("key: no KeyCode named " + argument);
                break;
            case "type": Type(argument); break;
            case "print": Print(); break;
            case "board": DrawBoard(); break;
            case "quit": IsStopped = true; break;
            default: output.WriteLine("unknown command: " + line); break;
        }
    }

    public void Frame()
    {
        if (IsStopped) return;
        Host.RunFrame(FrameStep);
        if (Host.QuitRequested) IsStopped = true;
    }

    public void Wait(float seconds)
    {
        // Seconds are rounded to whole frames. A wait that rounds to 0 frames runs none, and the
        // loop stops early once the runner stops.
        int frames = (int)Math.Round(seconds / FrameStep);
        for (int i = 0; i < frames && !IsStopped; i++) Frame();
    }

    /// <summary>Hovers the object for a frame, then presses the left button for one frame and
    /// releases it the next. NAME is an object name, else the label of a clickable object.</summary>
    public void Click(string name)
    {
        GameObject target = FindClickable(name);
        if (target == null)
        {
            output.WriteLine("click: no active object named " + name);
            return;
        }
        // The camera is picked by the target's layer, so menu buttons are projected through the UI
        // camera and board objects through the world camera.
        Camera camera = CameraFor(target.layer);
        Input.mousePosition = camera.WorldToScreenPoint(ColliderCentre(target));
        // The first frame only hovers, the second presses and the third releases, so the game sees
        // a press and a release on separate frames.
        Frame();
        Input.SetMouseButton(0, true);
        Frame();
        Input.SetMouseButton(0, false);
        Frame();
    }

    /// <summary>The world centre of the object's box collider (its position when it has none).</summary>
    public static Vector3 ColliderCentre(GameObject go)
    {
        Transform t = go.transform;
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null) return t.position;
        Vector3 c = box.center, s = t.localScale;
        // The box centre is scaled by the object's own localScale along its axes, ignoring parent
        // scale. A piece's centre at y 0.25 with scale 1 lands 0.25 above its origin.
        return t.position + t.right * (c.x * s.x) + t.up * (c.y * s.y) + t.forward * (c.z * s.z);
    }

    public void Key(KeyCode key)
    {
        Input.SetKey(key, true);
        // Backspace and Return also put their character into inputString for the pressed frame, so
        // text fields see them as typed input.
        if (key == KeyCode.Backspace) Input.inputString = "\b";
        if (key == KeyCode.Return) Input.inputString = "\n";
        Frame();
        Input.SetKey(key, false);
        Frame();
    }

    public void Type(string text)
    {
        // The whole string arrives in one frame as that frame's typed input.
        Input.inputString = text;
        Frame();
    }

    /// <summary>Each visible text: active, its renderer on, on screen through a camera that draws its layer.</summary>
    public void Print()
    {
        List<Camera> cameras = Cameras().ToList();
        foreach (GameObject go in ActiveObjects())
        {
            Renderer renderer = go.GetComponent<Renderer>();
            // A text is kept only if its renderer, when it has one, is enabled and some enabled
            // camera has its position on screen. The position test uses the transform, not the
            // bounds.
            if ((renderer != null && !renderer.enabled) || !cameras.Any(c => IsOnScreen(c, go))) continue;
            TextMesh textMesh = go.GetComponent<TextMesh>();
            UnityEngine.UI.Text uiText = go.GetComponent<UnityEngine.UI.Text>();
            string text = textMesh != null ? textMesh.text : uiText != null ? uiText.text : null;
            if (!string.IsNullOrEmpty(text)) output.WriteLine(go.name + ": " + text.Replace("\n", "\\n"));
        }
    }

    /// <summary>Top row first: KQRBNP player 1, kqrbnp player 2, '.' empty, '_' pit, '#' pillar;
    /// the pieces are those the two commanders hold, where they stand.</summary>
    public void DrawBoard()
    {
        Board board = Board.Instance;
        // No board instance, or a zero width, prints a single placeholder line instead of a grid.
        if (board == null || board.SizeX <= 0)
        {
            output.WriteLine("(no board)");
            return;
        }
        char[,] squares = new char[board.SizeX, board.SizeY];
        for (int x = 0; x < board.SizeX; x++)
        {
            for (int y = 0; y < board.SizeY; y++)
            {
                ETileType type = board.GetTileAtXY(x, y).tileType;
                squares[x, y] = type == ETileType.Pit ? '_' : type == ETileType.Pillar ? '#' : '.';
            }
        }
        BattleFSM battle = BattleFSM.Instance;
        // Taking both the active and the inactive commander covers both sides whichever turn it
        // is.
        Commander[] commanders = battle == null ? new Commander[0] : new[] { battle.GetActiveCommander(), battle.GetInactiveCommander() };
        foreach (ChessPiece piece in commanders.Where(c => c != null && c.pieces != null).SelectMany(c => c.pieces))
        {
            // Pieces without a tile at their coordinates are skipped, so an off-board piece never
            // writes outside the grid.
            if (piece == null || board.GetTileAtXY(piece.x, piece.y) == null) continue;
            // The piece type's integer value indexes this letter string.
            char letter = "?BKNPQR"[(int)piece.chessPieceType];
            squares[piece.x, piece.y] = piece.commander.IsPlayer2() ? char.ToLowerInvariant(letter) : letter;
        }
        // Rows are printed from the top y down, so y 0 is the last line and x runs left to right.
        for (int y = board.SizeY - 1; y >= 0; y--)
        {
            output.WriteLine(new string(Enumerable.Range(0, board.SizeX).Select(x => squares[x, y]).ToArray()));
        }
    }

    public static IEnumerable<GameObject> ActiveObjects()
    {
        return Host.AllObjects.Where(IsActiveInHierarchy);
    }

    public static bool IsActiveInHierarchy(GameObject go)
    {
        // An object counts as active only if it and every ancestor have activeSelf set. One
        // inactive parent hides the whole subtree.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (!t.gameObject.activeSelf) return false;
        }
        return true;
    }

    static GameObject FindClickable(string name)
    {
        List<GameObject> active = ActiveObjects().ToList();
        // Name matches are tried in order: first an object with a collider, then any object. Only
        // when neither exists does a label text decide, so "PLAY" finds the button whose label
        // child reads PLAY.
        GameObject named = active.FirstOrDefault(go => go.name == name && go.GetComponent<Collider>() != null)
            ?? active.FirstOrDefault(go => go.name == name);
        if (named != null) return named;
        return active.FirstOrDefault(go => go.GetComponent<Collider>() != null && go.transform.GetComponentsInChildren<TextMesh>().Any(t => t.text == name));
    }

    static IEnumerable<Camera> Cameras()
    {
        return ActiveObjects().Select(go => go.GetComponent<Camera>()).Where(c => c != null && c.enabled);
    }

    static bool IsOnScreen(Camera camera, GameObject go)
    {
        Vector3 p = camera.WorldToScreenPoint(go.transform.position);
        // An object counts as on screen when the camera draws its layer, its point lies in front
        // of the camera and nearer than the far plane, and it falls within the screen rectangle.
        return (camera.cullingMask & (1 << go.layer)) != 0 && p.z > 0f && p.z < camera.farClipPlane
            && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
    }

    /// <summary>The camera whose culling mask holds the layer, one with a Cursor first.</summary>
    static Camera CameraFor(int layer)
    {
        List<Camera> cameras = Cameras().Where(c => (c.cullingMask & (1 << layer)) != 0).ToList();
        // With no camera for the layer the result is Camera.main, which is the world camera tagged
        // in the scene.
        return cameras.FirstOrDefault(c => c.GetComponent<Cursor>() != null) ?? cameras.FirstOrDefault() ?? Camera.main;
    }
}
