/*
 * On Awake, stores the instance, marks the system active and applies the bank for the system
 * language. Set finds the first entry in languages that matches and calls the bank at the same
 * index, so the two arrays are parallel. If nothing matches, it retries once with the default
 * language, and if that also has no entry, nothing changes. Activate stays true after the first
 * Awake.
 */
using UnityEngine;

public class Multilanguage : MonoBehaviour
{
	private static bool activate = false;
	private static Multilanguage _this;
	public SystemLanguage deffault;
	public SystemLanguage[] languages;
	public MultilanguageBank[] banks;

	private void Awake()
	{
		_this = this;
		activate = true;
		Set(Application.systemLanguage);
	}
	
	/// <summary>
	/// активный ли
	/// </summary>
	/// <value><c>true</c> if activate; otherwise, <c>false</c>.</value>
	public static bool Activate
	{
		get{return activate;}
	}
	
	/// <summary>
	/// установка
	/// </summary>
	public static void Set(SystemLanguage l)
	{
		if(_this != null)
		{
			int lb = -1;
			for(int i = 0; i < _this.languages.Length;i++)
			{
				if(_this.languages[i] == l)
				{
					lb = i;
					break;
				}
			}
			if(lb >= 0)
			{
				_this.banks[lb].Set();
			}
			else if(l != _this.deffault)
			{
				Set(_this.deffault);
			}
		}
	}
}
