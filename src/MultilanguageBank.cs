using UnityEngine;

public class MultilanguageBank : MonoBehaviour
{
	public Material[] materials;
	public Texture[] textures;
	
	/// <summary>
	/// установка
	/// </summary>
	public void Set()
	{
	}
}
