/*
 * Moves one piece info tray between fixed offsets from the spot where it was spawned. Awake drops
 * it 0.4 below that spot, and PopUp raises it back after a delay. SlideOut dips it 0.2 below, then
 * slides it 3 units toward its left and destroys it. Update advances each leg over 0.3 s whenever
 * hasArrived is false.
 */
using UnityEngine;

/// <summary>
/// A tray containing a piece and its corresponding info.
/// </summary>
public class CampaignMenuPieceTray : MonoBehaviour {

	private const float MOVE_DURATION = 0.3f;
	private const int START_POSITION = 0;
	private const int VISIBLE_POSITION = 1;
	private const int POPDOWN_POSITION = 2;
	private const int SLIDEOUT_POSITION = 3;

	public bool hasArrived { get; private set; }
	public int positionId { get; private set; }

	// Prefab refs
	public ChessboardGizmo chessboardGizmo;
	public TextMesh descTextMesh;
	public TextMesh nameTextMesh;

	// Working vars
	private float delay;
	private float moveTimer;
	private Vector3 beginPosition;
	private Vector3[] positions;

	public void SetPieceInfo( EChessPieceType pieceType ){
		// The name reads, for example, "THE ROOK". The piece is placed on square (2, 2) of the
		// gizmo, and a type without a case keeps the current description.
		nameTextMesh.text = "THE " + pieceType.ToString().ToUpper();
		chessboardGizmo.AddChessPiece( pieceType, 2, 2, true);

		switch (pieceType){
			case EChessPieceType.Bishop:
				descTextMesh.text = "A civilized assassin,\nable to slide into secure\npositions and do harm.";
				break;

			case EChessPieceType.King:
				descTextMesh.text = "This is you.";
				break;

			case EChessPieceType.Knight:
				descTextMesh.text = "Highly agile";
				break;

			case EChessPieceType.Pawn:
				descTextMesh.text = "Your frontline soldier,\ndeceptively complex and\ncrucial to victory.";
				break;

			case EChessPieceType.Queen:
				descTextMesh.text = "Hail the Queen";
				break;

			case EChessPieceType.Rook:
				descTextMesh.text = "A staunch defender and\npowerful offensive force\nthat corners Kings.";
				break;
			}
	}
	
	/// <summary>
	/// Depends on the positions built in Awake. Instantiate runs Awake before returning, so calling
	/// this right after spawning works.
	/// </summary>
	public void MoveIntoPlaceImmediately(){
		transform.position = positions[VISIBLE_POSITION];
		positionId = VISIBLE_POSITION;
		hasArrived = true;
		delay = 0f;
	}

	public void PopUp( float delay = 0.6f ){
		// The move starts from wherever the tray is now, so a tray still at its start position
		// rises 0.4 units.
		beginPosition = transform.position;
		this.delay = delay;
		moveTimer = 0f;
		positionId = VISIBLE_POSITION;
		hasArrived = false;
	}

	public void SlideOut(){
		beginPosition = transform.position;
		delay = 0f;
		moveTimer = 0f;
		positionId = POPDOWN_POSITION;
		hasArrived = false;
	}
	
	private void Awake () {
		positions = new Vector3[4];
		// These are world-space snapshots taken here, so reparenting the tray afterward does not
		// shift them.
		positions[START_POSITION] = transform.position + Vector3.down * 0.4f;
		positions[VISIBLE_POSITION] = transform.position;
		positions[POPDOWN_POSITION] = transform.position + Vector3.down * 0.2f;
		positions[SLIDEOUT_POSITION] = transform.position + Vector3.down * 0.2f + (transform.right * -3f);

		transform.position = positions[START_POSITION];
		// With hasArrived true, the tray stays idle until PopUp or SlideOut is called.
		hasArrived = true;
	}

	private void Update(){
		if (hasArrived){
			return;
		}

		// Don't progress until the clock is cleared
		delay -= Time.deltaTime;
		if (delay > 0f){
			return;
		}

		// Move towards the next position
		moveTimer = Mathf.Clamp(moveTimer + Time.deltaTime, 0f, MOVE_DURATION);
		float t = moveTimer / MOVE_DURATION;
		transform.position = Vector3.Lerp( beginPosition, positions[positionId], t );
		if (t == 1f){
			hasArrived = true;
		}

		// If arrived, determine what we do next
		if (hasArrived){
			// Arriving at the dip chains straight into the slide-out leg with no delay, and
			// arriving at the slide-out position destroys the tray.
			if (positionId == POPDOWN_POSITION){
				beginPosition = transform.position;
				positionId = SLIDEOUT_POSITION;
				moveTimer = 0f;
				hasArrived = false;
			}
			else if (positionId == SLIDEOUT_POSITION){
				Destroy(gameObject);
			}
		}
	}
}
