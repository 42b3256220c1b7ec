/*
 * Level-select screen. Start wires the buttons and marks the book for the last open level.
 * Clicking a book hides the info panel and starts a 0.1 s timer, then ShowBookInfo fills the panel
 * from Profile and Scores data while Update eases the panel's tilt back. Play and Back switch
 * scenes and block every button. The live instance is exposed through the static _this between
 * Awake and OnDestroy.
 */
using UnityEngine;

public class SceneSelectLevel : MonoBehaviour {

	public MGUIButton[] buttons;
	public MGUIButton[] buttonsBooks;
	public Transform trLevelInfo;
	public Transform trLevelMetka;

	public Renderer levelScreen;
	public Texture[] levelTextures;
	public Renderer levelStar;
	public Renderer levelTextExpert;
	public Renderer levelTextEnd;
	public Renderer levelTextNoEnd;
	public Renderer levelTextLocked;
	public Renderer[] levelRenders;
	public TextMesh levelNomber;
	public TextMesh levelScores;
	public TextMesh levelScoresAll;
	public Renderer renderFadeBut;

	/// <summary>
	/// One-based level number of the last book whose info was shown; it is read through
	/// GetSelectBook.
	/// </summary>
	private int selectClickBook;

	/// <summary>
	/// Zero-based index into buttonsBooks, levelTextures and the Profile level arrays; it is -1
	/// until Start picks a book.
	/// </summary>
	private int showBookId = -1;

	private bool showBook = false;
	private bool showingBook;
	private float showBookTimer = 0;

	public BookButton oldBook;

	public static SceneSelectLevel _this;

	void Awake(){
		_this = this;
	}

	void OnDestroy(){
		_this = null;
	}

	void Start () {
	
		buttons[0].eventPushOnButton += ClickPlay;
		buttons[1].eventPushOnButton += ClickBack;

		foreach(MGUIButton b in buttonsBooks){
			b.eventPushOnButton += ClickBook;
		}

		// When the stored flag is set, the history dialog is ended at once and both buttons are
		// unblocked. Otherwise the flag is written, so later visits take the first branch.
		if(Profile.GetBool(Profile.Keys.FirstShowHistorySelectLevel,true)){
			HistoryDialogController._this.End();
			buttons[0].BlockButton = false;
			buttons[1].BlockButton = false;
		}
		else
			Profile.SetBool(Profile.Keys.FirstShowHistorySelectLevel,true,true);

		Show = false;

		bool[] open = Profile.GetLineBool(Profile.Keys.LevelOpen,true);
		// Finds the first closed level and marks the book before it. With open [T,T,F,...], i is 2
		// and showBookId is 1. If every level is open, i is bumped past the last index, so the
		// last book is marked.
		for(int i = 0; i < open.Length; i++){
			if(!open[i] || i == open.Length - 1){

				if(open[i] && i == open.Length - 1){
					i++;
				}

				showBookId = i - 1;
				oldBook = (BookButton)buttonsBooks[showBookId];
				oldBook.ShowMetka = true;

				break;
			}
		}


	}
	

	void Update () {

		// Only button 0's state is checked, but both buttons are unblocked once the history dialog
		// stops playing.
		if(buttons[0].BlockButton && !HistoryDialogController._this.isPlaying){
			buttons[0].BlockButton = false;
			buttons[1].BlockButton = false;
		}

		if(showBook){
			showBookTimer += Time.deltaTime;
			if(showBookTimer >= 0.1f){
				showBook = false;
				// The panel snaps to a 7° tilt, and the Lerp below eases it back toward (0,180,0)
				// each frame while the panel is shown.
				trLevelInfo.localEulerAngles = new Vector3(0,180,7);
				ShowBookInfo(showBookId);
			}



		}

		if(showingBook)
			trLevelInfo.localEulerAngles = Vector3.Lerp(trLevelInfo.localEulerAngles,new Vector3(0,180,0),10 * Time.deltaTime);
	}

