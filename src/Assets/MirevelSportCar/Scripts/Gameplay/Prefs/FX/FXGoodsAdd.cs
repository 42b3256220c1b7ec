/*
 * A floating icon and number that show how much of a good was gained. Add creates it at a world
 * point seen through the GUI camera and stores the good and amount. Start applies them on the next
 * frame, and the object drifts upward before it is destroyed after 1.5 seconds.
 */
using UnityEngine;

public class FXGoodsAdd : MonoBehaviour {
	
	public Goods[] goodsMeshIco;
	public Mesh[] meshIco;	
	public MeshFilter icoMeshFilter;
	public MGUINumberCollectionLine number;
	
	private Goods startGoods;
	private int startNum;
	private Transform _transform;
	private Vector3 moveToV3;
	
	void Awake() {
		_transform = transform;
	}
	
	/// <summary>
	/// Start runs after Add has returned, so the values stored by Active are in place here.
	/// </summary>
	void Start() {
		if(startGoods != Goods.None) {
			Set(startGoods, startNum);
		}
		
		Destroy(gameObject, 1.5f);
	}
	
	void Update() {
		// Eases toward the target, covering about 3·deltaTime of the remaining gap each frame.
		_transform.position = Vector3.Lerp(_transform.position, moveToV3, 3 * Time.deltaTime);
	}
	
	/// <summary>
	/// Scans the whole list, so if a good appears twice the last matching mesh is used.
	/// </summary>
	private void Set(Goods g, int num) {		
		for(int i = 0; i < goodsMeshIco.Length; i++) {
			if(goodsMeshIco[i] == g) {
				icoMeshFilter.mesh = meshIco[i];
			}
		}
		
		number.SetNumber(num);
	}
	
	
	private void Active(Goods goods, int i) {
		startGoods = goods;
		startNum = i;
	}
	
	/// <summary>
	/// Maps the world point to the screen through the main camera, then casts from the camera
	/// tagged CameraGUI and places the icon 50 units along that ray, so it overlays the spot on
	/// screen.
	/// </summary>
	public static void Add(Goods goods, int i, Vector3 pos) {
		GameObject g = (GameObject)Instantiate(ControllerGamePref._this.prefFXGoodsAdd);
		
		Vector3 freame3D = Camera.main.WorldToScreenPoint(pos);
		Camera guiCamera = GameObject.FindGameObjectWithTag("CameraGUI").GetComponent<Camera>();	
		Ray guiCameraRay = guiCamera.ScreenPointToRay( freame3D );
		
		g.transform.position = guiCameraRay.GetPoint(50);
		
		FXGoodsAdd fx = g.GetComponent<FXGoodsAdd>();
		fx.Active(goods, i);
		fx.moveToV3 = g.transform.position + new Vector3(0, 1.5f, 0);
	}
}
