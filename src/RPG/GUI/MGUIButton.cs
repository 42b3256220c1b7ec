/*
 * A mesh-based GUI button that raises events on push, pick, hover and leave. It swaps meshes for
 * the hover, checkpoint and blocked states and can scale up while hovered. Input code calls
 * CursorOnButton, PushOnButton and PickingOfButton. Update ends the hover once another button
 * becomes oldPushButton or ControllerInput.PickInMGUI is false. Because oldPushButton is static
 * and shared, only the last button hovered stays hovered. Awake keeps the starting mesh and scale,
 * which the state setters and the scaling restore.
 */
using UnityEngine;

public class MGUIButton : MonoBehaviour
{
	
	private static MGUIButton oldPushButton;
	private bool onButton;

	public MGUIDescriptionElement description;
	public bool blockButton;
	public BlockEffect blockEffect;
	public Mesh blockEffectMesh;
	public int ButtonID;
	public Mesh effectOnButton;
	public bool chickPoint;
	public bool chickPointHide;
	public Mesh effectChickPoint;
	public bool				isEffectScaleOnButton;
	public Vector3			effectScaleOnButton;
	public float			effectScaleSpeedOnButton;
	
	public string myTag;
	
	public bool	pauseDeltaTime;

	private MeshFilter _meshFilter;
	private Mesh mesh;
	private Vector3 startSize;
	private Vector3 toScaling;
	
	public enum BlockEffect
	{
		None,
		Hide,
		NewMesh
	}
	
	/// <summary>
	/// Для скирпта
	/// </summary>
	public event EventHandlerMGUIButton		eventPushOnButton;
	/// <summary>
	/// Для скирпта
	/// </summary>
	public event EventHandlerMGUIButton		eventPushOnButtonOverBlock;
	/// <summary>
	/// Для скирпта
	/// </summary>
	public event EventHandlerMGUIButtonFloat	eventPickingOfButton;
	/// <summary>
	/// Для скирпта
	/// </summary>
	public event EventHandlerMGUIButton		eventCursorOnButton;
	/// <summary>
	/// Для скирпта
	/// </summary>
	public event EventHandlerMGUIButton		eventCursorOutButton;

	protected virtual void Awake()
	{
		useGUILayout = false;
		_meshFilter = GetComponent<MeshFilter>();
		if(_meshFilter!=null)
		{
			// The starting mesh is kept so the hover, checkpoint and block meshes can be swapped
			// back out.
			mesh = _meshFilter.mesh;
		}
		
		// The serialized value goes through the property so the checkpoint mesh or hiding takes
		// effect from the start.
		ChickPoint = chickPoint;
		
		_transformBut = transform;
		startSize = _transformBut.localScale;
		// Hover target scale, for example a start of (1,1,1) plus (0.1,0.1,0) gives (1.1,1.1,1).
		toScaling = startSize+effectScaleOnButton;
	}

	protected virtual void Start ()
	{
		if(blockButton)
		{
			SetBlockEffect(blockEffect);
		}
	}

	protected virtual void Update ()
	{
		if(onButton)
		{
			if(description!=null)
			{
				description.Activate();
			}
			
			// Hover ends here rather than in CursorOutButton, which never clears onButton itself.
			if(oldPushButton!=this||!ControllerInput.PickInMGUI)
			{
				CursorOutButton();
				onButton=false;
			}
		}

		if(isEffectScaleOnButton)
		{
			if(!blockButton)
			{
				float del;
				if(!pauseDeltaTime)
				{
					del=Time.deltaTime;
				}
				else
				{
					del=TimePause.deltaTime;
				}
				
				if(onButton)
				{
					// Lerp eases toward the target. With speed 10 and a 0.02 s frame, the scale
					// closes 20% of the remaining gap per frame, and a factor above 1 is clamped,
					// so the scale snaps.
					_transformBut.localScale=Vector3.Lerp(_transformBut.localScale,toScaling,del*effectScaleSpeedOnButton);
				}
				else
				{
					_transformBut.localScale=Vector3.Lerp(_transformBut.localScale,startSize,del*effectScaleSpeedOnButton);
				}
			}
			
			// A blocked button is snapped back to its starting scale.
			if(blockButton && _transformBut.localScale!=startSize)
			{
				_transformBut.localScale=startSize;
			}
		}
	}
	
