/*
 * Publishes the last awakened instance through the static _this, clears it on destroy, and exposes
 * the object's world position.
 */
using UnityEngine;

public class BuildingWorkCenter : MonoBehaviour {
	public static BuildingWorkCenter _this;
	
	void Awake() {
		_this = this;
	}
	
	void OnDestroy() {
		_this = null;
	}
	
	public Vector3 GetPos {
		get { return transform.position; }
	}
}
