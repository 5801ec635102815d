/*
 * Every frame, keeps the stars aligned with this object's rotation, moves the reflection probe to
 * the main camera, and scrolls the water textures with time: at 40 s the main texture offset is
 * 0.4 along x and the detail map offset is 0.5 along y.
 */
using UnityEngine;
 
namespace Bralerix.ProceduralSky {	
public class SetSunLight : MonoBehaviour {

	private Material sky;
    public Renderer water;
	public Transform stars;
    public Transform worldProbe;

	private bool lighton = false;

	void Start ()
    {
		sky = RenderSettings.skybox;
	}

    void Update ()
    {
		stars.transform.rotation = transform.rotation;

        if (Input.GetKeyDown(KeyCode.T))
			lighton = !lighton;

        worldProbe.transform.position = Camera.main.transform.position;

        water.material.mainTextureOffset = new Vector2(Time.time / 100.0f, 0);
        water.material.SetTextureOffset("_DetailAlbedoMap", new Vector2(0, Time.time / 80.0f));
        
	}

}
}
