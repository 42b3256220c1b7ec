/*
 * Runs the end-of-level panel. Activate loads it and starts a 2 second delay. When the delay ends,
 * Show turns it on: it reads six scores and counts them up, and it shows a win text, or a star,
 * fireworks and a shock pulse when the timer is out of its red zone. It also marks a new record
 * and spawns confetti. Clicking the button hides the panel and loads the next level.
 */
using UnityEngine;

public class GUICongratulations : MonoBehaviour {

	private const float TIMER_TO_SHOW = 2f;
	
	public MGUIButton button;
	public MGUINumberCollectionLine[] numbers;
	public Renderer[] text;
	public Renderer[] rendersHideOnEasy;
	public Renderer[] renders;
	public Renderer renderIsRecord;
	public AudioClip clipShock;
	public GameObject fxConfit;
	
	/// <summary>
	/// Set by Activate; Update counts pauzeShowingTimer down and then shows the panel.
	/// </summary>
	public bool pauseShowing; 
	public float pauzeShowingTimer; 
	
	public Transform starTransform;
	public Renderer starRender;
	public GameObject prefFxFireworksOnScreen;
	
	private Vector3 starStartSizePan;
	private bool starShow;
	
	private bool shock;
	private bool easyMode = false;
	private bool activate;
	/// <summary>
	/// Six slots: level, free goods, fast game, free time, level total, global.
	/// </summary>
	private float[] numberTo;
	private float[] numberTic;
	
	private GameObject confit;
	private int oldScore;
	
	private Transform _transform;
	
	/// <summary>
	/// Hides the panel at once and records the stored level score, before SaveDataLevel is called,
	/// for the later record check in Show.
	/// </summary>
	void Start() {
		ControllerRent._this.FinishedLevel();
		_transform = transform;
		_transform.localPosition = new Vector3(0, transform.position.y, transform.position.z);
		
		numberTo = new float[6];
		numberTic = new float[6];
		
		button.eventPushOnButton += Click;
		Show = false;
		
		// Holds the panel's scale, not the star's; Shock and the shake use it.
		starStartSizePan = _transform.localScale;
		
		// The star starts at twice its size and shrinks in Update until it hits the panel.
		starTransform.localScale = starTransform.localScale * 2f;
		starRender.enabled = false;
		
		oldScore = Scores.GetScoresOnLevel( Scenes.GetNomberLevel() );
		Scenes.SaveDataLevel();
	}
	
	private void Click(MGUIButton b) {
		Show = false;
		Scenes.NextLevelScene();
	}
	
	void Update() {
		if(pauseShowing) {
			pauzeShowingTimer -= Time.deltaTime;
			if(pauzeShowingTimer <= 0) {
				Show = true;
				pauseShowing = false;
			}
		}
		
		if(activate) {
			for(int i = 0; i < numberTo.Length; i++) {
				// In easy mode the fast-game and free-time slots stay blank.
				if(easyMode && i >= 2 && i <= 3) continue;
				
				if(numberTic[i] < numberTo[i]) {
					
					// Eases toward the target and rounds for display. Example: 0 toward 100 with
					// deltaTime 0.02 moves 6 in that frame.
					numberTic[i] = Mathf.Lerp(numberTic[i], numberTo[i], 3 * Time.deltaTime);
					numbers[i].SetNumber( Mathf.RoundToInt( numberTic[i] ) ); 
				}
			}
			
			if(starShow) {
				Vector3 v = starTransform.localScale;
				// Shrinks 15 units per second; once x is 4 or less this block stops, so Shock runs
				// once.
				if(v.x > 4f) {
					float d = 15 * Time.deltaTime;
					starTransform.localScale -= new Vector3(d, d, d);
					
					if(starTransform.localScale.x <= 4f) {
						Shock();
					}
				}
				
				if(shock) {
					_transform.localScale = Vector3.Lerp(_transform.localScale, starStartSizePan, 2f * Time.deltaTime);
				}
			}
		}
	}
	
