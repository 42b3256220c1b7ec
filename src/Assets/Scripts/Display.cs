/*
 * Static screen helper used by scenes and GUI code. It maps world points through the camera tagged
 * "CameraGUI" to screen rectangles, and it keeps only the resolutions whose aspect ratio falls in
 * a fixed range. It also sets the main camera's field of view from the current aspect. A
 * resolution-change event is deferred: SetResolution stores the frame number, and
 * UpdateReplaceResolution, polled every frame, raises EventReplaceResolution once on a later
 * frame.
 */
using UnityEngine;

public static class Display {

	public static event EventHandler EventReplaceResolution;

	/// <summary>
	/// Aspect bounds run from 5:4 (1.25) up to about 16:9 (16/9 ≈ 1.777778).
	/// </summary>
	const float ASPECT_MIN = 1.25f;
	const float ASPECT_MAX = 1.777778f;

	/// <summary>
	/// This is read once when the class is first used, so later changes to the display list are not
	/// seen.
	/// </summary>
	static Resolution[] resolutions = Screen.resolutions;

	static Resolution[] listGameResolutions;

	/// <summary>
	/// ResolReplace becomes true once the event has fired for the latest SetResolution.
	/// resolutionReplaceFram is the frame on which that call was made.
	/// </summary>
	private static bool ResolReplace = false;
	private static int resolutionReplaceFram;

	/// <summary>
	/// sizeX and sizeY are divisors of the screen size, not sizes. At 1280 wide with sizeX 4, w is
	/// 320 and x is p.x - 160. y is flipped because screen points start at the bottom-left while
	/// GUI rects start at the top-left.
	/// </summary>
	public static Rect GetRectForResolutuion(Vector3 point,float sizeX,float sizeY){

		float x,y,w,h;

		Camera c = GameObject.FindGameObjectWithTag("CameraGUI").GetComponent<Camera>();
		Vector3 p = c.WorldToScreenPoint(point);

		w = Width / sizeX;
		h = Height / sizeY;

		x = p.x - w * 0.5f;
		y = Height - (p.y + h * 0.5f);

		return new Rect(x,y,w,h);
	}

    public static Rect GetRectForResolutuionNew(Vector3 point, float sizeX, float sizeY)
    {

        Camera c = GameObject.FindGameObjectWithTag("CameraGUI").GetComponent<Camera>();

        // The point's y is mirrored, and the two opposite corners point ± (sizeX, sizeY) are
        // projected. The rect spans from one corner to the other, with no flip of y.
        Vector3 size1 = c.WorldToScreenPoint(new Vector3(point.x, point.y * -1, point.z) - new Vector3(sizeX, sizeY, 0));
        Vector3 size2 = c.WorldToScreenPoint(new Vector3(point.x,point.y * -1,point.z) + new Vector3(sizeX,sizeY,0));




        return new Rect(size1.x, size1.y, size2.x - size1.x, size2.y - size1.y);
    }

	public static Resolution[] Resolutions(){

		ScanResolutionForGame();

		return listGameResolutions;
	
	}

	private static void ScanResolutionForGame(){

        // The list is built lazily once and then cached.
        if (listGameResolutions == null)
        {

            System.Collections.Generic.List<Resolution> listByAspect = new System.Collections.Generic.List<Resolution>();


            foreach (Resolution r in resolutions)
            {

                // 1024x768 gives 1.333 and is kept, 1920x1080 gives 1.7778 and is kept, and
                // 2560x1080 gives 2.37 and is dropped.
                float rAspect = (float)r.width / r.height;

                if (rAspect >= ASPECT_MIN && rAspect <= ASPECT_MAX){
                    listByAspect.Add(r);
                }
            }

            listGameResolutions = new Resolution[listByAspect.Count];

            for (int i = 0; i < listGameResolutions.Length; i++)
            {

                listGameResolutions[i] = listByAspect[i];

            }
        }
	
	}

	public static void DoReplaceResalution(){
	
		if(EventReplaceResolution != null)
			EventReplaceResolution();
	
	}

	public static void SetResolution(int width,int height,bool fullscreen){
	
		// The frame is stored before the resolution changes, so the event cannot fire until
		// frameCount has moved past this frame.
		resolutionReplaceFram = Time.frameCount;
		ResolReplace = false;
		Screen.SetResolution(width,height,fullscreen);
	
	}

	public static bool ResolutionIs(int width, int height){

		Resolution[] resols = Resolutions();

		foreach(Resolution r in resols){
		
			if(r.width == width && r.height == height)
				return true;
		}

		return false;
	
	}

	public static void UpdateFOV(){
	
		// a is 0 at aspect 1.25 and 1 at 16:9. Mathf.Lerp clamps a, so wider or narrower screens
		// get 9.6 or 13.6. At 4:3, a ≈ 0.158 and the fov ≈ 12.97.
		float a = (Aspect - ASPECT_MIN) / (ASPECT_MAX - ASPECT_MIN);

		float fov = Mathf.Lerp(13.6f,9.6f,a);

		Camera.main.fieldOfView = fov;
	
	}

	public static float Width {get{return Screen.width;}}
	public static float Height {get{return Screen.height;}}
	public static float Aspect {get{return (float)Screen.width / Screen.height;}}


	public static void UpdateReplaceResolution(){
	
		if(!ResolReplace){
		
			// With the starting values, this also fires once on the first frame after frame 0,
			// even if SetResolution was never called.
			if(resolutionReplaceFram < Time.frameCount){
			
				ResolReplace = true;
				DoReplaceResalution();
			}
		
		}
	
	}


}
