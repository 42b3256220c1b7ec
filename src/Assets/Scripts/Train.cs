/*
 * Runs the train along a path animation. Go picks random tail wagons and starts the path clip on
 * the head, while the wagons' path clips play at speed 0. Each frame, Moving copies the head path
 * onto the train and scrubs each wagon's clip to a time further behind. Nearby TrainStopper zones
 * set a target speed, which Update eases toward. When the head clip ends, the rent timer starts
 * and the train is hidden.
 */
using UnityEngine;

public class Train : MonoBehaviour {

	public static Train _this;

	const string CLIP_NAME = "Direction";

	public float speedTrain = 1.5f;
	public float distanceVagon = 0.45f;

	public Transform trDirection;
	public Transform trTrain;

	public Transform[] vagonsDirection;
	public Transform[] vagons;
	public Transform[] vagonsRnd;
	System.Collections.Generic.List<Transform> listVagonForRnd = new System.Collections.Generic.List<Transform>();

	public AnimationClip[] clipDirections;

	public ParticleSystem smokeBlack;
	public ParticleSystem smokeWhite;

	public Renderer[] renders;

	private bool newTrain;
	private int pachID;
	private bool moving;
	private ControllerRent rent;
	private float speed;

	private float slowSpeedTo;
	private bool slowSpeed;

	private float speedStoping;

	private bool fxSmokeBlack;


	public AudioClip[] clipTootSmall;
	public AudioClip[] clipTootWaiting;
	public AudioClip clipStopVapor;
	public AudioClip clipTootBig;
	public AudioClip clipMove;
	public AudioClip clipStoping;

	private float timerStopingSound;

	private TrainStopper[] stopers;

	void Awake(){
		_this = this;
	}

	void OnDestroy(){
		_this = null;
	}

	void Start () {

		for(int i = 0; i < clipDirections.Length; i++){
			// Every clip is registered as "Direction"+i on the head path and on each wagon path.
			// pachID selects which one plays.
			trDirection.animation.AddClip(clipDirections[i], CLIP_NAME + i);

			for(int x = 0; x < vagonsDirection.Length; x++){
				vagonsDirection[x].animation.AddClip(clipDirections[i], CLIP_NAME + i);
			}
		}

		rent = ControllerRent.Get();

		stopers = TrainStopper.GetList();
	
		Show = false;
	}
	

	void Update () {

		bool trainStoping = false;

		if(moving){

			for(int i = 0; i < stopers.Length; i++){
			
				// Distance is measured in the XZ plane. Every stopper gets its contact flag
				// updated unless a semaphore stopper breaks the scan early.
				if(Vector3.Distance(stopers[i].GetPosition,new Vector3(trDirection.position.x,0,trDirection.position.z)) <= stopers[i].radios){
				   
				    stopers[i].TraunContactOn();

					if(stopers[i].activate){

						stopers[i].SetFirstContact = true;

						// The braking sound plays only for the first active stopper of the frame
						// while speed is above 1. A stop to zero from any nonzero speed also plays
						// it.
						if(stopers[i].playSound && !trainStoping && speed > 1)
							Sound.Play(clipStoping,1);

						if(stopers[i].speedTrain == 0 && speed != 0)
							Sound.Play(clipStoping,1);

						trainStoping = true;
						SetSpeedSlow(stopers[i].speedTrain);
						speedStoping = stopers[i].speedStoping;

						if(stopers[i].simaphore)
							break;
					}
				}
				else{
					stopers[i].TraunContactOff();
				}
			}

			// While stopped before the level is finished, a waiting toot plays every 3 to 10
			// seconds.
			if(speed == 0 && !ControllerRent._this.IsFinishedLevel()){
				timerStopingSound -= Time.deltaTime;

				if(timerStopingSound <= 0){
					timerStopingSound = Random.Range(3.0f,10f);
					Sound.Play(clipTootWaiting);
				}
			}

			// With no active stopper in range, the target returns to cruise speed at rate 2. Start
			// sounds play if the train was standing still.
			if(!trainStoping && slowSpeedTo != speedTrain){

				if(speed == 0){
					Sound.Play(clipMove);
					Sound.Play(clipTootSmall);
				}

				speedStoping = 2;
			
				SetSpeedSlow();
			}


		}
	

		if(slowSpeed){
		
			// Each frame closes the fraction speedStoping*dt of the gap, then snaps once within
			// 0.1. From 1.5 toward 0 at rate 2 with dt 0.02, speed becomes 1.44.
			SetSpeed(Mathf.Lerp(speed,slowSpeedTo,speedStoping * Time.deltaTime));

			float dist = speed - slowSpeedTo;

			if(dist < 0)
				dist *= -1;

			if(dist < 0.1f){
				SetSpeed(slowSpeedTo);
				slowSpeed = false;
			}

		}


		Moving();
	}

