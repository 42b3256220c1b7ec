/*
 * Adds up the seconds played and shrinks the MGUILine from its starting Size toward zero as time
 * nears timeLevel. The static methods read the instance most recently awakened, which stays set
 * until it is destroyed.
 */
using UnityEngine;

public class GUILevelTimer : MonoBehaviour {
	public float timeLevel = 300f;
	public MGUILine line;
	
	private float time;
	private float lineSize;
	private bool stop;
	
	private static GUILevelTimer _this;
	
	void Awake() {
		_this = this;
	}
	
	void OnDestroy() {
		_this = null;
	}
	
	void Start() {
		lineSize = line.Size;
	}
	
	void Update() {
		if(!stop) {
			time += Time.deltaTime;
			// With timeLevel 120 and 30 seconds gone, the fraction is 0.25, so the line is at 0.75
			// of its start size.
			line.Size = lineSize * (1f - GetFullTimeEnd());
		}
	}
	
	/// <summary>
	/// Clamp01 holds the fraction at 1, so the red zone stays on once timeLevel is reached.
	/// </summary>
	public static bool GetRedZone() {
		return GetFullTimeEnd() >= 1f;
	}
	
	public static float GetFullTimeEnd() {
		return Mathf.Clamp01(_this.time / _this.timeLevel);
	}
	
	public static void StopTimer() {
		_this.stop = true;
	}
}
