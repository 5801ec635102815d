/*
 * Free-flying camera control. The mouse yaws a created pivot and pitches the main camera under it,
 * arrows move the pivot, scroll zooms, and S saves a screenshot. Key states are latched from press
 * and release events, and Shift scales every motion down. A screenshot spans frames: Update hides
 * the listed objects and sets a flag, OnPostRender captures and clears it, and the next Update
 * shows the objects again.
 */
using UnityEngine;

public class FreeMoveCamera : MonoBehaviour
{
	public GameObject[] hideOnScreenshot;

	private bool takeScreenshot;

	private bool screenshotComplete;

	private Transform camPivot;

	private Transform camTilt;

	private float pivotSpeed = 10f;

	private float tiltSpeed = 6f;

	private float moveSpeed = 10f;

	private float slowFactor = 0.3f;

	private float fovMin = 1f;

	private float fovMax = 120f;

	private float fovSpeed = 100f;

	private bool inputUp;

	private bool inputDown;

	private bool inputLeft;

	private bool inputRight;

	private bool inputSlow;

	private bool inputVertical;

	private float verticalInput;

	private float horizontalInput;

	private void Awake()
	{
		GameObject pivotObject = new GameObject("Main Camera Pivot");
		pivotObject.transform.position = Camera.main.transform.position;
		camPivot = pivotObject.transform;
		camTilt = Camera.main.transform;
		// The pivot carries yaw and position while the camera under it only tilts, which keeps
		// pitch and yaw from mixing.
		camTilt.parent = camPivot;
		camTilt.rotation = Quaternion.identity;
	}

	private void Update()
	{
		if (takeScreenshot)
		{
			// Input is ignored until the capture in OnPostRender has happened.
			return;
		}
		if (screenshotComplete)
		{
			screenshotComplete = false;
			for (int i = 0; i < hideOnScreenshot.Length; i++)
			{
				hideOnScreenshot[i].SetActive(true);
			}
		}
		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			inputUp = true;
		}
		else if (Input.GetKeyUp(KeyCode.UpArrow))
		{
			inputUp = false;
		}
		if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			inputDown = true;
		}
		else if (Input.GetKeyUp(KeyCode.DownArrow))
		{
			inputDown = false;
		}
		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			inputLeft = true;
		}
		else if (Input.GetKeyUp(KeyCode.LeftArrow))
		{
			inputLeft = false;
		}
		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			inputRight = true;
		}
		else if (Input.GetKeyUp(KeyCode.RightArrow))
		{
			inputRight = false;
		}
		if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift))
		{
			inputSlow = true;
		}
		else if (Input.GetKeyUp(KeyCode.LeftShift) || Input.GetKeyUp(KeyCode.RightShift))
		{
			inputSlow = false;
		}
		if (Input.GetKeyDown(KeyCode.LeftAlt) || Input.GetKeyDown(KeyCode.RightAlt))
		{
			inputVertical = true;
		}
		else if (Input.GetKeyUp(KeyCode.LeftAlt) || Input.GetKeyUp(KeyCode.RightAlt))
		{
			inputVertical = false;
		}
		if (inputSlow)
		{
			camPivot.Rotate(Vector3.up * Input.GetAxis("Mouse X") * Time.deltaTime * pivotSpeed * slowFactor);
			camTilt.Rotate(Vector3.right * (0f - Input.GetAxis("Mouse Y")) * Time.deltaTime * tiltSpeed * slowFactor);
		}
		else
		{
			camPivot.Rotate(Vector3.up * Input.GetAxis("Mouse X") * Time.deltaTime * pivotSpeed);
			camTilt.Rotate(Vector3.right * (0f - Input.GetAxis("Mouse Y")) * Time.deltaTime * tiltSpeed);
		}
		verticalInput = 0f;
		// Opposing keys cancel: holding both leaves the input at 0.
		if (inputUp && !inputDown)
		{
			verticalInput = 1f;
		}
		if (!inputUp && inputDown)
		{
			verticalInput = -1f;
		}
		horizontalInput = 0f;
		if (inputLeft && !inputRight)
		{
			horizontalInput = -1f;
		}
		if (!inputLeft && inputRight)
		{
			horizontalInput = 1f;
		}
		// Shift scales movement by 0.3, e.g. a move speed of 10 becomes 3 units per second.
		if (inputSlow)
		{
			verticalInput *= slowFactor;
			horizontalInput *= slowFactor;
		}
		// Alt turns the up and down arrows into world-vertical moves instead of moves along the
		// pivot's forward.
		if (inputVertical)
		{
			camPivot.transform.position += Vector3.up * verticalInput * Time.deltaTime * moveSpeed;
		}
		else
		{
			camPivot.transform.position += camPivot.forward * verticalInput * Time.deltaTime * moveSpeed;
		}
		camPivot.transform.position += camPivot.right * horizontalInput * Time.deltaTime * moveSpeed;
		// Negated so scrolling up narrows the field of view; the result is held between 1 and 120
		// degrees.
		float fovChange = Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * fovSpeed * -1f;
		if (inputSlow)
		{
			fovChange *= slowFactor;
		}
		Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView + fovChange, fovMin, fovMax);
		if (Input.GetKeyDown(KeyCode.S))
		{
			for (int j = 0; j < hideOnScreenshot.Length; j++)
			{
				// Hiding happens before this frame renders, so the capture after it leaves those
				// objects out.
				hideOnScreenshot[j].SetActive(false);
			}
			takeScreenshot = true;
		}
	}

	private void OnPostRender()
	{
		if (takeScreenshot)
		{
			// The counter persists in PlayerPrefs so file names keep rising across runs, e.g.
			// index 7 gives ChessHeroes007.png at twice the screen resolution.
			int screenshotIndex = PlayerPrefs.GetInt("ChessHeroesScreenshotIndex");
			screenshotIndex++;
			PlayerPrefs.SetInt("ChessHeroesScreenshotIndex", screenshotIndex);
			Application.CaptureScreenshot("ChessHeroes" + screenshotIndex.ToString("D3") + ".png", 2);
			screenshotComplete = true;
			takeScreenshot = false;
		}
	}
}
