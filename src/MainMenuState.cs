using UnityEngine;

/// <summary>
/// The base state for all main menu states to inherit.
/// </summary>
public class MainMenuState : MonoBehaviour
{
	private bool hasInitialized;

	public virtual MainMenuStateType type
	{
		get { return MainMenuStateType.None; }
	}

	public void Initialize() { OnInitialize(); hasInitialized = true; }
	protected virtual void OnInitialize() { }

	public void Enter() { if (!hasInitialized) { Initialize(); } OnEnter(); }
	protected virtual void OnEnter() { }
	

	public void Process() { OnProcess(); }
	protected virtual void OnProcess() { }

	public void Exit() { OnExit(); }
	protected virtual void OnExit() { }
}
