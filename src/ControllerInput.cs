/*
 * Turns mouse or first-touch input into per-frame static flags for press start, hold, release and
 * screen position, then casts a ray from that position through the camera tagged "CameraGUI"
 * against the GUI layer to drive MGUIButton callbacks. Update runs in a fixed order: Clear, read
 * input, then the GUI raycast, so every flag describes only the current frame. The flags are
 * static and shared by all readers. TouchMode is read through the instance stored in Awake, so it
 * works only while an instance is alive.
 */
using UnityEngine;

public class ControllerInput : MonoBehaviour
{
	// public property
	private static bool _pushEnd     = false;
	private static bool _pushing     = false;
	private static bool _push        = false;
	private static bool _pickInMGUI  = false;
	private static bool _isMGUIContat = false;
	private static bool _anyClcik	 = false;
	private static Vector3 _position = Vector3.zero;
	public static bool Pushing { get { return _pushing; } }
	public  static bool Push   { get { return _push; } }
	public  static bool PushEnd{ get { return _pushEnd; } }
	public  static Vector3 Position { get { return _position; } }
	public  static bool PickInMGUI{ get { return _pickInMGUI; } }
	/// <summary>
	/// Reads the instance field through _this, which is set in Awake and nulled in OnDestroy.
	/// </summary>
	public  static bool TouchMode { get { return _this.touchMode; } }
	public  static bool IsMGUIContat { get { return _isMGUIContat; } }
	public  static bool AnyKey { get { return _anyClcik; } }
	// public property
	public bool touchMode       = false;
	// private fields 
	private Camera    cam 	    = null;
	private int       maskGUI 	= 0;
	private MGUIButton oldButton = null;
	private RaycastHit hit;
	private Ray        ray;
    // private fields
    private Touch touch;
    private bool touchTrue = false;
	private MGUIButton button;
	private static ControllerInput _this;
	/// <summary>
	/// очистка
	/// </summary>
	public static void Clear()
	{
		_anyClcik    = false;
		_isMGUIContat = false;
		_pickInMGUI  = false;
		_push        = false;
		_pushing     = false;
		_pushEnd     = false;
		// A point left of the screen edge, so when there is no touch the GUI ray starts outside
		// the screen.
		_position    = new Vector3(-100,0,-100);
	}
	/// <summary>
	/// awake
	/// </summary>
	protected virtual void Awake()
	{
		ControllerInput.Clear();
		useGUILayout = false;
		cam = GameObject.FindGameObjectWithTag("CameraGUI").GetComponent<Camera>();
		// getmask
		maskGUI = 1 <<LayerMask.NameToLayer("GUI");
		_this = this;
	}
	/// <summary>
	/// update
	/// </summary>
	void Update()
	{
		// In mouse mode AnyKey follows Input.anyKey; in touch mode it is true whenever at least
		// one finger is down.
		if(!touchMode){
			MouseCikl();
			_anyClcik = Input.anyKey;
		}
		else{
			TouchCikl();
			_anyClcik = touchTrue;
		}
		// Runs after the input read so the raycast uses this frame's position.
		UpdateMGUI();
	}

	private void OnDestroy()
	{
		_this = null;
		ControllerInput.Clear();
	}
	/// <summary>
	/// обновление GUI
	/// </summary>
	private void UpdateMGUI()
	{
		ray = cam.ScreenPointToRay(_position);
		_isMGUIContat = false;
		if(Physics.Raycast(ray, out hit, 1000.0f, maskGUI))
		{
			button = hit.transform.GetComponent<MGUIButton>();
			if(button != null)
			{
				// проверяем не тот же ли объект
				if(oldButton == button)
				{
					_pickInMGUI = true;
				}
				else
				{
					_pickInMGUI = false;
				}
				// выполнение действия
				button.PushOnButton();
				button.PickingOfButton();
				// если не сенсор, то указатель курсора и стрелка 
				if(!this.touchMode)
				{
					button.CursorOnButton();
				}
				oldButton = button;
			}
			// Set for any hit on the GUI layer, even when the object has no MGUIButton.
			_isMGUIContat = true;
		}
    }
    /// <summary>
    /// цикл мыши
    /// </summary>
    private void MouseCikl()
	{
		MouseReturnClick();
	}
	/// <summary>
	/// выборка 
	/// </summary>
	private void MouseReturnClick()
	{
		// Clearing first means Push and PushEnd stay true for just the one frame in which the
		// button changed.
		ControllerInput.Clear();
		_position = Input.mousePosition;
		if(Input.GetMouseButtonDown(0))
		{
			_push = true;
		}
		if(Input.GetMouseButtonUp(0))
		{
			_pushEnd = true;
		}
		if(Input.GetMouseButton(0))
		{
			_pushing = true;	
		}
	}
    
    /// <summary>
	/// цикл сенсора
	/// </summary>
    private void TouchCikl()
    {
        touchTrue = false;
        // Only the first touch is read; the other fingers are ignored.
        if (Input.touches.Length >= 1)
        {
            touchTrue = true;
            touch = Input.touches[0];
        }
        TouchReturnClick();
    }
	
	/// <summary>
	/// выборка 
	/// </summary>
	private void TouchReturnClick()
	{
		ControllerInput.Clear();
        if (touchTrue)
        {
            _position = touch.position;
            if (touch.phase == TouchPhase.Began)
            {
                _push = true;
            }
            if (touch.phase == TouchPhase.Ended)
            {
                _pushEnd = true;
            }
            // A finger held still (TouchPhase.Stationary) leaves Pushing false, unlike a held
            // mouse button.
            if (touch.phase == TouchPhase.Moved)
            {
                _pushing = true;
            }
        }
	}
}
