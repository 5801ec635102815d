/*
 * Singleton that owns the current view: GoToView exits the old view, instantiates the prefab
 * matching the new view name as its child, and starts that view with a camera transition.
 */
using UnityEngine;

public class ViewManager : MonoBehaviour
{
    public static ViewManager Instance;
    public GameObject[] viewPrefabs;
    public EViewName startingView;

    public EViewName viewName { get; private set; }

    public bool hideWhenBlockingCamera { get; private set; }

    private GameObject viewObject;

    public bool isTransitioning {
        get {
            if (viewObject == null) {
                return false;
            } else {
                return viewObject.GetComponent<View>().IsTransitioning();
            }
        }
    }

    public void GoToView(EViewName newViewName, float transitionDuration = 10) {
        // Once any view other than FrontGate or Courtyard is entered, this flag stays true; only
        // Awake sets it false.
        if (newViewName != EViewName.FrontGate && newViewName != EViewName.Courtyard) {
            hideWhenBlockingCamera = true;
        }
        if (viewObject != null) {
            viewObject.GetComponent<View>().ExitView();
        }
        viewObject = null;
        viewName = newViewName;

        // Prefab names are matched without regard to case: EViewName.Courtyard becomes
        // "courtyardview", which matches a prefab named CourtyardView.
        string prefabName = viewName.ToString().ToLower() + "view";

        for (int i = 0; i < viewPrefabs.Length; i++) {
            if (viewPrefabs[i].name.ToLower().Equals(prefabName)) {
                viewObject = Instantiate(viewPrefabs[i]);
                break;
            }
        }

        // When no prefab matches, viewName has already changed and no view is active, so
        // isTransitioning reports false.
        if (viewObject == null) {
            Debug.LogError("Could not find prefab named " + prefabName);
            return;
        }

        viewObject.transform.parent = transform;
        viewObject.GetComponent<View>().EnterView(transitionDuration);
    }

    private void Awake() {
        Instance = this;
        hideWhenBlockingCamera = false;
    }
}
