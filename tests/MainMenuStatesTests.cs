// The main menu switches its states from its buttons, its camera moves between the state
// cameras (also on keys 1 to 5), and the expanding list expands, slides and collapses its items.
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the main menu's camera between state cameras, then builds and rearranges an expanding
/// list, checking the z positions of its items.
/// </summary>
public class MainMenuStatesTests : JobTest
{
    [Fact]
    public void MainMenuSwitchesStatesMovesItsCameraAndExpandsItsList()
    {
        MainMenuCamera menuCamera = null;
        MainMenuButton adventureButton = null, treasureButton = null;
        ExpandingListManager list = null;
        LoadScene("MainMenu", () =>
        {
            // Only this camera is tagged MainCamera, so Camera.main is the one that moves. The
            // state cameras serve only as targets for its position and FOV.
            GameObject main = Obj("WorldCamera");
            main.tag = "MainCamera";
            main.AddComponent<Camera>();
            menuCamera = Add<MainMenuCamera>("MainMenuCamera");
            menuCamera.AppStartCamera = StateCamera("AppStartCamera", 0f, 20f, -20f, 70f);
            menuCamera.ActivitiesCamera = StateCamera("ActivitiesCamera", 0f, 5f, -10f, 50f);
            menuCamera.AdventureCamera = StateCamera("AdventureCamera", 10f, 5f, -10f, 40f);
            menuCamera.MatchCamera = StateCamera("MatchCamera", -10f, 5f, 0f, 45f);
            menuCamera.TreasureCamera = StateCamera("TreasureCamera", 0f, 5f, 10f, 35f);
            menuCamera.TroopsCamera = StateCamera("TroopsCamera", 5f, 1f, 5f, 55f);
            // Only two states are set on the manager, yet the Treasure button is still expected to
            // bring the camera to TreasureCamera.
            MainMenuManager manager = Add<MainMenuManager>("MainMenuManager");
            manager.activitiesState = Add<ActivitiesMainMenuState>("ActivitiesState", manager.gameObject);
            manager.adventureState = Add<AdventureMainMenuState>("AdventureState", manager.gameObject);
            adventureButton = Add<MainMenuButton>("btnAdventure");
            adventureButton.LoadsMainMenuState = MainMenuStateType.Adventure;
            treasureButton = Add<MainMenuButton>("btnTreasure");
            treasureButton.LoadsMainMenuState = MainMenuStateType.Treasure;

            list = Add<ExpandingListManager>("ExpandingList");
            list.gameObject.AddComponent<MeshRenderer>();
            // The list is 6 deep in z and each item is 1 deep, so the asserted centres start at
            // 6/2 − 1/2 = 2.5 and drop by 1 per item: 2.5, 1.5, 0.5.
            list.transform.localScale = new Vector3(4f, 1f, 6f);
            list.BaseListObjectPrefab = ListItemPrefab("baseItem");
            list.BaseListObjectPrefab.GetComponent<ExpandingListItem>().ChildListObjectPrefab = ListItemPrefab("childItem");
        });
        Transform camera = Camera.main.transform;
        Assert.Equal(menuCamera.AppStartCamera.transform.position, camera.position);

        // After 1.2 s the camera has moved on its own from the start camera to the activities
        // camera.
        Run(1.2f);
        AssertAtCamera(menuCamera.ActivitiesCamera);
        adventureButton.OnTap(0);
        Run(0.5f);
        // Halfway through the move, x lies strictly between the activities camera (0) and the
        // adventure camera (10).
        Assert.True(camera.position.x > 1f && camera.position.x < 9f);
        Run(0.7f);
        AssertAtCamera(menuCamera.AdventureCamera);
        treasureButton.OnTap(0);
        Run(1.2f);
        AssertAtCamera(menuCamera.TreasureCamera);
        // Keys 1 to 5 map to these cameras in this order. KeyCode.Alpha1 + i depends on Alpha1 to
        // Alpha5 being consecutive enum values.
        Camera[] byKey = { menuCamera.ActivitiesCamera, menuCamera.AdventureCamera, menuCamera.MatchCamera, menuCamera.TreasureCamera, menuCamera.TroopsCamera };
        for (int i = 0; i < byKey.Length; i++)
        {
            Press(KeyCode.Alpha1 + i);
            Run(1.1f);
            AssertAtCamera(byKey[i]);
        }

        // The clones are named with their index after "(Clone) ", which is how Z finds them.
        list.CreateBaseList(3);
        Run(0.5f);
        Assert.Equal(new[] { 2.5f, 1.5f, 0.5f }, Z("baseItem(Clone) 0", "baseItem(Clone) 1", "baseItem(Clone) 2"));
        Assert.NotNull(GameObject.Find("baseItem(Clone) 0").GetComponent<BraleRix.BraleRixMover>());
        ExpandingListItem first = GameObject.Find("baseItem(Clone) 0").GetComponent<ExpandingListItem>();
        // Two children are inserted right after the first item, so base items 1 and 2 drop by 2:
        // from 1.5 and 0.5 to -0.5 and -1.5.
        first.Expand(2);
        Run(0.5f);
        Assert.Same(first, list.GetExpandedListItem());
        Assert.Equal(new[] { 2.5f, 1.5f, 0.5f, -0.5f, -1.5f },
            Z("baseItem(Clone) 0", "childItem(Clone) 0", "childItem(Clone) 1", "baseItem(Clone) 1", "baseItem(Clone) 2"));
        // The pulled child takes the first slot under its parent. Child 0 is hidden and the items
        // below close up by one slot.
        list.PullListItemToTop(GameObject.Find("childItem(Clone) 1").GetComponent<ExpandingListItem>());
        Run(0.5f);
        Assert.Equal(new[] { 2.5f, 1.5f, 0.5f, -0.5f }, Z("baseItem(Clone) 0", "childItem(Clone) 1", "baseItem(Clone) 1", "baseItem(Clone) 2"));
        Assert.False(GameObject.Find("childItem(Clone) 0").GetComponent<MeshRenderer>().enabled);
        // After collapsing, the children are gone and the base items are back at their first
        // positions.
        first.Collapse();
        Run(0.5f);
        Assert.Null(list.GetExpandedListItem());
        Assert.Null(GameObject.Find("childItem(Clone) 1"));
        Assert.Equal(new[] { 2.5f, 1.5f, 0.5f }, Z("baseItem(Clone) 0", "baseItem(Clone) 1", "baseItem(Clone) 2"));
        AssertNoErrors();
    }

