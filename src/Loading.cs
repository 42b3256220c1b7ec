/*
 * Setting Level stores a scene name, unpauses and loads the "Loading" scene. In that scene this
 * component waits timerToLoading seconds, 3 on the first load of the process and 2 after that,
 * starts one async load of the stored level, and animates dots every 0.2 s.
 */
using UnityEngine;

public class Loading : UnityEngine.MonoBehaviour
{
	public Renderer[] dots;
	public Renderer[] fones;
	public TextMesh ver;
	private float timer 		= 0f;
	private int countDot 		= 0;
	private bool load 			= false;
	private static string levelName = "";
	private static bool firstLoading = true;
	private float timerToLoading = 2f;
	
	/// <summary>
	/// старт
	/// </summary>
	private void Start()
	{
		// fones must hold at least four renderers. The first load shows 0 and 1 and keeps the
		// version text; later loads blank it and show 2 and 3.
		for(int i = 0; i < 4; i++)
		{
			fones[i].enabled = false;
		}
		if(firstLoading)
		{
			for(int i = 0; i < 2; i++)
			{
				fones[i].enabled = true;
			}
			timerToLoading = 3f;
			firstLoading = false;
		}
		else
		{
			ver.text = "";
			// 2, 3
			for(int i = 2; i < 4; i++)
			{
				fones[i].enabled = true;
			}
		}
	}
	
	/// <summary>
	/// обновление
	/// </summary>
	private void Update()
	{
		if(!load)
		{
			// TimePause.deltaTime keeps counting even when the game is paused.
			if((timerToLoading -= TimePause.deltaTime) <= 0f)
			{
				if(Level != "")
					Application.LoadLevelAsync(Level);
				// Set even if nothing was loaded, so at most one load is attempted per scene.
				load = true;
			}
		}
		if((timer += TimePause.deltaTime) >= 0.2f)
		{
			timer = 0f;
			countDot ++;
			// countDot cycles 0 to 3 and shows the dots whose index is below it, so 0, 1, 2, 3
			// dots appear over 0.8 s.
			if(countDot > 3)
			{
				countDot = 0;
			}
			for(int i = 0; i < dots.Length; i++)
			{
				dots[i].enabled = i >= countDot ? false : true;
			}
		}
	}
	
	/// <summary>
	/// уровень, что загружается
	/// </summary>
	/// <value>The level.</value>
	public static string Level
	{
		get
		{
			// With no name stored, the getter returns "Menu".
			if(levelName == "")
				levelName = "Menu";
			return levelName;
		}
		set
		{
			TimePause.Pause = false;
			levelName = value;
			// A synchronous load, so setting Level leaves the current scene at once.
			Application.LoadLevel("Loading");
		}
	}
}
