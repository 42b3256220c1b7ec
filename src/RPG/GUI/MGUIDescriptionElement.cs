/*
 * A tooltip mesh that appears once Activate has been called every frame for pauseToShow seconds
 * and hides two frames after the calls stop. Hiding resets the delay and lets a new mesh be set.
 */
using UnityEngine;

public class MGUIDescriptionElement : MonoBehaviour
{
	public float pauseToShow=1f;

	private int timerToHide;
	private float timerToShow;

	private MeshRenderer _meshRenderer;
	private MeshFilter _meshFilter;
	private bool setMesh;

	private void Awake()
	{
		_meshRenderer = GetComponent<MeshRenderer>();
		_meshFilter = GetComponent<MeshFilter>();
	}

	private void Update ()
	{
		if(timerToHide>0)
		{
			timerToHide--;
			if(timerToHide<=0)
			{
				_meshRenderer.enabled=false;
				setMesh=false;
				timerToShow=0;
			}
		}
	}
	
	public void Activate(Mesh mesh)
	{
		// The mesh is set only once per showing, and setMesh is cleared again when Update hides
		// it.
		if(!setMesh)
		{
			_meshFilter.mesh=mesh;
			setMesh=true;
		}
		Activate();
	}
	
	public void SetMesh(Mesh m)
	{
		GetComponent<MeshFilter>().mesh = m;
	}
	
	public void Activate()
	{
		if(timerToShow>=pauseToShow)
		{
			if(timerToHide<=0)
			{
				_meshRenderer.enabled=true;
			}
			// Two frames of keep-alive, counted down one per frame in Update.
			timerToHide=2;
		}
		else
		{
			timerToShow+=Time.deltaTime;
		}
	}

}
