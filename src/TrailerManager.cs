/*
 * Runs a persistent menu that lists the trailer scenes and loads one when its number key is
 * pressed. While a trailer is showing, Escape reloads the scene the manager started in and reopens
 * the menu. One instance survives scene loads through DontDestroyOnLoad, and copies that wake when
 * the manager scene is reloaded destroy themselves in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrailerManager : MonoBehaviour {
    /// <summary>
    /// Set by the first instance to wake.
    /// </summary>
    public static TrailerManager Instance;
    public TextMesh topTextMesh;
    public TextMesh sceneListTextMesh;

    bool isMenuOpen;
    /// <summary>
    /// The order matches the number keys, so key i loads index i; ten entries fill keys 0 to 9.
    /// </summary>
    string[] trailerScenes = new string[] {
        "TrailerIntro_Part1",
        "TrailerIntro_Part2",
        "TrailerUsePawn",
        "TrailerUseRook",
        "TrailerUseQueen",
        "TrailerCapBishop",
        "TrailerUnlockPiece",
        "TrailerUseBishop",
        "TrailerShowPuzzles",
        "TrailerStandardChessReveal"
    };
    string managerSceneName;



    void Awake() {
        // Returning to the manager scene creates another copy. It is removed here so the original
        // instance, with its menu state, stays.
        if (Instance) {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);

        string sceneList = string.Empty;
        for (int i = 0; i < trailerScenes.Length; i++) {
            // For example, the first line reads (0) TrailerIntro_Part1.
            sceneList += "(" + i + ") " + trailerScenes[i] + "\n";
        }
        sceneListTextMesh.text = sceneList;
        isMenuOpen = true;

        // The name is recorded so that Escape can return here.
        managerSceneName = SceneManager.GetActiveScene().name;
    }


    void LoadScene(int index) {
        isMenuOpen = false;
        // The menu text is hidden while a trailer plays and shown again by Escape.
        topTextMesh.gameObject.SetActive(false);
        sceneListTextMesh.gameObject.SetActive(false);
        // Single mode unloads the current scenes, leaving only objects marked DontDestroyOnLoad.
        SceneManager.LoadScene(trailerScenes[index], LoadSceneMode.Single);
    }

    void Update() {
        if (isMenuOpen) {
            if (Input.GetKeyDown(KeyCode.Alpha0)) {
                LoadScene(0);
            }
            if (Input.GetKeyDown(KeyCode.Alpha1)) {
                LoadScene(1);
            }
            if (Input.GetKeyDown(KeyCode.Alpha2)) {
                LoadScene(2);
            }
            if (Input.GetKeyDown(KeyCode.Alpha3)) {
                LoadScene(3);
            }
            if (Input.GetKeyDown(KeyCode.Alpha4)) {
                LoadScene(4);
            }
            if (Input.GetKeyDown(KeyCode.Alpha5)) {
                LoadScene(5);
            }
            if (Input.GetKeyDown(KeyCode.Alpha6)) {
                LoadScene(6);
            }
            if (Input.GetKeyDown(KeyCode.Alpha7)) {
                LoadScene(7);
            }
            if (Input.GetKeyDown(KeyCode.Alpha8)) {
                LoadScene(8);
            }
            if (Input.GetKeyDown(KeyCode.Alpha9)) {
                LoadScene(9);
            }
        } else {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                // The reloaded scene brings its own manager copy, which destroys itself in Awake,
                // so this instance keeps running.
                SceneManager.LoadScene(managerSceneName, LoadSceneMode.Single);
                topTextMesh.gameObject.SetActive(true);
                sceneListTextMesh.gameObject.SetActive(true);
                isMenuOpen = true;
            }
        }
    }
}
