/*
 * A menu button driven by a four-state machine that combines highlight (cursor over it, asked
 * through UICamera) with selection. Update moves between the highlighted and plain states as the
 * cursor comes and goes, and turns a press then release over the button into Select or Deselect.
 * EnterState switches the optional extra highlighted and selected objects to match and clears any
 * pending press. Radio buttons stay selected when tapped again and re-run OnSelect, while other
 * buttons toggle.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {
    public GameObject ExtraHighlightedObject;
    public GameObject ExtraSelectedObject;
    public Material SelectedMaterial;
    public Material HighlightedMaterial;
    public bool isRadioButton;

    /// <summary>
    /// _isSelected keeps OnSelect and OnDeselect from repeating, except when a radio button is
    /// selected again.
    /// </summary>
    private bool _isSelected;
    private bool _buttonDownOverObject;
    private ButtonState _state;
    private Material _unselectedMaterial;
    private MeshRenderer meshRenderer;

    private enum ButtonState {
        Unselected,
        HighlightedUnselected,
        HighlightedSelected,
        Selected
    };

    /// <summary>
    /// Picks the highlighted variant when the cursor is over the button, so Update goes on tracking
    /// hover from the right state.
    /// </summary>
    public void Select() {
        if (UICamera.Instance.IsGameObjectHighlighted(gameObject)) {
            EnterState(ButtonState.HighlightedSelected);
        } else {
            EnterState(ButtonState.Selected);
        }

	    // Radio buttons run OnSelect even when already selected, so a repeated tap still reaches
	    // the subclass.
	    if (!_isSelected || isRadioButton) {
	    	OnSelect();
	    }
	    _isSelected = true;
    }

    public void Deselect() {
        if (UICamera.Instance.IsGameObjectHighlighted(gameObject)) {
            EnterState(ButtonState.HighlightedUnselected);
        } else {
            EnterState(ButtonState.Unselected);
        }

	    if (_isSelected) {
	    	OnDeselect();
	    }
        _isSelected = false;
    }

    virtual protected void OnSelect() { }
    virtual protected void OnDeselect() { }

    private void Awake() {
        if (ExtraHighlightedObject != null) {
          ExtraHighlightedObject.SetActive(false);
        }
        if (ExtraSelectedObject != null) {
          ExtraSelectedObject.SetActive(false);
        }
        meshRenderer = GetComponent<MeshRenderer>();
        if (meshRenderer != null) {
          _unselectedMaterial = GetComponent<MeshRenderer>().material;
        }
    }

    private void Update() {
	    switch (_state) {
	    case ButtonState.HighlightedSelected:
            if (!UICamera.Instance.IsGameObjectHighlighted(gameObject)) {
                EnterState(ButtonState.Selected);
            } else if (_buttonDownOverObject) {
      			if (!Inputs.PrimaryActionContinue()) {
    				if (isRadioButton) {
    					Select();
    				} else {
                        Deselect();
                    }
			    }
            } else if (Inputs.PrimaryActionBegin()) {
		        _buttonDownOverObject = true;
            }
        break;
	    case ButtonState.HighlightedUnselected:
            if (!UICamera.Instance.IsGameObjectHighlighted(gameObject)) {
                EnterState(ButtonState.Unselected);
            } else if (_buttonDownOverObject) {
      			if (!Inputs.PrimaryActionContinue()) {
    				Select();
			    }
            } else if (Inputs.PrimaryActionBegin()) {
		        _buttonDownOverObject = true;
            }
        break;
	    case ButtonState.Selected:
            if (UICamera.Instance.IsGameObjectHighlighted(gameObject)) {
                EnterState(ButtonState.HighlightedSelected);
            }
        break;
	    case ButtonState.Unselected:
            if (UICamera.Instance.IsGameObjectHighlighted(gameObject)) {
                EnterState(ButtonState.HighlightedUnselected);
            }
	    break;
	    }
    }

    private void EnterState(ButtonState state)
    {
	    switch (state) {
	    case ButtonState.HighlightedSelected:
	    	if (ExtraHighlightedObject != null) {
	    		ExtraHighlightedObject.SetActive(true);
	    	}
	    	if (ExtraSelectedObject != null) {
	    		ExtraSelectedObject.SetActive(true);
	    	}
	    break;
	    case ButtonState.HighlightedUnselected:
            if (ExtraHighlightedObject != null) {
                ExtraHighlightedObject.SetActive(true);
            }
	    	if (ExtraSelectedObject != null) {
	    		ExtraSelectedObject.SetActive(false);
	    	}
	    break;
	    case ButtonState.Selected:
		    if (ExtraHighlightedObject != null) {
    			ExtraHighlightedObject.SetActive(false);
	    	}
	    	if (ExtraSelectedObject != null) {
		    	ExtraSelectedObject.SetActive(true);
		    }
	    break;
	    case ButtonState.Unselected:
	    	if (ExtraHighlightedObject != null) {
	    		ExtraHighlightedObject.SetActive(false);
	    	}
	    	if (ExtraSelectedObject != null) {
	    		ExtraSelectedObject.SetActive(false);
	    	}
	    break;
	    }
	    // Clearing the flag on every state change means a press only counts if it begins and ends
	    // within one highlighted state.
	    _state = state;
	    _buttonDownOverObject = false;
    }
}
