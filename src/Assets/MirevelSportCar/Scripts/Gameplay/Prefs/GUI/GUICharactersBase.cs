/*
 * Shows character faces and dialog boxes in two slots, left and right. Each public method turns a
 * slot's renderers, meshes and next button on or off. Awake hides everything, and the methods are
 * virtual so a subclass can add state on top.
 */
using UnityEngine;

public class GUICharactersBase : MonoBehaviour {
	/// <summary>
	/// Each per-slot array is indexed by position minus one, so Left and Right must map to 0 and 1.
	/// </summary>
	public Renderer[] face;
	public Renderer[] dialogText;
	public Renderer[] dialogFon;
	
	public MeshFilter[] faceMeshFilter;
	public MeshFilter[] dialogTextMeshFilter;
	
	public Renderer[] buttons;
	
	public Mesh[] meshesFaces;
	
	protected virtual void Awake() {
		HideAll();
	}
	
	protected virtual void Start() {
	}
	
	protected virtual void Update() {	
	}
	
	public virtual void ShowFace(Faces f, GUICharactersPosition pos) {
		int i = (int)pos - 1;
		face[i].enabled = true;
		
		// Face mesh index is the face value minus one.
		faceMeshFilter[i].mesh = meshesFaces[(int)f-1];
	}
	
	public virtual void ShowDialog(Mesh meshText, Material mat, GUICharactersPosition pos) {
		int i = (int)pos - 1;
		dialogText[i].enabled = true;
		dialogFon[i].enabled = true;
		dialogTextMeshFilter[i].mesh = meshText;
		// The material goes on the renderer of the text mesh filter, so each dialog can use its
		// own text material.
		dialogTextMeshFilter[i].renderer.material = mat;
	}
	
	public virtual void HideFace(GUICharactersPosition pos) {
		int i = (int)pos - 1;
		face[i].enabled = false;
	}
	
	/// <summary>
	/// Hiding a dialog also hides its next button and disables that button's collider, so it can no
	/// longer be clicked.
	/// </summary>
	public virtual void HideDialog(GUICharactersPosition pos) {
		int i = (int)pos - 1;
		dialogText[i].enabled = false;
		dialogFon[i].enabled = false;
		buttons[i].enabled = false;
		buttons[i].gameObject.collider.enabled = false;
	}
	
	public virtual void ShowButtonNext(GUICharactersPosition pos) {
		int i = (int)pos - 1;
		buttons[i].enabled = true;
		buttons[i].gameObject.collider.enabled = true;
	}
	
	public virtual  void HideButtonNext(GUICharactersPosition pos) {
		int i = (int)pos - 1;
		buttons[i].enabled = false;
		buttons[i].gameObject.collider.enabled = false;
	}
	
	/// <summary>
	/// These are virtual calls, so a subclass's overrides run here too, including during base
	/// Awake.
	/// </summary>
	public virtual void HideAll() {
		HideFace(GUICharactersPosition.Left);
		HideFace(GUICharactersPosition.Right);
		HideDialog(GUICharactersPosition.Left);
		HideDialog(GUICharactersPosition.Right);
	}
}
