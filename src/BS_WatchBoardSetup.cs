/*
 * Plays the board setup intro. OnEnter starts the tiles moving and the camera transition. Process
 * waits until the tiles, planks and camera settle, or a mouse click skips ahead. OnExit snaps the
 * tiles into place and brings up the battle view and HUD before TurnBegin.
 */
using UnityEngine;

public class BS_WatchBoardSetup : BattleFiniteState {

	public BS_WatchBoardSetup () {
	}

	protected override void OnEnter () {

		battleData.SetChessPieceArray( activeCommander.pieces, inactiveCommander.pieces );
		Board.Instance.MoveTilesIntoPlace( -1f, 0.2f );
		BattleCamera.Instance.FitBoomDistanceToBoard();
		BattleCamera.Instance.GoToState( EBattleCameraState.TransitionToBattle );
		BattleCamera.Instance.SetEnabled( true );
	}

	public override void Process () {
		if ( Input.GetMouseButtonDown( 0 ) ) {
			ScreenFader.Instance.FadeInFromColor( Color.black, 0.3f );
			// The skip path jumps the camera to its home settings and opens the planks at once
			// instead of waiting for the animations.
			BattleCamera.Instance.currentSetting.LoadHomeSettings( false );
			// Recall total defaults, but also TransitionToBattle
			BattleCamera.Instance.UpdateCameraPosition();
			Board.Instance.OpenBoardPlanks( 0f );
			battleFSM.GoToState( EBattleState.TurnBegin );
			return;
		}

		// Uses the non-short-circuit |, so both movement checks run every frame.
		if ( Board.Instance.AreTilesMoving() | Board.Instance.AreBoardPlanksMoving() ) {
			return;
		}
		if ( BattleCamera.Instance.currentStateType != EBattleCameraState.Battle ) {
			return;
		}
		battleFSM.GoToState( EBattleState.TurnBegin );
	}

	protected override void OnExit () {
		Board.Instance.SnapTilesIntoPlace();

		ViewManager.Instance.GoToView( EViewName.Battle, 10f );
		MenuManager.Instance.GoToMenu( EMenuType.BattleHud, 0f, 0f );
		BattleHud.Instance.SetScenarioData( battleData.scenarioData );

		Board.Instance.ReleaseGrabbedSoldiers();

		BattleHud.Instance.OnMenuOptionTapped( EBattleMenuOption.Battle_Info );
	}
}
