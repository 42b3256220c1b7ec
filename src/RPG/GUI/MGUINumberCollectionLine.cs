/*
 * Shows a non-negative integer as a row of digit meshes on clones of a template object. Activate
 * creates length clones once and destroys the template. Set picks each digit's mesh from
 * meshNumbers, which holds 10 meshes per colour set chosen by numColor.
 */
using UnityEngine;

public class MGUINumberCollectionLine : MonoBehaviour
{
	public GameObject number;
	public bool toLeft;
	public bool textCenter;
	public Mesh[] meshNumbers;
	public int numOnStart;
	public bool startClear;
	public MGUINumberColor numColor;
	public bool inScenePosition;
	
	public int length=10;
	public float space=0.35f;

	private MeshFilter[] collectNumbers;
	private Transform[] listNumbersTransform;
	private bool activate;
	private string num;
	private Vector3 startPositon;
	private int setMeshNumbersFrame;

	private void Awake()
	{
		useGUILayout=false;

		setMeshNumbersFrame=(int)numColor;
		
		SetNumber(numOnStart);
		if(startClear)
		{
			Clear();
		}
	}

	public void SetNumber(int num)
	{
		// Negative numbers are shown as 0.
		string s=(num<0?0:num).ToString();
		Set(s);
	}
	
	private void Set(string s)
	{
		Clear();
		num=s;
		int i=s.Length;
		// A number too long for the row shows all nines, for example length 3 with 12345 gives
		// "999". num keeps the unclipped text.
		if(i>length)
		{
			i=length;
			s=string.Empty;
			for(int j=0;j<length;j++)
			{
				s+="9";
			}
		}
		
		if(textCenter)
		{
			// Centres the digits. With space 0.35 and 3 digits, ff is 0.35 and the slots sit at
			// -0.35, 0 and 0.35. Every slot is repositioned, replacing the offsets set in
			// Activate.
			float ff=space*i/2f - space/2f;
			for(int j=0;j<listNumbersTransform.Length;j++)
			{
				listNumbersTransform[j].localPosition=startPositon + new Vector3(startPositon.x-ff+space*j,0,0);
			}
		}
		
		for(int j=0;j<i;j++)
		{
			if(j<length)
			{
				// Subtracting 48, the code of '0', turns a digit character into 0-9.
				int f=s[j] - 48;
				int n=j;
				
				if(toLeft)
				{
					// toLeft fills the slots in reverse, so the last digit lands in slot 0.
					n=i-1-j;
				}
				
				collectNumbers[n].renderer.enabled=true;
				// The colour set selects a block of ten, for example colour 2 and digit 7 use mesh
				// 27.
				collectNumbers[n].mesh=meshNumbers[10*setMeshNumbersFrame+f];
			}
			else
			{
				return;
			}
		}
	}
	
	public void SetNumber(int num,MGUINumberColor col)
	{
		setMeshNumbersFrame=(int)col;
		SetNumber(num);
	}
	
	public void SetColor(MGUINumberColor col)
	{
		setMeshNumbersFrame=(int)col;
		Set(num);
	}

	public void Clear()
	{
		// Activate runs first so the slots exist before they are hidden.
		Activate();
		for(int i=0;i<length;i++)
		{
			collectNumbers[i].renderer.enabled=false;
		}
	}
	
	private void Activate()
	{
		if(!activate)
		{
			collectNumbers=new MeshFilter[length];
			
			Transform n;
			Transform fromT=number.transform;
			float space2=space;
			if(toLeft)
			{
				space2*=-1;
			}
			
			startPositon=Vector3.zero;
			listNumbersTransform=new Transform[length];
			for(int i=0;i<length;i++)
			{
				n=((GameObject)Instantiate(number)).transform;
				n.parent=transform;
				listNumbersTransform[i]=n;
				
				if(inScenePosition)
				{
					// inScenePosition also moves each clone back in z by the same amount as its x
					// offset.
					n.localPosition=new Vector3(space2*i,0,-(space2*i));
				}
				else
				{
					n.localPosition=new Vector3(space2*i,0,0);
				}
				
				n.localScale=fromT.localScale;
				n.localRotation=fromT.localRotation;
				
				collectNumbers[i]=n.GetComponent<MeshFilter>();
			}
			// The template is destroyed after cloning, and the activate flag stops any second
			// cloning.
			Destroy(number);
			
			activate=true;
		}
	}
}
