/*
 * A horizontal slider knob that follows the mouse while dragged, kept between startPos and
 * startPos - SizeScroll on local x, with its position read or set as a level from 0 to 1.
 * OnMouseDown starts the drag and Update moves the knob each frame until the left button is
 * released. Dragging only runs while eventMove has a subscriber, which is invoked every frame of
 * the drag.
 */
using UnityEngine;

public class MGUIButtonScroll : MonoBehaviour
{
	public float SizeScroll=1
		
		,
		speed=1000;

	private float move;
	private bool moveClick;
	private float startPos;
	private float dist;
	
	private Transform _transform;
	private Camera guiCamera;
	
	/// <summary>
	/// Для скирпта
	/// </summary>
	public event EventHandler eventMove;
	
	private void Awake()
	{
		_transform=transform;
		startPos=_transform.localPosition.x;
	}

	private void Start()
	{
		guiCamera = GameObject.FindGameObjectWithTag("CameraGUI").GetComponent<Camera>();
		// The depth in front of the near plane at which the mouse ray is sampled, so the cursor
		// maps to the knob's distance from the camera.
		dist=Vector3.Distance(_transform.position,guiCamera.transform.position)-guiCamera.nearClipPlane;
	}

	private void Update ()
	{
		Moving();
	}

	private void OnMouseDown()
	{
		moveClick=true;
	}

	private void Moving()
	{
		if(moveClick && eventMove!=null)
		{
			eventMove();
			
			Ray worldPoint=guiCamera.ScreenPointToRay(Input.mousePosition);
			Vector3 mousePosition=worldPoint.GetPoint(dist);
			Vector3 scrPos=guiCamera.WorldToScreenPoint(mousePosition);
			Vector3 scrPosSlider=guiCamera.WorldToScreenPoint(_transform.position);
			Vector3 Distation = new Vector3(scrPos.x, 0, 0);
			Vector3 DistationSlider = new Vector3(scrPosSlider.x, 0, 0);
			// The step is the screen-x gap in pixels divided by speed. A 500 px gap with speed
			// 1000 moves the knob 0.5 local units per frame.
			float result = Vector3.Distance(Distation, DistationSlider)/speed;
			// A cursor left of the knob on screen raises local x up to startPos. A cursor to the
			// right lowers it down to startPos - SizeScroll.
			if (scrPos.x < scrPosSlider.x) 
			{
				_transform.localPosition+= new Vector3 (result, 0, 0);
				if (_transform.localPosition.x > startPos) 
				{
					_transform.localPosition=new Vector3(startPos, _transform.localPosition.y, _transform.localPosition.z);
				}
			}
			
			if (scrPos.x > scrPosSlider.x) 
			{
				_transform.localPosition-= new Vector3 (result, 0, 0);
				if (transform.localPosition.x < startPos - SizeScroll) 
				{
					transform.localPosition = new Vector3 (startPos - SizeScroll, _transform.localPosition.y, _transform.localPosition.z);
				}
			}
			
			// Release is checked only inside this block, so the drag also ends only while
			// eventMove has a subscriber.
			if(Input.GetMouseButtonUp(0))
			{
				moveClick=false;
			}
		}
	}
	
	public float GetScrollLevel
	{
		get
		{
			// For example, startPos 2, x 1.5 and SizeScroll 1 give 0.5.
			return (startPos-_transform.localPosition.x)/SizeScroll;
		}
	}
	
	public float SetScrollLevel
	{
		set
		{
			float val=value;
			
			if(val>1f)
			{
				val=1f;
			}
			
			if(val<0f)
			{
				val=0f;
			}
			
			// Inverse of GetScrollLevel after clamping to [0,1]. A level of 1 puts the knob at
			// startPos - SizeScroll.
			float dop=startPos-(SizeScroll*val);
			
			_transform.localPosition = new Vector3(dop, _transform.localPosition.y, _transform.localPosition.z);
		}
	}

}
