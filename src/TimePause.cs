using UnityEngine;

/// <summary>
/// пауза
/// </summary>
public class TimePause : MonoBehaviour
{
	/// <summary>
	/// паузы
	/// </summary>
	private static bool pause;
	
	/// <summary>
	/// время кадра
	/// </summary>
	private float ltime;
	
	private float dtime;
	
	/// <summary>
	/// дельта таймера
	/// </summary>
	private static float _deltaTime;
	
	/// <summary>
	/// инициализация
	/// </summary>
	private void Awake()
	{
		TimePause._deltaTime 	= 0;
		// Awake unpauses, so loading a scene with this component sets timeScale back to 1.
		TimePause.Pause 		= false;
		base.useGUILayout 		= false;
	}
		
	private void Update()
	{
		this.dtime = Time.realtimeSinceStartup - this.ltime;
		this.ltime = Time.realtimeSinceStartup;
		TimePause._deltaTime = this.dtime;
	}
		
	/// <summary>
	/// отдает дельту при паузе
	/// </summary>
	public static float deltaTime
	{
		get
		{
			// When paused, Time.deltaTime is 0, so real frame time is returned instead. Without an
			// instance in the scene, that value stays at its last setting.
			if (!pause)
			{
				return Time.deltaTime;
			}
			return TimePause._deltaTime;
		}
	}
		
	/// <summary>
	/// установка и опрос паузы
	/// </summary>
	public static bool Pause
	{
		get
		{
			return pause;
		}
		set
		{
			if (value)
			{
				Time.timeScale = 0f;
			}
			else
			{
				Time.timeScale = 1f;
			}
			pause = value;
		}
	}
}
