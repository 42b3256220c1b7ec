/*
 * Shows the Bank's counts on screen. Each good is drawn by one element, reached through a static
 * instance.
 */
using UnityEngine;

public class GUIBank : MonoBehaviour {
	
	public GUIElementBank[] listElements;
	private float lineX;
	
	private static GUIBank _this;
	
	void Awake() {
		_this = this;
	}
	
	void OnDestroy() {
		_this = null;
	}
	
	public static void UpdateValue(Goods goods, int num) {
		_this.SetValue(goods, num);
	}
	
	private void SetValue(Goods goods, int num) {
		// Element index is the goods value minus one, so goods value 1 uses element 0.
		listElements[(int)goods-1].SetNumber(num);
		listElements[(int)goods-1].PlayFX();
	}
	
	/// <summary>
	/// Flashes the red effect on each listed good, using the same value-minus-one index.
	/// </summary>
	public static void PlayFXNotGoods(Goods[] goods) {
		foreach(Goods g in goods) {
			_this.listElements[(int)g-1].PlayRedFX();
		}
	}
}