    static Camera StateCamera(string name, float x, float y, float z, float fieldOfView)
    {
        Camera camera = Add<Camera>(name, null, x, y, z);
        camera.fieldOfView = fieldOfView;
        return camera;
    }

    /// <summary>
    /// Position must match exactly, while the FOV is compared to 3 decimal places.
    /// </summary>
    static void AssertAtCamera(Camera target)
    {
        Assert.Equal(target.transform.position, Camera.main.transform.position);
        Assert.Equal(target.fieldOfView, Camera.main.fieldOfView, 3);
    }

    /// <summary>
    /// The item depth of 1 in z sets the 1-unit step between list slots.
    /// </summary>
    static GameObject ListItemPrefab(string name)
    {
        GameObject prefab = Host.CreatePrefab(name);
        prefab.transform.localScale = new Vector3(4f, 0.2f, 1f);
        prefab.AddComponent<MeshRenderer>();
        prefab.AddComponent<ExpandingListItem>();
        return prefab;
    }

    /// <summary>
    /// Rounding to 3 places lets exact array equality hold despite float drift from movement. A
    /// name that isn't found makes Find return null, and the call then throws.
    /// </summary>
    static float[] Z(params string[] names)
    {
        return System.Array.ConvertAll(names, n => (float)System.Math.Round(GameObject.Find(n).transform.position.z, 3));
    }
}