	private void ShowBookInfo(int id){

		Show = true;

		levelNomber.text = (id + 1).ToString();
		levelScores.text = Scores.GetScoresOnLevel(id + 1).ToString();
		levelScoresAll.text = Profile.GetInt(Profile.Keys.PlayerScores,true).ToString();

		// For locked levels the texture is replaced by index 40, so levelTextures needs more than
		// 40 entries.
		levelScreen.material.SetTexture("_MainTex",levelTextures[id]);
		// The star and the expert text show only when the level's fast-end flag is set.
		levelStar.enabled = levelTextExpert.enabled = Profile.GetLineBool(Profile.Keys.LevelFastEnd,true)[id];


		bool locked = !Profile.GetLineBool(Profile.Keys.LevelOpen,true)[id];
		bool noEnd = !Profile.GetLineBool(Profile.Keys.LevelEnd,true)[id];

		if(locked)
			levelScreen.material.SetTexture("_MainTex",levelTextures[40]);
	
		// The fade renderer and its collider are on only for locked levels.
		renderFadeBut.enabled = renderFadeBut.collider.enabled = locked;
		levelTextLocked.enabled = levelTextNoEnd.enabled = false;

		if(locked)
			levelTextLocked.enabled = true;
		else if(noEnd)
		 	levelTextNoEnd.enabled = true;

		// Locked or unfinished levels hide renderers 2, 5, 6 and 7 and both score texts. These
		// indices depend on the inspector order of levelRenders.
		if(locked || noEnd){

			levelRenders[2].enabled = false;
			levelRenders[5].enabled = false;
			levelRenders[6].enabled = false;
			levelRenders[7].enabled = false;
			levelScores.text = string.Empty;
			levelScoresAll.text = string.Empty;

		}

		selectClickBook = id + 1;
	}

	private void ClickBook(MGUIButton b){

		// Clicking the book already shown does nothing. Any other book, or any book while the
		// panel is hidden, restarts the show sequence. ButtonID is used as the zero-based level
		// index.
		if(showBookId != b.ButtonID || !showingBook){
			if(oldBook != null)
				oldBook.ShowMetka = false;

			   BookButton bb = (BookButton)b;

				oldBook = bb;
				bb.ShowMetka = true;
				bb.ShowMetka = true;
				// The marker goes to the book's world position, 0.1 further along z, and this
				// value is written as a local position.
				trLevelMetka.localPosition = new Vector3(bb.bookTransform.position.x,bb.bookTransform.position.y,bb.bookTransform.position.z + 0.1f);

				showBook = true;
				showBookTimer = 0;

				Show = false;

				showBookId = b.ButtonID;
			
		}
	
	}

	public int GetSelectBook{
		get{ return selectClickBook;}
	}

	private void ClickPlay(MGUIButton b){

		// In demo mode, levels past DEMO_COUNT_LEVEL do not start; with 10, book index 10 (level
		// 11) returns here.
		if(Scenes.DEMO_MODE && (showBookId + 1) > Scenes.DEMO_COUNT_LEVEL)
		    return;

		ControllerMusic.StopSmooth();
		ScreenFade.SwitchScene("Level" + (showBookId + 1),true);

		BlockButtons();
	}

	private void ClickBack(MGUIButton b){
		ScreenFade.SwitchScene(Scenes.NameMenu,false);

		BlockButtons();
	}

	/// <summary>
	/// Every button is blocked so no further click can start a second scene switch.
	/// </summary>
	private void BlockButtons(){
	
		foreach(MGUIButton bb in buttons){
			bb.BlockButton = true;
		}

		foreach(MGUIButton bb in buttonsBooks){
			bb.BlockButton = true;
		}

	}

	/// <summary>
	/// Write-only. It toggles every info renderer, and false also clears the number and score
	/// texts.
	/// </summary>
	private bool Show{
		set{
			showingBook = value;
			foreach(Renderer r in levelRenders)
				r.enabled = value;


			if(!value){
				levelNomber.text = string.Empty;
				levelScores.text = string.Empty;
				levelScoresAll.text = string.Empty;
			}

		}
	}
}
