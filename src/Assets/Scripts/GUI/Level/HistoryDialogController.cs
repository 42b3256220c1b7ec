/*
 * Plays a scripted dialog on GUICharactersGame. The faces, positions, texts and materials arrays
 * give one line per index, and each push on a Next button advances to the next line. After the
 * last line it hides everything and sets isPlaying to false.
 */
using UnityEngine;

public class HistoryDialogController : MonoBehaviour {

	public Faces[] faces;
	public GUICharactersPosition[] positions;
	public Mesh[] texts;
	public Material[] materials;

	public bool isPlaying;

	private int line = -1;

	public static HistoryDialogController _this;

	void Awake(){
		_this = this;
		isPlaying = texts.Length > 0;
	}

	void OnDestroy(){
		_this = null;
	}

	void Start () {

		foreach(Renderer r in GUICharactersGame._this.buttons)
			r.GetComponent<MGUIButton>().eventPushOnButton += ClickNext;

		if(isPlaying)
			Next();
	}

	private void ClickNext(MGUIButton b){
		Next();
	}

	private void Next(){

		GUICharactersGame._this.HideAll();

		// With three texts, the fourth call reaches 3 and ends the dialog instead of reading past
		// the arrays.
		if(++line >= texts.Length){
			End();
			return;
		}

		GUICharactersGame._this.ShowFace(faces[line],positions[line]);
		GUICharactersGame._this.ShowDialog(texts[line],materials[line],positions[line]);
		GUICharactersGame._this.ShowButtonNext(positions[line]);
	}

	public void End(){
		isPlaying = false;
		GUICharactersGame._this.HideAll();
	}
}