	/// <summary>
	/// Shrinks the panel 0.1 on each axis, and Update eases it back to full size.
	/// </summary>
	private void Shock() {
		Sound.Play(clipShock);
		shock = true;
		_transform.localScale = starStartSizePan - new Vector3(0.1f, 0.1f, 0.1f);
	}
	
	/// <summary>
	/// Turning on reads the scores, enables the renderers, sets every number to 1 and picks the
	/// text. Turning off zeroes the counters, clears the numbers and removes the confetti.
	/// </summary>
	private bool Show {
		set {
			activate = value;
			
			if(value) ScanScores(); else CleraScores();
			
			button.BlockButton = !value;
			
			foreach(Renderer r in renders) {
				r.enabled = value;
			}
			
			if(!value) {
				foreach(MGUINumberCollectionLine r in numbers) {
					r.Clear();
				}
			}
			else {
				foreach(MGUINumberCollectionLine r in numbers) {
					r.SetNumber(1);
				}
			}
			
			// Both texts are hidden first so only the one chosen below shows.
			text[0].enabled = text[1].enabled = false;
			
			if(value && easyMode) {
				EasyMode();
				text[0].enabled = value;
			}
			
			if(value && !easyMode) {
				// text[0] when the timer is in its red zone, otherwise text[1] with the star and
				// fireworks.
				text[GUILevelTimer.GetRedZone() ? 0 : 1].enabled = value;
				if(!GUILevelTimer.GetRedZone()) {
					starRender.enabled = true;
					starShow = true;
					Instantiate(prefFxFireworksOnScreen);
				}
				else {
					starRender.enabled = false;
				}
			}
			
			renderIsRecord.enabled = false;
			if(value && Scores.IsLevelRecord(oldScore)) {
				renderIsRecord.enabled = true;
			}
			
			if(value) { 
				confit = (GameObject)Instantiate(fxConfit);
			}
			else if(confit != null) {
				Destroy(confit);
			}
			
			// Collider follows visibility, so the hidden panel takes no clicks.
			collider.enabled = value;
		}
	}
	
	private void CleraScores() {
		for(int i = 0; i < numberTo.Length; i++) {
			numberTo[i] = 0;
			numberTic[i] = 0;
		}
	}
	
	/// <summary>
	/// Slot 4 uses the total without time scores in easy mode.
	/// </summary>
	private void ScanScores() {		
		numberTo[0] = Scores.GetScores(ScoresType.Level);
		numberTo[1] = Scores.GetScores(ScoresType.FreeGoods);
		numberTo[2] = Scores.GetScores(ScoresType.FastGame);
		numberTo[3] = Scores.GetScores(ScoresType.FreeTime);
		if(!easyMode) numberTo[4] = Scores.GetScores(ScoresType.NewCalcLevel);
		else numberTo[4] = Scores.GetScores(ScoresType.NewCalcLevelNoTime);
		numberTo[5] = Scores.GetScores(ScoresType.Global);
		
		for(int i = 0; i < numberTo.Length; i++) {
			numbers[i].SetNumber( Mathf.RoundToInt( numberTic[i] ) ); 
		}
	}
	
	private void EasyMode() {
		foreach(Renderer r in rendersHideOnEasy) {
			r.enabled = false;
		}
		
		numbers[2].Clear();
		numbers[3].Clear();
	}
	
	//--------------------- STATIC
	
	public static void Activate() {
		// Easy mode defaults to true when the profile key is missing.
		GameObject gPanLev = MGUIPanelLoader.LoadPanel(MGUIPanels.Congratulations);
		GUICongratulations c = gPanLev.GetComponent<GUICongratulations>();
		c.easyMode = Profile.GetBool(Profile.Keys.GameModeNoTime, true);
		c.pauseShowing = true;
		c.pauzeShowingTimer = TIMER_TO_SHOW;
		
		ControllerMusic.Win();
	}
}
