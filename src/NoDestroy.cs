using UnityEngine;

/// <summary>
/// no destroy
/// </summary>
public class NoDestroy : MonoBehaviour
{
	private void Start()
	{
		// Kept across scene loads. Loading its scene again adds another copy.
		DontDestroyOnLoad(gameObject);
	}
}
