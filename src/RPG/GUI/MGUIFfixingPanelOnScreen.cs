/*
 * Pins the object to a screen corner or edge midpoint. It casts a ray from the GUI camera through
 * that screen point and places the object along it. The placement is redone on
 * Display.EventReplaceResolution and unsubscribed in OnDestroy.
 */
using UnityEngine;

public class MGUIFfixingPanelOnScreen : MonoBehaviour
{
	public PointOnScreen point;

	public enum PointOnScreen
	{
		UpLeft,
		DownLeft,
		UpRight,
		DownRight,
		UpCenter,
		DownCenter,
		RightCenter
	}

	private float distentionZ;
	private Camera cam;

	private void Awake()
	{
		cam = GameObject.FindGameObjectWithTag("CameraGUI").GetComponent<Camera>();
		// The starting local z is read once and used as the distance along the ray, not as a
		// depth.
		distentionZ = transform.localPosition.z;		
		UpdatePosition();

		Display.EventReplaceResolution+=UpdatePosition;
	}

	public void UpdatePosition()
	{
		// The zero vector (bottom-left) stays only if no case below matches.
		Vector3 startPoint=new Vector3();
		
		if(point==PointOnScreen.UpLeft)
		{
			startPoint=new Vector3(0,Screen.height,0);
		}
		
		if(point==PointOnScreen.UpRight)
		{
			startPoint=new Vector3(Screen.width,Screen.height,0);
		}
		
		if(point==PointOnScreen.DownLeft)
		{
			startPoint=new Vector3(0,0,0);
		}
		
		if(point==PointOnScreen.DownRight)
		{
			startPoint=new Vector3(Screen.width,0,0);
		}
		
		if(point==PointOnScreen.UpCenter)
		{
			startPoint=new Vector3(Screen.width/2f,Screen.height,0);
		}
		
		if(point==PointOnScreen.DownCenter)
		{
			startPoint=new Vector3(Screen.width/2f,0,0);
		}
		
		if(point==PointOnScreen.RightCenter)
		{
			startPoint=new Vector3(Screen.width,Screen.height/2f,0);
		}
		
		// For example, UpCenter at 1920x1080 casts through screen point (960,1080).
		Ray worldPoint=cam.ScreenPointToRay(startPoint);
		transform.position=worldPoint.GetPoint(distentionZ);
	}

	private void OnDestroy()
	{
		Display.EventReplaceResolution-=UpdatePosition;
	}
}
