/*
 * Counts timeRent seconds down from Start. When the count runs out, it sends the train off with
 * Train._this.Go() unless FinishedLevel was called. StartTimer rearms the countdown.
 */
using UnityEngine;

public class ControllerRent : MonoBehaviour {
	public float timeRent = 10f;
	
	private float timer;
	private bool timerOn;
	private bool finishedLevel;
	
	public static ControllerRent _this;
	
	void Awake() {
		_this = this;
	}
	
	void OnDestroy() {
		_this = null;
	}
	
	void Start() {
		StartTimer();
	}
	
	void Update() {
		// The timer fires once and then stays off until StartTimer is called again.
		if(timerOn && (timer -= Time.deltaTime) <= 0) {
			timerOn = false;
			if(!finishedLevel) Train._this.Go();
		}
	}
	
	public static ControllerRent Get() {
		return _this;
	}
	
	public void StartTimer() {
		timer = timeRent;
		timerOn = true;
	}
	
	public void FinishedLevel() {
		finishedLevel = true;
	}
	
	public bool IsFinishedLevel() {
		return finishedLevel;
	}
}
