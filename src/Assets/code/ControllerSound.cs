/*
 * Publishes the scene's effect clip table through a static reference that Sound indexes.
 */
using UnityEngine;

public class ControllerSound : MonoBehaviour
{
	public AudioClip[] soundBase;
	public static ControllerSound _this;

	private void Awake()
	{
		ControllerSound._this = this;
	}

	private void OnDestroy()
	{
		ControllerSound._this = null;
	}
}
