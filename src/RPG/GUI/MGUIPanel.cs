/*
 * Base for GUI panels with button and element lists. MGUIPanelLoader sets openOldPanel and param
 * on it. CloseDefault reopens the previous panel when openOldPanel is set, then destroys this
 * panel.
 */
using UnityEngine;

public class MGUIPanel : MonoBehaviour
{
	public MGUIButton[] buttons;
	public MGUIElement[] elements;
	public bool openOldPanel;
	public int param;

	protected virtual void Awake()
	{
		useGUILayout=false;
	}
	
	protected virtual void Start()
	{

	}
	
	protected virtual void Update()
	{
	}
	
	protected virtual void CloseDefault(MGUIButton button)
	{
		if(openOldPanel)
		{
			MGUIPanelLoader.OpenOldPanel();
		}
		
		Destroy (gameObject);
	}

	protected void HidePanel()
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer render in renderers)
		{
			// Renderers on objects named "ScreenFade" stay visible.
			if(render.name != "ScreenFade")
			{
				render.enabled=false;
			}
		}
	}
}
