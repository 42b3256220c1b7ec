/*
 * Animates the alpha of a black full-screen overlay through its material's "_TintColor". Fade =
 * true ramps from 0 to 1 (to black); false ramps from 1 to 0 and then hides the renderer. When
 * black is reached, a pending scene switch or quit is carried out. It uses TimePause.deltaTime so
 * fades run while paused. switchingScene lets only the first SwitchScene or QuitGame request on an
 * instance take effect. The static members require a live instance.
 */
using UnityEngine;

public class ScreenFade : MonoBehaviour
{
	private const string NAME_COLOR = "_TintColor";
	/// <summary>
	/// Alpha units per second: a full fade takes about 0.67 s.
	/// </summary>
	private const float ALPHA_SPEED = 1.5f;
	private static ScreenFade _this;
	private bool playAlpha 			= false;
	private bool fade 				= false;
	private float alpha				= 0f;
	private bool switchScene 		= false;
	private bool quitGame 			= false;
	private string switchSceneName 	= "";
	private bool switchSceneInLoading = false;
	private Renderer _renderer;
	private Material _renMat;
	public bool startFade 			= false;
	public bool startOnlyBlack		= false;
	private float speed				= 0f;
	private bool switchingScene 	= false;
	
	/// <summary>
	/// awake
	/// </summary>
	private void Awake()
	{
		_this = this;
		useGUILayout = false;
	}
	
	/// <summary>
	/// на уничтожение
	/// </summary>
	private void OnDestroy()
	{
		_this = null;
	}
	
	/// <summary>
	/// старт
	/// </summary>
	private void Start()
	{
		speed = ALPHA_SPEED;
		_renderer = renderer;
		_renMat = _renderer.material;
		playAlpha = false;
		if(startFade)
		{
			// Sets alpha to 1 and starts fading in from black, so the color set on the next line
			// is fully black.
			Fade = false;
			_renderer.enabled = true;
			_renMat.SetColor(NAME_COLOR,new Color(0,0,0,alpha));
		}
		if(startOnlyBlack)
		{
			_renderer.enabled = true;
			_renMat.SetColor(NAME_COLOR,new Color(0,0,0,1));
		}
	}
	
	/// <summary>
	/// обновление
	/// </summary>
	private void Update()
	{
		if(playAlpha)
		{
			_renderer.enabled = true;
			if(fade)
			{
				alpha += speed*TimePause.deltaTime;
			}
			else
			{
				alpha -= speed*TimePause.deltaTime;
			}
			// Ends a fade-out at 0 with the overlay hidden; a fade-in ends at 1 and stays visible.
			if(!fade && alpha <= 0f)
			{
				_renderer.enabled = false;
				alpha = 0f;
				playAlpha = false;
			}
			if(fade && alpha >= 1f)
			{
				alpha = 1f;
				playAlpha = false;
				if(switchScene)
				{
					// Unpauses before loading so time runs in the new scene.
					TimePause.Pause = false;
					if(!switchSceneInLoading)
						Application.LoadLevel(switchSceneName);
					else
						Loading.Level = switchSceneName;
				}
				if(quitGame)
				{
					Application.Quit();
				}
			}
			_renMat.SetColor(NAME_COLOR,new Color(0,0,0,alpha));
		}
	}
	
	/// <summary>
	/// проигрывается ли
	/// </summary>
	/// <value><c>true</c> if playing; otherwise, <c>false</c>.</value>
	public static bool Playing
	{
		get{ return _this.playAlpha;}
	}
	
	public static bool Fade
	{
		set
		{
			_this.speed = ALPHA_SPEED;
			_this.fade = value;
			_this.playAlpha = true;
			// Resets speed, so SwitchScene sets its own speed only after calling Fade.
			if(value)
				_this.alpha = 0;
			else
				_this.alpha = 1f;
		}
	}
	
	/// <summary>
	/// переключиться на сцену
	/// </summary>
	public static void SwitchScene(string scene,bool loading)
	{
		SwitchScene(scene,loading,ALPHA_SPEED);
	}
	
	/// <summary>
	/// переключиться на сцену
	/// </summary>
	public static void SwitchScene(string scene,bool loading,float alphaSpeed)
	{
		if(!_this.switchingScene)
		{
			Fade = true;
			_this.switchingScene 	= true;
			_this.speed 			= alphaSpeed;
			_this.switchScene 		= true;
			_this.switchSceneName 	= scene;
			_this.switchSceneInLoading	= loading;
		}
	}
	
	/// <summary>
	/// конец игры
	/// </summary>
	public static void QuitGame()
	{
		if(!_this.switchingScene)
		{
			ControllerMusic.ExitGame();
			Fade = true;
			_this.switchingScene = true;
			// The quit fade runs at 1 alpha per second, taking 1 second.
			_this.speed = 1;
			_this.quitGame = true;
		}
	}
}
