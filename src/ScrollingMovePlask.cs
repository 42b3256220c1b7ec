/*
 * Moves the object along its own x axis at speed units per second. Once localPosition.x reaches
 * moveToX, it snaps to setPosOnEnd, so the scroll repeats.
 */
using UnityEngine;

public class ScrollingMovePlask : MonoBehaviour
{
	public float speed;
	public float moveToX;
	public Vector3 setPosOnEnd;
	private Transform _transform;
	
	private void Start()
	{
		_transform = transform;
	}
	
	/// <summary>
	/// update
	/// </summary>
	private void Update()
	{
		// Translate moves in the object's own space while the test reads localPosition, so the two
		// agree only when the object is not rotated against its parent.
		transform.Translate(new Vector3(speed*Time.deltaTime,0,0));
		if(_transform.localPosition.x >= moveToX)
		{
			_transform.localPosition = setPosOnEnd;
		}
	}
}
