/*
 * Places a button at an anchored screen position once, in Awake. It finds the UI camera and
 * measures this renderer, or UsesSubObject's renderer, in screen pixels. It then picks a point for
 * ScreenAnchor, set in from the edge by half that size, converts the point to world space and
 * moves this object or its parent there, keeping the current z.
 */
using UnityEngine;

public class ButtonPosition : MonoBehaviour {

	Camera guiCamera;

	public TextAnchor ScreenAnchor; 
	public bool AffectsParent;

	public GameObject UsesSubObject;
	float offsetWidth;
	float offsetHeight;

	
	void Awake()
	{
		// UICamera.Instance is preferred; otherwise an object named "UI Camera" must exist, or
		// GetComponent is called on null and throws.
		if(UICamera.Instance)
			guiCamera = UICamera.Instance.GetComponent<Camera>();
		else
			guiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();

		
		float MiddleScreen = Screen.height * 0.5f;
		
		float TopScreen = Screen.height;
		
		float aspectRatio = (float)Screen.width / Screen.height;
		float RightScreen = TopScreen * aspectRatio;
		float MiddleScreenWidth = RightScreen * 0.5f;
		
		Rect bounds = BoundsToScreenRect(GetComponent<Renderer>().bounds);
		
		
		// When set, the sub-object's renderer replaces this object's bounds for the inset.
		if(UsesSubObject != null)
		{
			bounds = BoundsToScreenRect(UsesSubObject.GetComponent<Renderer>().bounds);
		}
		// Half-sizes keep the button's center half its size in from the edge, e.g. a
		// 100-pixel-tall button anchored at the bottom gets y = 50.
		offsetWidth = bounds.width * .5f;
		offsetHeight = bounds.height * .5f;
		
		
		float x = 0;
		float y = 0;
		
		switch(ScreenAnchor)
		{
			
			case TextAnchor.LowerCenter:
				x = MiddleScreenWidth;
				y = 0;
				y += offsetHeight;
				break;
				
			case TextAnchor.LowerLeft:
				x = 0;
				y = 0;
				y += offsetHeight;
				x += offsetWidth;
				
				break;
				
			case TextAnchor.LowerRight:
				x = RightScreen;
				y = 0;
				y += offsetHeight;
				x -= offsetWidth;
				
				break;
				
			case TextAnchor.MiddleCenter:
				x = MiddleScreenWidth;
				y = MiddleScreen;
				
				break;
				
			case TextAnchor.MiddleLeft:
				x = 0;
				y = MiddleScreen;
				x += offsetWidth;
				
				break;
			
			case TextAnchor.MiddleRight:
				x = RightScreen;
				y = MiddleScreen;
				x -= offsetWidth;
				break;
				
			case TextAnchor.UpperCenter:
				x = MiddleScreenWidth;
				y = TopScreen;
				y -= offsetHeight;
				
				break;
				
			case TextAnchor.UpperLeft:
				x = 0;
				x += offsetWidth;
				
				y = TopScreen;
				y -= offsetHeight;
				
				break;
				
			case TextAnchor.UpperRight:
				x = RightScreen;
				x -= offsetWidth;
				y = TopScreen;
				y -= offsetHeight;
				
				break;
		}
		
		// Only x and y of the converted point are used; the z passed in does not matter here.
		Vector3 worldPos = guiCamera.ScreenToWorldPoint(new Vector3(x, y, 0)); 
		
		// With AffectsParent the parent moves instead, so siblings follow and this object keeps
		// its local offset.
		if(AffectsParent)
		{
			transform.parent.position = new Vector3(worldPos.x, worldPos.y, transform.position.z);
		}else{
			transform.position = new Vector3(worldPos.x, worldPos.y, transform.position.z);
		}
		
	}
	
	/// <summary>
	/// Projects the bounds' top-left and bottom-right corners, with z forced to 0, through
	/// guiCamera, which Awake assigns before calling. The Rect's y is flipped to count from the
	/// top, and its width and height are in pixels.
	/// </summary>
	public Rect BoundsToScreenRect(Bounds bounds)
	{
		Vector3 ext = bounds.min;
		Vector3 corner1 = guiCamera.WorldToScreenPoint(new Vector3(ext.x, bounds.max.y, 0));
		Vector3 corner2 = guiCamera.WorldToScreenPoint(new Vector3(bounds.max.x, ext.y, 0));
		
		return new Rect(corner1.x, Screen.height - corner1.y, corner2.x - corner1.x, corner1.y - corner2.y);
	}
}
