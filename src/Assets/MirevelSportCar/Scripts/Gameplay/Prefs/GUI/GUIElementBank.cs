/*
 * Drives one bank counter in the HUD. PlayFX enlarges the object by 1.2 for 0.3 seconds and
 * PlayRedFX turns its number red for 1 second; Update restores each one when its timer crosses
 * zero.
 */
using UnityEngine;

public class GUIElementBank : MonoBehaviour {
	private const float TIMER_FX = 0.3f;
	private const float TIMER_RED_FX = 1f;
	
	public MGUINumberCollectionLine number;
	
	private Transform _transform;
	private Vector3 startSize;
	private float timerFX;
	private float timerRedFX;
	
	void Awake() {
		_transform = transform;
		startSize = _transform.localScale;
	}
	
	void Update() {
		if(timerFX > 0 && (timerFX -= Time.deltaTime) <= 0) {
			_transform.localScale = startSize;
		}
		
		if(timerRedFX > 0 && (timerRedFX -= Time.deltaTime) <= 0) {
			number.SetColor(number.numColor);
		}
	}
	
	public void SetNumber(int num) {
		number.SetNumber(num);
	}
	
	public void PlayFX() {
		timerFX = TIMER_FX;
		// Scaling from startSize rather than the current scale means a repeated PlayFX restarts
		// the 0.3 seconds without growing the object further.
		_transform.localScale = startSize * 1.2f;
	}
	
	public void PlayRedFX() {
		timerRedFX = TIMER_RED_FX;
		number.SetColor(MGUINumberColor.Red);
	}
}
