/*
 * Logo splash sequence. Logos come either from logo1.jpg to logo10.jpg in a Logo folder under the
 * data path, loaded with WWW, or from the inspector list. Each logo stays for pause seconds or
 * until a key press, with fades between. After the last one it fades out and loads nexSceneName.
 * If there are no logos, or loading takes 7 seconds, the next scene loads at once.
 */
using UnityEngine;

public class SceneLogo : MonoBehaviour {

	public float pause = 3;
	public System.Collections.Generic.List<Texture> listLogo = new System.Collections.Generic.List<Texture>();
	System.Collections.Generic.List<WWW> listLogoWWW = new System.Collections.Generic.List<WWW>();

	private int curentLogo;
	private bool next;
	private bool loadLevel;
	private bool noLogo;

	private float time;

	public Renderer rendererMat;

	public bool scanFile;
	private bool loadDone = true;

	private float timeErrorBreak;

	public string nexSceneName;

	void Awake () {
		            
		useGUILayout = false;

	}

	// Use this for initialization
	void Start () {
	
		if(scanFile){

			loadDone = false;

			string file = Application.dataPath + "/Logo/";
			// Only logo1 through logo10 are checked; numbering may skip.
			for(int i = 1; i < 11; i++){
				string file2 = "logo" + i + ".jpg";

				if(System.IO.File.Exists(file + file2)){
				
					listLogoWWW.Add(new WWW("file://" + file + file2));

				}

			}

			// noLogo makes Update load the next scene right away.
			if(listLogoWWW.Count == 0)
				noLogo = true;
		


		}
		else{
		
			SetLogo();

			if(listLogo.Count == 0)
				noLogo = true;

		}
	}

	
	// Update is called once per frame
	void Update () {

		if(!loadDone){
		
			bool loadFull = true;

			// Textures are taken only after every request has finished.
			foreach(WWW w in listLogoWWW){
			
				if(!w.isDone){
					loadFull = false;
					break;
					

				}

			}

			if(loadFull){

				foreach(WWW w in listLogoWWW){
					listLogo.Add(w.texture);
				}

				loadDone = true;

				SetLogo();
				ScreenFade.Fade = false;
			}
			else{
				timeErrorBreak += Time.deltaTime;
				// After 7 seconds of incomplete loading, all logos are abandoned and the scene
				// moves on.
				if(timeErrorBreak >= 7){
				
					loadDone = noLogo = true;

				}
			}
		}

		if(loadDone){

			// loadLevel is set after the last logo, so this waits for the final fade to end.
			if(noLogo || (loadLevel && !ScreenFade.Playing))
				Application.LoadLevel(nexSceneName);

			if(!loadLevel)
				SelectLogo();

		}
	}

	private void SelectLogo(){
		if(!ScreenFade.Playing){

			if(Input.anyKeyDown)
				Next();

			time += Time.deltaTime;
			
			if(time >= pause){
				time = 0;
				Next();
			}
			
		}
		
		// The next logo is swapped in only after the fade-out has finished. Moving past the last
		// logo starts the closing fade instead.
		if(next && !ScreenFade.Playing){
			curentLogo ++;
			if(curentLogo > listLogo.Count - 1){
				ScreenFade.Fade = true;
				loadLevel = true;
			}
			else{
				SetLogo();
				next = false;
				ScreenFade.Fade = false;
			}
		}
	}

	private void Next(){
		// No fade starts here for the last logo; the closing fade comes from SelectLogo.
		if(curentLogo < listLogo.Count - 1)
			ScreenFade.Fade = true;
		
		next = true;

		time = 0;
	}

	private void SetLogo(){
	
		// Guards against an index past the list and against empty entries.
		if(listLogo.Count - 1 >= curentLogo && listLogo[curentLogo]!= null)
			rendererMat.material.mainTexture = listLogo[curentLogo];
	
	}

}
