/*
 * Makes an icon blink by toggling its renderer every 0.8 seconds while playing. A full on/off
 * cycle takes 1.6 s. Start sends the inspector value through the Play setter.
 */
using UnityEngine;

public class IcoPingPong : MonoBehaviour
{
	public Renderer ico;
	public bool play 			= false;
	private float timerIco 		= 0f;
	
	/// <summary>
	/// старт
	/// </summary>
	private void Start()
	{
		Play = play;
	}
	
	private void Update()
	{
		if(play)
		{
			if((timerIco += Time.deltaTime) >= 0.8f)
			{
				timerIco = 0;
				ico.enabled = !ico.enabled;
			}
		}
	}
	
	/// <summary>
	/// проигрывание
	/// </summary>
	/// <value>The play.</value>
	public bool Play
	{
		get{ return play; }
		set
		{
			// Stopping always hides the icon, whatever state the blink was in.
			if(!value)
			{
				ico.enabled = false;
			}
			timerIco = 0f;
			play = value;
		}
	}
}