	private void Moving(){
		if(moving){

			float time = trDirection.animation[GetClipName()].time;

			trTrain.position = new Vector3(trDirection.position.x,0,trDirection.position.z);
			trTrain.rotation = trDirection.rotation;
		


			// Wagon i lags by (i+1)*distanceVagon, plus 0.05 after wagon 1. With 0.45 and head
			// time 2.0, the wagons get 1.55, 1.10 and 0.60. Wagons with a negative time stay
			// parked.
			float timeVagon = time - distanceVagon;

			for(int i = 0; i < vagons.Length; i++){

				if(timeVagon >= 0){
			
					vagonsDirection[i].animation[GetClipName()].time = timeVagon;

					vagons[i].position = new Vector3(vagonsDirection[i].position.x,0,vagonsDirection[i].position.z);
					vagons[i].rotation = vagonsDirection[i].rotation;
			
					if(i == 1)
						timeVagon -= 0.05f;

					timeVagon -= distanceVagon;
				}
			}

			FxSmoke();

			// The end of the head clip ends the run. It starts the rent timer, hides the train and
			// clears every stopper's first-contact flag.
			if(!trDirection.animation.isPlaying){
				rent.StartTimer();

				smokeBlack.Stop();
				smokeWhite.Stop();

				moving = false;

				Show = false;

				for(int i= 0; i < stopers.Length; i++){
					stopers[i].SetFirstContact = false;
				}

			}

		}

	}

	public void PlaySoundGo(){
		Sound.Play(clipMove);
		Sound.Play(clipTootSmall);
	}

	private void TrainResetPosition(){

		// x = -100 parks the train and its wagons out of view until Moving places them.
		trTrain.position = new Vector3(-100,0,0);
		trDirection.animation[GetClipName()].time = 0;

		for(int i = 0; i < vagons.Length; i++){
			vagons[i].position = new Vector3(-100,0,0);
			vagonsDirection[i].animation[GetClipName()].time = 0;
		}


		smokeBlack.Clear(true);
		smokeWhite.Clear(true);
	}

	private void FxSmoke(){
		// Black smoke runs above speed 0.1. White smoke, with a vapor sound, runs at 0.1 or below,
		// and each switch happens only once.
		if(speed > 0.1f && !smokeBlack.isPlaying){

			if(smokeWhite.isPlaying)
				smokeWhite.Stop();


			smokeBlack.Play();
		}
		if(speed <= 0.1f && !smokeWhite.isPlaying){

			if(smokeBlack.isPlaying)
				smokeBlack.Stop();

			smokeWhite.Play();

			Sound.Play(clipStopVapor);
		}
	}

	public void Go(){

		// Ignored while a run is in progress.
		if(!moving){

			Sound.Play(clipMove);

			newTrain = true;

			moving = true;
			Show = true;

			RandomLastVagon();

			trDirection.animation.Play(GetClipName());

			for(int i = 0; i < vagonsDirection.Length; i++){
				vagonsDirection[i].animation.Play(GetClipName());
				// Wagon path clips are kept at speed 0 because Moving sets their time by hand.
				vagonsDirection[i].animation[GetClipName()].speed = 0;
			}

			SetSpeed();

		}
	}

	private void RandomLastVagon(){

		// Wagons from index 1 on are drawn from vagonsRnd without repeats, so vagonsRnd needs at
		// least vagons.Length - 1 entries. Wagon 0 stays fixed.
		listVagonForRnd.Clear();

		foreach(Transform v in vagonsRnd){
			listVagonForRnd.Add(v);
		}

		for(int i = 1; i < vagons.Length; i++){
		
			vagons[i] = listVagonForRnd[Random.Range(0,listVagonForRnd.Count)];
		
			listVagonForRnd.Remove(vagons[i]);

		}

		// Half the time, the last wagon's child renderers are turned off.
		if(Random.Range(0,2) == 0){
		
			Transform vagon = vagons[vagons.Length - 1];

			for(int i = 0; i < vagon.childCount; i++){
				vagon.GetChild(i).renderer.enabled = false;
			}

		}

	}

	public void SimaphoreOpen(){
		Sound.Play(clipMove);
		Sound.Play(clipTootSmall);
	}

	public bool IsMoving(){return moving;}
	
	public bool NewTrain{
		get{ return newTrain;}
		set{newTrain = value;}
	}

	public void SetSpeed(){
		SetSpeed(speedTrain);
	}

	/// <summary>
	/// Speeds up the head's path clip, the train's "Moving" animation at double rate and each
	/// wagon's "Take 001". The wagon path clips are left at 0.
	/// </summary>
	public void SetSpeed(float s){
	
		speed = s;

		trDirection.animation[GetClipName()].speed = s;
		trTrain.animation["Moving"].speed = s * 2;

		for(int i = 0; i < vagons.Length; i++){
			vagons[i].animation["Take 001"].speed = s;
		}
	
	
	}

	public void SetSpeedSlow(){
		SetSpeedSlow(speedTrain);
	}

	/// <summary>
	/// Only sets the target; Update does the easing.
	/// </summary>
	public void SetSpeedSlow(float to){

		slowSpeed = true;
		slowSpeedTo = to;
	
	}

	private string GetClipName(){
		return CLIP_NAME + pachID;
	}

	public static Train Get(){
		return GameObject.FindGameObjectWithTag("Train").GetComponent<Train>();
	}

	/// <summary>
	/// Write-only. true parks the train again before showing it; false only hides the renderers.
	/// </summary>
	public bool Show{
		set{
			if(value)
				TrainResetPosition();

			foreach(Renderer r in renders)
				r.enabled = value;
		}
	}
}
