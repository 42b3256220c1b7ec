/*
 * While play is true, replaces the MeshFilter's mesh with the next entry of listMeshesFrames every
 * timerPauseSpeed seconds and wraps around at the end.
 */
using UnityEngine;

public class MeshListAnimation : MonoBehaviour
{
	public Mesh[] listMeshesFrames;
	public MeshFilter meshFilter;
	public bool play = false;
	public float timerPauseSpeed = 1;
	private float timer = 0;
	private int currentFrame = 0;

	/// <summary>
	/// update
	/// </summary>
	private void Update()
	{
		if(play)
		{
			if((timer += Time.deltaTime) >= timerPauseSpeed)
			{
				meshFilter.mesh =  listMeshesFrames[currentFrame];
				timer = 0f;
				// Compares before incrementing: with 3 frames, after frame 2 is shown the test 2
				// >= 2 resets to 0, so the order is 0,1,2,0.
				if(currentFrame++ >= listMeshesFrames.Length -1)
				{
					currentFrame = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// play
	/// </summary>
	public bool Play
	{
		set{ play = value; }
	}
}