	public bool SetCollision
	{
		set
		{
			CollisionActivate=value;
		}
	}

	public bool ChickPoint
	{
		get
		{
			return chickPoint;
		}
		set
		{
			chickPoint=value;
			
			// A checkpoint mesh takes precedence. chickPointHide applies only when there is no
			// such mesh, and it hides the renderer while the checkpoint is set.
			if(effectChickPoint!=null)
			{
				if (chickPoint) 
				{
					_meshFilter.mesh = effectChickPoint;
				}
				else
				{
					_meshFilter.mesh=mesh;
				}
			}
			else if(chickPointHide)
			{
				renderer.enabled=!value;
			}
		}
	}

	protected Transform _transformBut;

	private void SetBlockEffect(BlockEffect bf)
	{
		blockEffect=bf;
		
		if(blockEffect==BlockEffect.Hide)
		{
			renderer.enabled=false;
		}
		
		if(blockEffect==BlockEffect.NewMesh)
		{
			_meshFilter.mesh=blockEffectMesh;
		}
		
		// When a hover mesh exists and the block effect is not NewMesh, the original mesh is put
		// back so a blocked button does not keep its hover look.
		if(effectOnButton!=null && blockEffect!=BlockEffect.NewMesh)
		{
			_meshFilter.mesh=mesh;
		}
	}

	public bool BlockButton
	{
		get
		{
			return blockButton;
		}
		set
		{
			blockButton=value;
			
			if (blockButton) 
			{
				SetBlockEffect(blockEffect);
			}
			else
			{
				ResetBlockEffect();
			}
		}
	}
	
	private void ResetBlockEffect()
	{
		if(_meshFilter!=null)
		{
			renderer.enabled=true;
		}
		
		if(blockEffect==BlockEffect.NewMesh)
		{
			_meshFilter.mesh=mesh;
		}
	}

	public virtual void PushOnButton()
	{
		// The normal push event needs the button unblocked. PushOnButtonOverBlock then fires its
		// own event on a push whether the button is blocked or not.
		if(!blockButton && ControllerInput.Push)
		{
			if(eventPushOnButton!=null)
			{
				eventPushOnButton(this);
			}
		}
		PushOnButtonOverBlock();
	}
	
	public virtual void PushOnButtonOverBlock()
	{
		if(ControllerInput.Push)
		{
			if(eventPushOnButtonOverBlock!=null)
			{
				eventPushOnButtonOverBlock(this);
			}
		}
	}
	
	public virtual void PickingOfButton()
	{
		if(!blockButton)
		{
			if(eventPickingOfButton!=null)
			{
				// The float argument is always passed as 0.
				eventPickingOfButton(this,0);
			}
		}
	}
	
	public virtual void CursorOnButton()
	{		
		if(!blockButton)
		{
			// The guard makes the enter event fire once per hover, until Update clears onButton.
			if(!onButton)
			{
				if(eventCursorOnButton!=null)
				{
					eventCursorOnButton(this);
				}
				
				oldPushButton=this;
				
				onButton=true;

				if(effectOnButton!=null)
				{
					_meshFilter.mesh=effectOnButton;
				}
			}
		}
	}
	
	public virtual void CursorOutButton()
	{
		if(!blockButton)
		{
			if(effectOnButton!=null)
			{

				_meshFilter.mesh=mesh;
			}
			if(eventCursorOutButton!=null)
			{
				eventCursorOutButton(this);
			}
		}
	}

	public void SetMesh(Mesh m)
	{
		_meshFilter.mesh = m;
	}

	public bool CollisionActivate
	{
		set
		{
			collider.enabled = value;
		}
	}
}
