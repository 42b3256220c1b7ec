/*
 * Marks a zone that Train checks each frame. It holds the radius, the target speed and easing
 * rate, an active flag, a sound flag and a semaphore flag that ends the scan. Train updates the
 * contact and first-contact flags, and GetList collects every stopper by tag.
 */
using UnityEngine;

public class TrainStopper : MonoBehaviour {

	public float radios = 1;
	public float speedTrain = 0;
	public float speedStoping = 1;
	public bool activate;
	private Transform _transform;
	public bool playSound;
	public bool simaphore;

	private bool isTrain;
	private bool firstContact;

	// Use this for initialization
	void Awake () {
		_transform = transform;
	}

	public Vector3 GetPosition{
		get{ return _transform.position;}
	}

	/// <summary>
	/// An entry is null if a tagged object has no TrainStopper component.
	/// </summary>
	public static TrainStopper[] GetList(){

		GameObject[] gos = GameObject.FindGameObjectsWithTag("TrainStopper");

		TrainStopper[] trainStopper = new TrainStopper[gos.Length];

		for(int i = 0; i < gos.Length; i++){
		
			trainStopper[i] = gos[i].GetComponent<TrainStopper>();

		}

		return trainStopper;
	}

	public void TraunContactOn(){
		isTrain = true;
	}

	public void TraunContactOff(){
		isTrain = false;
	}

	public bool IsTrain{get{return isTrain;}}

	/// <summary>
	/// Train sets firstContact while an active stopper is in range and clears it when the run ends.
	/// Reading and writing use separate properties.
	/// </summary>
	public bool GetFirstContact{
		get{ return firstContact;}
	}

	public bool SetFirstContact{
		set{ firstContact = value;}
	}
}
