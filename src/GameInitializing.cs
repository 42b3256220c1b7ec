/*
 * Runs the display setup once per process: it checks the stored resolution, falls back to 800x600
 * if Display rejects it, and applies it with the stored fullscreen flag. Each Awake and each
 * Update then pass control to Display's replace-resolution routines.
 */
using UnityEngine;

public class GameInitializing : UnityEngine.MonoBehaviour
{
	static bool isOneLoad = false;
	public static bool firstQuit = false;
	
	private void Awake()
	{
		// isOneLoad is static, so scenes loaded later skip this block.
		if(!isOneLoad)
		{
			isOneLoad = true;
			if(!Display.ResolutionIs(Profile.GetInt(
				Profile.Keys.ResolutionWidth, false),Profile.GetInt(Profile.Keys.ResolutionHeight, false)))
			{
				Profile.SetInt(Profile.Keys.ResolutionWidth,  800, false);
				Profile.SetInt(Profile.Keys.ResolutionHeight, 600, false);
			}
			// отображаем экран игрока
			Display.SetResolution(Profile.GetInt(Profile.Keys.ResolutionWidth, false),
			                      Profile.GetInt(Profile.Keys.ResolutionHeight, false), Profile.GetBool(Profile.Keys.FullScreen, false));
		}
		Display.DoReplaceResalution();
	}
	
	// update
	private void Update()
	{
		Display.UpdateReplaceResolution();
	}
	/// <summary>
	/// quit
	/// </summary>
	private void OnApplicationQuit()
	{
		// firstQuit is public and static and is set only once, on the first quit callback.
		if(!firstQuit)
		{
			firstQuit = true;
			if(Scenes.DEMO_MODE)
			{
			}
		}
	}
}
