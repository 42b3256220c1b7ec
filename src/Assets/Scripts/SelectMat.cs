using UnityEngine;

public class SelectMat : MonoBehaviour {

	public Material mat;
	public Texture tex;

	void Start () {
		
		// Writes the system language to the log at start; Update does nothing.
		Debug.Log(Application.systemLanguage.ToString());
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
