/*
 * Plays a flipbook from a sprite sheet of countFrameX by countFrameY cells by adding an offset to
 * the mesh's original UVs. Each key is a clip with a start cell (startKeysFrameX/Y), a length
 * (countAnimKeysFrame) and an enable flag (playAnimation). Update moves one cell every 1/fps
 * seconds in row order and returns to the key's start cell after the clip length. The
 * SetCurrentKey properties switch clips, and SetSpeed changes the rate.
 */
using UnityEngine;


public class MeshScrolling : MonoBehaviour
{
	public int  	countFrameX = 1;
	public int  	countFrameY = 1;
	public float 	fps 		= 20f;
	public bool animOnPause = false;
	public bool rndFrameX;
	public bool[] playAnimation;
	public int[] startKeysFrameX;
	public int[] startKeysFrameY;
	public int[] countAnimKeysFrame;
	private Vector2[] deffaultUV;
	private Vector2[] frameUV;
	private Vector2 moveX;
	private Vector2 moveY;
	private Mesh mesh;
	private float timePause;
	private int playedFrame;
	private int currentFrameX;
	private int currentFrameY;
	private int currentKey 		= 0;
	private float fpsPause 		= 0f;
	private int maxFrame		= 0;
	private bool playAnimations = false;
	private Renderer _rederer;
	
	/// <summary>
	/// Awake
	/// </summary>
	private void Awake()
	{
		useGUILayout = false;
		// Seconds per cell; 20 fps gives 0.05 s.
		fpsPause = 1f / fps;
		mesh = GetComponent<MeshFilter>().mesh;
		_rederer = this.renderer;
		// One cell right in UV; with a 4x2 grid moveX is (0.25,0) and moveY is (0,-0.5), so cell
		// (2,1) adds (0.5,-0.5) to the original UVs.
		moveX = new Vector2(1f/countFrameX,0f);
		moveY = new Vector2(0f,-(1f/countFrameY));
		deffaultUV = new Vector2[mesh.uv.Length];
		frameUV = new Vector2[mesh.uv.Length];
		for(int i = 0; i < mesh.uv.Length;i++)
		{
			deffaultUV[i].x = mesh.uv[i].x;
			deffaultUV[i].y = mesh.uv[i].y;
		}
		// Start overwrites currentFrameX with the key's start, so only playedFrame keeps the
		// random count, which makes the first return to the start cell come earlier.
		if(rndFrameX)
		{
			playedFrame = currentFrameX = UnityEngine.Random.Range(0,countFrameX);
		}
	}
	
	public bool Show
	{
		set
		{
			_rederer.enabled = value;
		}
	}
	
	/// <summary>
	/// start
	/// </summary>
	private void Start()
	{
		SetFrame(startKeysFrameX[currentKey],startKeysFrameY[currentKey]);
		currentFrameX = startKeysFrameX[currentKey];
		currentFrameY = startKeysFrameY[currentKey];
	}
	
	/// <summary>
	/// update
	/// </summary>
	private void Update()
	{
		// A key past the end of playAnimation uses entry 0; countAnimKeysFrame gets the same
		// fallback below.
		if(currentKey >= playAnimation.Length)
		{
			playAnimations = playAnimation[0];
		}
		else
		{
			playAnimations = playAnimation[currentKey];
		}
		if(playAnimations)
		{
			float ft = 0;
			// TimePause.deltaTime keeps the animation running while the game is paused.
			if(animOnPause)
			{
				ft = TimePause.deltaTime;
			}
			else
			{
				ft = Time.deltaTime;
			}
			timePause += ft;
			if(timePause >= fpsPause)
			{
				playedFrame ++;
				currentFrameX ++;
				timePause = 0;
				// Row-order wrap: in a 4x2 grid, (3,0) goes to (0,1), and (3,1) goes back to
				// (0,0).
				if(currentFrameX >= countFrameX)
				{
					currentFrameX = 0;
					currentFrameY ++;
					if(currentFrameY >= countFrameY)
					{
						currentFrameY = 0;
					}
				}
				SetFrame(currentFrameX,currentFrameY);
				if(currentKey >= countAnimKeysFrame.Length)
				{
					maxFrame = countAnimKeysFrame[0];
				}
				else
				{
					maxFrame = countAnimKeysFrame[currentKey];
				}
				// Example: start (1,0), length 3 in a 4-wide grid. Ticks show (2,0) and (3,0); the
				// third tick sets (0,1), but the start cell replaces it in the same tick, so the
				// visible loop is (1,0),(2,0),(3,0).
				if(playedFrame >= maxFrame)
				{
					playedFrame = 0;
					SetFrame(startKeysFrameX[currentKey],startKeysFrameY[currentKey]);
					currentFrameX = startKeysFrameX[currentKey];
					currentFrameY = startKeysFrameY[currentKey];
				}
			}
		}
	}
	
	/// <summary>
	/// Builds from the saved originals each time, so offsets never add up. The array is assigned
	/// back to mesh.uv because reading mesh.uv returns a copy.
	/// </summary>
	private void SetFrame(int x,int y)
	{
		for(int i = 0; i < deffaultUV.Length;i++)
		{
			frameUV[i] = deffaultUV[i] + (moveX*x+moveY*y);
		}
		mesh.uv = frameUV;
	}
	
	/// <summary>
	/// key start frame
	/// </summary>
	/// <value>The key frame.</value>
	public int SetCurrentKey
	{
		get{ return currentKey; }
		set
		{
			// Setting the current key again does nothing. A new key restarts its clip from the
			// start cell, and an index past startKeysFrameX only logs.
			if(value != currentKey)
			{
				if (value < startKeysFrameX.Length)
				{
					currentKey = value;
					playedFrame = 0;
					SetFrame(startKeysFrameX[currentKey],startKeysFrameY[currentKey]);
					currentFrameX = startKeysFrameX[currentKey];
					currentFrameY = startKeysFrameY[currentKey];
				}
				else
				{
					Debug.Log("No is frame key");
				}
			}
		}
	}
	
	/// <summary>
	/// Shows the new key's start cell but keeps playedFrame and currentFrameX, so the next tick
	/// moves on from the previous column in the new key's start row.
	/// </summary>
	public int SetCurrentKeyAndFrame
	{
		get{ return currentKey; }
		set
		{
			if(value != currentKey)
			{
				if (value < startKeysFrameX.Length)
				{
					currentKey = value;
					SetFrame(startKeysFrameX[currentKey],startKeysFrameY[currentKey]);
					currentFrameY = startKeysFrameY[currentKey];
				}
				else
				{
					Debug.Log("No is frame key");
				}
			}
		}
	}
	
	/// <summary>
	/// key start frame
	/// </summary>
	/// <value>The key frame.</value>
	public int GetCurrentKey
	{
		get
		{
			return currentKey;
		}
	}
	
	/// <summary>
	/// скорость
	/// </summary>
	/// <value>The key frame.</value>
	public float SetSpeed
	{
		set
		{
			// Takes frames per second; for example, 10 gives 0.1 s per cell.
			fpsPause = 1f / value;
		}
	}
}
