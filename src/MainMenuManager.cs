/*
 * Holds the current main menu state, switches between the Activities and Adventure states, and
 * calls Process on the current state every frame.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour
{

	public static MainMenuManager Instance = null;

	public ActivitiesMainMenuState activitiesState = null;
	public AdventureMainMenuState adventureState = null;


	private MainMenuState currentMainMenuState;

	#region Public Methods
	public void ChangeState(MainMenuStateType newStateType)
	{
		// Asking for the active type again does nothing, so Exit and Enter don't rerun.
		if ((currentMainMenuState != null) && (currentMainMenuState.type == newStateType))
		{
			return;
		}
		MainMenuState newMainMenuState = null;
		switch (newStateType)
		{
			case MainMenuStateType.Activities:
				newMainMenuState = activitiesState;
				break;
			case MainMenuStateType.Adventure:
				newMainMenuState = adventureState;
				break;
			default:
				Debug.LogError("MainMenuManager did not recognize MainMenuStateType." + newStateType.ToString());
				newMainMenuState = null;
				break;
		}
		// An unrecognized type or an unassigned state field leaves the current state running
		// unchanged.
		if (newMainMenuState != null)
		{
			if (currentMainMenuState != null)
			{
				currentMainMenuState.Exit();
			}
			// The old state exits before the new one enters, and the current reference changes
			// only afterwards.
			newMainMenuState.Enter();
			currentMainMenuState = newMainMenuState;
		}
	}
	#endregion

	#region MonoBehaviour
	private void Start()
	{
		Instance = this;
		ChangeState(MainMenuStateType.Activities);
	}

	private void Update()
	{
		currentMainMenuState.Process();
	}
	#endregion
}
