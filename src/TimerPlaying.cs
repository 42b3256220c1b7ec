/*
 * Shows the time since the level loaded as m:ss in an on-screen label at the top left, and logs it
 * when the application quits.
 */
using UnityEngine;

public class TimerPlaying : MonoBehaviour
{
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		
	}
	
	private void OnGUI()
	{
		GUI.Label(new Rect(10,10,70,20),GetTime());
	}
	
	private void OnApplicationQuit()
    {
		Debug.Log("Timer: "+GetTime());
	}
	
	private string GetTime()
	{
		float time = Time.timeSinceLevelLoad;
		int min = (int)(time / 60);
		// Example: 125.7 s gives min 2 and sec 5, which the next branch pads to "2:05".
		int sec = (int)time - 60*min;
		if(sec < 10)
		{
			return string.Empty+min+":0"+sec;
		}
		else
		{
			return string.Empty+min+":"+sec;
		}
	}
}
