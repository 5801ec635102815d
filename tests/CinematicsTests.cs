// A cinematic plays its events in name order after Space, each running its actions.
using Bralerix.Cinematics;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds a cinematic scene in code, then steps simulated time through it and checks each action by
/// the state it leaves behind. Each event lasts 1 s, so the Run amounts mark points within a given
/// event.
/// </summary>
public class CinematicsTests : JobTest
{
    [Fact]
    public void CinematicPlaysItsEventsAndActions()
    {
        // These are declared null out here and assigned inside the scene callback, so the
        // assertions after LoadScene can reach the objects that the callback builds.
        CinematicController cinematic = null;
        GameObject knight = null, rook = null, orbiter = null, walker = null, ghost = null, cover = null, fadeQuad = null, lid = null, debris = null;
        Camera camera = null;
        // The clip is made before the scene so that the sound check can compare it by reference
        // with Assert.Same, not by value.
        AudioClip fanfare = new AudioClip();
        LoadScene("Cinematic", () =>
        {
            GameObject cam = Obj("WorldCamera");
            cam.tag = "MainCamera";
            camera = cam.AddComponent<Camera>();
            cam.AddComponent<WorldCamera>();
            cam.AddComponent<CameraFader>();
            // The quad is a child of the camera at z 0.5. The fade checks read its renderer's
            // enabled flag and material alpha.
            fadeQuad = Add<MeshRenderer>("fadeQuad", cam, 0, 0, 0.5f).gameObject;
            EffectsManager effects = Add<EffectsManager>("EffectsManager");
            // A clone of this prefab is expected once the first event has run, though none of the
            // events names it.
            effects.softLandingPrefab = Host.CreatePrefab("softLanding");
            FullscreenBlackout blackout = Add<FullscreenBlackout>("FullscreenBlackout");
            cover = blackout.gameObject.AddComponent<MeshRenderer>().gameObject;
            knight = Obj("Knight");
            rook = Obj("Rook");
            debris = Obj("Debris");
            // The orbiter starts at x 2 and the pivot sits at the origin. A 90° turn about
            // Vector3.up takes (2, 0, 0) to (0, 0, -2), which gives the asserted distance 2 and z
            // -2.
            orbiter = Obj("Orbiter", null, 2f);
            walker = Obj("Walker");
            // The walk clip lasts 1 s, the same as the event. With move set, the walker is
            // expected to end at z 1.8.
            AnimationClip walk = new AnimationClip { name = "walk", length = 1f };
            walker.AddComponent<Animation>().clip = walk;
            ghost = Obj("Ghost");
            ghost.AddComponent<MeshRenderer>();
            PropTreasureChest chest = Add<PropTreasureChest>("Chest");
            lid = Obj("lid", chest.gameObject);
            // Without this link, the chest has no lid to swing when the Open message arrives. The
            // swing is checked through the lid's forward vector.
            chest.lid = lid.transform;

            cinematic = Add<CinematicController>("Cinematic");
            // The debug text puts the current event's name in txtEvent, and the StartsWith checks
            // read it from there.
            cinematic.showDebugText = true;
            cinematic.txtSubtitles = Add<TextMesh>("txtSubtitles", cinematic.gameObject);
            cinematic.txtEvent = Add<TextMesh>("txtEvent", cinematic.gameObject);
            // created out of name order: the controller sorts its events by name
            GameObject props = Event(cinematic, "C Props");
            // The returned GameObject is named after the event, so GameObject.Find("B View") can
            // find it later.
            GameObject view = Event(cinematic, "B View");
            GameObject moves = Event(cinematic, "A Moves");

            // "A Moves" sorts first, so its four actions run during the first second after Space.
            MoveAction move = moves.AddComponent<MoveAction>();
            move.targetObject = knight;
            // The end marker sits at (0, 0, 6), and the knight is expected to be exactly there
            // once its event is over.
            move.end = Obj("knightEnd", null, 0, 0, 6f).transform;
            SimpleMoveAction simpleMove = moves.AddComponent<SimpleMoveAction>();
            simpleMove.targetObject = rook;
            simpleMove.endPosition = new Vector3(3f, 0f, 0f);
            // A 0.5 s turn with 0.1 s of acceleration ends well inside the event's 1 s.
            RotateAroundAction rotate = moves.AddComponent<RotateAroundAction>();
            rotate.targetObject = orbiter.transform;
            rotate.pivot = Obj("pivot").transform;
            rotate.axis = Vector3.up;
            rotate.angleDistance = 90f;
            rotate.duration = 0.5f;
            rotate.accelerationDuration = 0.1f;
            AnimationAction animation = moves.AddComponent<AnimationAction>();
            animation.targetObject = walker;
            animation.playClip = walk;
            animation.move = true;

            // A fade to black over 0.3 s, checked 0.9 s into this event, so the quad's alpha
            // should have reached 1.
            CameraFadeAction fade = view.AddComponent<CameraFadeAction>();
            fade.isFadingToColor = true;
            fade.color = Color.black;
            fade.time = 0.3f;
            // Both this FOV change and the fade last 0.3 s, shorter than the 1 s event.
            CameraFovAction fov = view.AddComponent<CameraFovAction>();
            fov.targetCamera = camera;
            fov.duration = 0.3f;
            fov.endFOV = 30f;
            view.AddComponent<BlackoutAction>().fullscreenBlackout = blackout;
            view.AddComponent<SoundAction>().audioClip = fanfare;

            // The ghost is expected to be shown 0.4 s into "C Props" and hidden again by 1.4 s
            // into it.
            MaterialFadeAction materialFade = props.AddComponent<MaterialFadeAction>();
            materialFade.meshRenderers = new[] { ghost.GetComponent<MeshRenderer>() };
            materialFade.fadeDuration = 0.2f;
            materialFade.visibleDuration = 0.7f;
            SpawnPrefabAction spawn = props.AddComponent<SpawnPrefabAction>();
            spawn.prefab = Host.CreatePrefab("Sparks");
            spawn.targetTransform = orbiter.transform;
            props.AddComponent<DestroyObjectsAction>().targetObjects = new[] { debris };
            BroadcastEventAction broadcast = props.AddComponent<BroadcastEventAction>();
            broadcast.targetObjects = new[] { chest.gameObject };
            broadcast.message = "Open";
        });

        // Until Space is pressed, nothing plays: the prompt shows and the knight stays at the
        // origin.
        Run(0.5f);
        Assert.Equal("TAP SPACEBAR TO BEGIN", cinematic.txtSubtitles.text);
        Assert.Equal(Vector3.zero, knight.transform.position);

        Press(KeyCode.Space);
        // At 0.5 s into a 1 s move from x 0 to 3, the range 1 to 2 leaves room for easing.
        Run(0.5f);
        // with no duration of its own, the rook moves over the event's duration
        Assert.InRange(rook.transform.position.x, 1f, 2f);
        // 0.5 + 0.9 = 1.4 s after Space, which is 0.4 s into the second event, so every action of
        // "A Moves" has finished.
        Run(0.9f);
        Assert.StartsWith("B View", cinematic.txtEvent.text);
        Assert.Equal(new Vector3(0f, 0f, 6f), knight.transform.position);
        Assert.Equal(new Vector3(3f, 0f, 0f), rook.transform.position);
        Assert.Equal(2f, Vector3.Distance(orbiter.transform.position, Vector3.zero), 3);
        Assert.Equal(-2f, orbiter.transform.position.z, 3);
        Assert.Equal(new Vector3(0f, 0f, 1.8f), walker.transform.position);
        Assert.Contains(Host.AllObjects, o => o.name == "softLanding(Clone)");
        Assert.True(cover.GetComponent<MeshRenderer>().enabled);

        // At 1.9 s, 0.9 s into "B View", the 0.3 s fade and FOV change have both completed.
        Run(0.5f);
        Assert.Equal(30f, camera.fieldOfView, 3);
        Assert.True(fadeQuad.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(1f, fadeQuad.GetComponent<MeshRenderer>().material.color.a, 3);
        // The clip is looked for on an AudioSource on the event's own object, found by its name.
        Assert.Same(fanfare, GameObject.Find("B View").GetComponent<AudioSource>().clip);

        // At 2.4 s, "C Props" has begun and the blackout cover that was on during "B View" is off
        // again.
        Run(0.5f);
        Assert.StartsWith("C Props", cinematic.txtEvent.text);
        Assert.False(cover.GetComponent<MeshRenderer>().enabled);
        Assert.True(ghost.GetComponent<MeshRenderer>().enabled);
        // Unity's overloaded == makes a destroyed object compare equal to null.
        Assert.True(debris == null);
        Assert.Contains(Host.AllObjects, o => o.name == "Sparks(Clone)");

        // At 3.4 s all three 1 s events are over and the closing subtitle shows.
        Run(1f);
        Assert.Equal("THE END", cinematic.txtSubtitles.text);
        Assert.False(ghost.GetComponent<MeshRenderer>().enabled);
        Assert.True(lid.transform.forward.y > 0.9f);

        // played again, with no subtitle label: the fade, the material fade and the message run again
        cinematic.txtSubtitles = null;
        Press(KeyCode.Space);
        // 1.1 s into the replay is 0.1 s into the 0.3 s fade, so an alpha between 0.1 and 0.9
        // shows the fade started over rather than staying at 1.
        Run(1.1f);
        Assert.StartsWith("B View", cinematic.txtEvent.text);
        Assert.InRange(fadeQuad.GetComponent<MeshRenderer>().material.color.a, 0.1f, 0.9f);
        Run(1f);
        Assert.True(ghost.GetComponent<MeshRenderer>().enabled);
        Assert.True(lid.transform.forward.y < 0.9f);
        // Playing with txtSubtitles set to null must log no errors.
        AssertNoErrors();
    }

    /// <summary>
    /// Each event is a child of the controller with a duration of 1 s. Every Run amount above is
    /// timed against that second.
    /// </summary>
    static GameObject Event(CinematicController cinematic, string name)
    {
        CinematicEvent cinematicEvent = Add<CinematicEvent>(name, cinematic.gameObject);
        cinematicEvent.eventName = name;
        cinematicEvent.duration = 1f;
        return cinematicEvent.gameObject;
    }
}
