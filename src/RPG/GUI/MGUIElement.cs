/*
 * Switches the visibility of an element's own renderer (Show) or of every renderer on it and its
 * active children (ShowChildrens). It starts with the children hidden when startShow is false.
 */
using UnityEngine;

public class MGUIElement : MonoBehaviour
{
	public bool startShow=true;
	
    private Transform _transform;

	private bool showChildren=true;
	private bool show=true;

	private void Awake()
	{
		useGUILayout=false;
		_transform=transform;

		if(!startShow)
		{
			ShowChildrens=startShow;
		}
	}
	
	public bool ShowChildrens
	{
		get
		{
			return showChildren;
		}
		set
		{
			// Acts only on a change. The two flags are tracked separately, so ShowChildrens also
			// switches this object's renderer without updating show.
			if(showChildren!=value)
			{
				showChildren=value;
				Transform[] childrens=GetComponentsInChildren<Transform>();
				foreach(Transform c in childrens)
				{
					if(c.renderer!=null)
					{
						c.renderer.enabled=value;
					}
				}
			}
		}
	}
		
	public bool Show
	{
		get
		{
			return show;
		}
		set
		{
			if(show!=value)
			{
				show=value;
				
				if(_transform.renderer!=null)
				{
					_transform.renderer.enabled=value;
				}
			}
		}
	}
}
