/*
 * Holds a static event that any code can raise through UpdateEvent; with no subscribers, nothing
 * happens.
 */
using UnityEngine;

public class GUIInfo : MonoBehaviour {
	public static event EventHandler eventUpdate;
	
	public static void UpdateEvent() {
		if(eventUpdate != null) eventUpdate();
	}
}
