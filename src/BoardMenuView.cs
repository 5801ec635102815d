/*
 * Drives a menu view: entering puts the main camera 3.3 units above the origin, looking level with
 * a 60-degree view, and fades in from black; each process step circles it around this object at 10
 * degrees per second, one turn every 36 seconds; leaving destroys the object.
 */
using UnityEngine;

public class BoardMenuView: View
{
    // Define an action to take when we enter this view
    protected override void OnEnterView()
    {
        Camera.main.transform.position = Vector3.up * 3.3f;
        Camera.main.transform.rotation = Quaternion.identity;
        Camera.main.fieldOfView = 60f;

        ScreenFader.Instance.FadeInFromColor(Color.black, 1f);

        UICamera.Instance.cameraCursor.SetBroadcastCursorEvents(true);
    }

    // Define an action to take while processing in this view
    protected override void OnProcessView()
    {
        Camera.main.transform.RotateAround(
            this.transform.position, Vector3.up, 10f * Time.deltaTime);
    }

    // Define an action to take when we leave this view
    protected override void OnExitView()
    {
        this.enabled = false;
        Destroy(this.gameObject);
    }
}
