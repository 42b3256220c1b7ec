/*
 * Holds text strings set in the inspector and publishes the live instance in the static _this,
 * which is null whenever no instance is alive.
 */
using UnityEngine;

public class Localization : MonoBehaviour
{
	public string _welcome;
	public string _welcomeEnd;
	public string _playerName;
	public string[] _recordsNames;
	public static Localization _this;
	
	/// <summary>
	/// Awake
	/// </summary>
	private void Awake()
	{
		_this = this;
	}
	
	/// <summary>
	/// OnDestroy
	/// </summary>
	private void OnDestroy()
	{
		_this = null;
	}
}
