/*
 * Builds a 5 by 5 board and spins the camera pivot continuously. After delay it slides the
 * new-piece image and its background from set start positions to where they were placed in the
 * scene, then shows the piece name.
 */
using UnityEngine;

public class CIN_Unlock : MonoBehaviour {
    public Transform cameraPivot;
    public float rotationSpeed = -10f;
    public GameObject imgNewPiece;
    public GameObject imgBkg;
    public GameObject imgPieceName;
    public float delay;
    public float moveTime = 3f;
    public Vector3 newPieceBeginPos;
    public Vector3 bkgBeginPos;
    public AnimationCurve curve;

    float moveTimer;
    Vector3 newPieceEndPos;
    Vector3 bkgEndPos;

    void Start() {
        //Create grid
        Board.Instance.Initialize(5, 5);
        Board.Instance.MoveTilesIntoPlace(0f, 0.2f);

        imgPieceName.SetActive(false);
        // Positions placed in the scene become the end points, and the inspector values become the
        // starting points.
        newPieceEndPos = imgNewPiece.transform.position;
        bkgEndPos = imgBkg.transform.position;
        imgNewPiece.transform.position = newPieceBeginPos;
        imgBkg.transform.position = bkgBeginPos;
    }



    void Update() {
        // The spin ignores the delay and never stops. rotationSpeed is in degrees per second about
        // the pivot's local up axis; for example, -10 turns 10 degrees a second in the negative
        // direction.
        cameraPivot.Rotate(Vector3.up * rotationSpeed * Time.deltaTime);

        //Countdown delay
        if (delay > 0f) {
            // The serialized delay counts down in place.
            delay -= Time.deltaTime;
        } else if (moveTimer < moveTime) {
            moveTimer += Time.deltaTime;
            float percent = Mathf.Clamp01(moveTimer / moveTime);
            imgNewPiece.transform.position = Vector3.Lerp(newPieceBeginPos, newPieceEndPos, curve.Evaluate(percent));
            imgBkg.transform.position = Vector3.Lerp(bkgBeginPos, bkgEndPos, curve.Evaluate(percent));
        } else {
            // The images snap to the exact end positions whatever the curve's end value is, and
            // keep doing so every frame after the move.
            imgNewPiece.transform.position = newPieceEndPos;
            imgBkg.transform.position = bkgEndPos;
            imgPieceName.SetActive(true);
        }
    }
}
