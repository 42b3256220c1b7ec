/*
 * Pulses a transform's scale while play is true. Each frame the scale eases toward sizeTo by a
 * factor of speed*deltaTime, and every timeToReset seconds it snaps back to sizeFrom. For example,
 * with speed 4 at 60 fps each frame closes about 6.7% of the remaining gap.
 */
using UnityEngine;

public class IcoScalePingPong : MonoBehaviour
{
	public Transform _trIco;
	public float sizeFrom 			= 0.3f;
	public float sizeTo 			= 0.5f;
	public bool play 				= false;
	public float timeToReset 		= 2f;
	public float speed 				= 4f;
	private float timer				= 0f;
	
	/// <summary>
	/// обновление
	/// </summary>
	private void Update()
	{
		if(play)
		{
			if((timer += Time.deltaTime) > timeToReset)
			{
				timer = 0f;
				_trIco.localScale = new Vector3(sizeFrom,sizeFrom,sizeFrom);
			}
			_trIco.localScale = Vector3.Lerp(_trIco.localScale,new Vector3(sizeTo,sizeTo,sizeTo),speed*Time.deltaTime);
		}
	}
}
