/*
 * A book button that keeps its own transform, with ShowMetka writing straight through to the
 * inherited ChickPoint.
 */
using UnityEngine;

public class BookButton : MGUIButton {

	public Transform bookTransform;

	public bool ShowMetka{
		set{ ChickPoint = value;}
	}
}
