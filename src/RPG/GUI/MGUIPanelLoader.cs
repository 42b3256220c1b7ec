/*
 * Creates GUI panels from prefabs through static methods backed by the one instance stored in
 * Awake. Panels are indexed by MGUIPanels into prefPanels, parented to the GUI camera, and the
 * current and previous panel types are remembered. LoadPanel needs Awake to have run.
 */
using UnityEngine;

public class MGUIPanelLoader : MonoBehaviour
{
	public MGUIPanels[] panelsForPref;
	public GameObject[] prefPanels;
	
	private static MGUIPanelLoader _this;

	private MGUIPanels oldPanel;
	private MGUIPanels ticPanel;
	
	private Transform guiCamera;

	private void Awake()
	{
		useGUILayout=false;

		guiCamera = GameObject.FindGameObjectWithTag("CameraGUI").transform;
		_this=this;
	}
	
	private void OnDestroy()
	{
		_this=null;
	}
	
	public static GameObject LoadPanel(MGUIPanels panel)
	{
		return LoadPanel(panel,false,0);
	}
	
	public static GameObject LoadPanel(MGUIPanels panel,bool openOldPanel)
	{
		return LoadPanel(panel,openOldPanel,0);
	}
	
	public static GameObject LoadPanel(MGUIPanels panel,bool openOldPanel,int param)
	{
		// The current panel becomes the old one. Through OpenOldPanel the two swap: after A then
		// B, OpenOldPanel loads A and records B as old.
		_this.oldPanel=_this.ticPanel;
		GameObject newPref=_this.prefPanels[(int)panel];
		GameObject newPanel=(GameObject)Instantiate(newPref);
		MGUIPanel panelSkript=newPanel.GetComponent<MGUIPanel>();
		if(panelSkript!=null)
		{
			panelSkript.openOldPanel=openOldPanel;
			panelSkript.param=param;
		}

		// The prefab's local transform is reapplied after parenting, so the panel sits relative to
		// the camera as authored.
		newPanel.transform.parent = _this.guiCamera;
		newPanel.transform.localPosition=newPref.transform.localPosition;
		newPanel.transform.localScale = newPref.transform.localScale;
		newPanel.transform.localEulerAngles = newPref.transform.localEulerAngles;
		
		_this.ticPanel=panel;
		return newPanel;
	}
	
	public static void OpenOldPanel()
	{
		LoadPanel(_this.oldPanel);
	}
}
