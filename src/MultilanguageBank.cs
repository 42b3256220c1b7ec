/*
 * Sets textures[i] as mainTexture of materials[i] for each index, so the arrays are parallel.
 * Every renderer that uses one of these materials shows the new texture.
 */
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
		for(int i = 0; i < materials.Length; i++)
		{
			materials[i].mainTexture = textures[i];
		}
	}
}
