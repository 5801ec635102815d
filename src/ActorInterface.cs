/*
 * Drives one chess piece's cursor interaction as a swappable state machine. GoToState exits the
 * current ActorInterfaceFiniteState component, adds a new one found by name, and enters it, while
 * Update forwards each frame to that component's Process. States call back into FacePosition,
 * ResetFacingPosition, SetEnabled and SetHighlighted, the last of which shows an outline mesh
 * tinted by the current state. Disabling this component stops Update, so the current state stops
 * processing until it is re-enabled.
 */
using UnityEngine;

public class ActorInterface : MonoBehaviour {

    ActorInterfaceFiniteState currentFiniteState;
    EActorInterfaceState currentState;
    public EActorInterfaceState currentStateName { get; private set; }

    ChessPiece _chessPiece;
    public ChessPiece chessPiece {get{return _chessPiece;}}


    MeshRenderer outlineRenderer;

    /// <summary>
    /// Outline tint for every state except the two target states, which use enemyTargetColor
    /// instead.
    /// </summary>
    Color primaryActorColor = new Color(0.27058825f, 0.8509804f, 1); // 45c9ff
    Color enemyTargetColor = new Color(1, 0.27058825f, 0.27058825f); // ff4545 




    /// <summary>
    /// Turns only about the vertical axis, by at most rotationSpeed degrees per second of game
    /// time, so calling it each frame eases the piece toward the target.
    /// </summary>
    public void FacePosition(Vector3 targetPosition, float rotationSpeed) {
        
        // project our Vector3 position to our own .y so we can rotate on the horiztonal axis
        targetPosition = new Vector3(targetPosition.x, transform.position.y, targetPosition.z);

        Quaternion oldRotation = transform.rotation;
        transform.LookAt(targetPosition);
        Quaternion newRotation = transform.rotation;
        // LookAt only found the goal rotation; the turn is capped at rotationSpeed times delta, so
        // 720 with a 0.02 delta allows at most 14.4 degrees this call.
        transform.rotation = Quaternion.RotateTowards(oldRotation, newRotation, rotationSpeed * App.Instance.GetDeltaGameTime());
    }



    /// <summary>
    /// The new component's type is "AIS_" plus the enum name, so HoldingActor resolves to
    /// AIS_HoldingActor.
    /// </summary>
    public void GoToState(EActorInterfaceState state) {

        string prefixString = "AIS_";

        if (currentFiniteState != null) {
            // Exit runs first so the old state's OnExit cleanup happens before the new state's
            // OnEnter.
            currentFiniteState.Exit();
        }

        // Set before Enter so that a SetHighlighted(true) inside OnEnter picks the new state's
        // colour.
        currentState = state;
        currentStateName = state;
        currentFiniteState = gameObject.AddComponent(System.Type.GetType(prefixString + state.ToString())) as ActorInterfaceFiniteState;
        currentFiniteState.Enter(this);
    }



    public void ResetFacingPosition() {
        // Snaps back at once to the commander's default rotation, with no easing, unlike
        // FacePosition.
        transform.rotation = chessPiece.commander.defaultSoldierRotation;
    }



    /// <summary>
    /// Toggles this MonoBehaviour, which also pauses Update and so the current state's Process;
    /// Inert and HighlightedPassive rely on this.
    /// </summary>
    public void SetEnabled(bool value) {
        enabled = value;
    }



    public void SetHighlighted(bool isHiglighted) {

        // The renderer is looked up once and cached; pieces with no "Outline Mesh" child skip
        // highlighting silently and repeat the search on each call.
        if (outlineRenderer == null) {
            // see if the interface has the outline object. not all have them. so some will break.
            if (transform.FindChild("Outline Mesh")) {
                outlineRenderer = transform.FindChild("Outline Mesh").gameObject.GetComponent<MeshRenderer>();
            }
            else {
                return; // end if this interface does not even have the outline model
            }
        }

        outlineRenderer.gameObject.SetActive(isHiglighted);
        if (isHiglighted) {

            Color glowColor = Color.white;
            // Both target states get the red tint and every other listed state the blue one; any
            // value not listed falls through to black.
            switch (currentState) {
                case EActorInterfaceState.AlertActor:
                    glowColor = primaryActorColor;
                    break;
                case EActorInterfaceState.AlertPassive:
                    glowColor = primaryActorColor;
                    break;
                case EActorInterfaceState.AlertTarget:
                    glowColor = enemyTargetColor;
                    break;
                case EActorInterfaceState.HighlightedActor:
                    glowColor = primaryActorColor;
                    break;
                case EActorInterfaceState.HighlightedPassive:
                    glowColor = primaryActorColor;
                    break;
                case EActorInterfaceState.HighlightedTarget:
                    glowColor = enemyTargetColor;
                    break;
                case EActorInterfaceState.HoldingActor:
                    glowColor = primaryActorColor;
                    break;
                case EActorInterfaceState.Inert:
                    glowColor = primaryActorColor;
                    break;
                case EActorInterfaceState.SelectedActor:
                    glowColor = primaryActorColor;
                    break;
                case EActorInterfaceState.TouchedActor:
                    glowColor = primaryActorColor;
                    break;
                case EActorInterfaceState.WaitingForCapture:
                    glowColor = primaryActorColor;
                    break;
                default:
                    glowColor = Color.black;
                    break;
            }

            outlineRenderer.material.SetColor("_OutlineColor", glowColor);


        }
    }






    // ==========================================================================================================
    // startup and processing
    // ==========================================================================================================

	void Awake () {
        // The ChessPiece sits on the root object, so this component can live on any child of it.
        _chessPiece = transform.root.gameObject.GetComponent<ChessPiece>();
        // Hides the outline before any state exists; Inert then keeps the interface disabled until
        // a later GoToState.
        SetHighlighted(false);
        GoToState(EActorInterfaceState.Inert);
	}

	void Update () {
        // Forwards the frame to whichever state Awake or the last GoToState installed.
        currentFiniteState.Process();
	}
}
