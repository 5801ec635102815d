/*
 * Cinematic step that starts a fullscreen blackout of the set duration on entry and clears it
 * again on exit.
 */
using UnityEngine;

public class BlackoutAction : Bralerix.Cinematics.CinematicAction
{
	public FullscreenBlackout fullscreenBlackout;

	public float duration;

	protected override void OnAwake()
	{
	}

	protected override void OnEnter()
	{
		fullscreenBlackout.BeginBlackout(duration);
	}

	protected override void OnProcess(float percentComplete)
	{
	}

	protected override void OnExit()
	{
		fullscreenBlackout.Clear();
	}
}
