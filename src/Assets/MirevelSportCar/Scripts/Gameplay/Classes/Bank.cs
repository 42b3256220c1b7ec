/*
 * Keeps the player's stock of each kind of goods in one dictionary behind a hidden component that
 * is created on first use. Every static method goes through Instance, so the first call in a scene
 * makes a GameObject named "Bank", and OnDestroy clears the reference so a later call starts again
 * with an empty stock. IncGoods and DecGoods change a count and then push the new value to GUIBank
 * and fire GUIInfo.UpdateEvent. The query methods add a missing good with count 0 as a side
 * effect, so a lookup also creates the entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bank : MonoBehaviour {
	private static Bank _instance;
	
	/// <summary>
	/// Count held per kind of goods; an entry appears the first time any method here touches that
	/// good.
	/// </summary>
	private Dictionary<Goods, int> listGoods = new Dictionary<Goods, int>();

	void OnDestroy() {
		_instance = null;
	}
	
//---------------------------- Static

	private static Bank Instance {
		// Lazily creates the holder object, so callers never need a Bank placed in the scene.
		get {
			if(_instance == null) _instance = new GameObject("Bank").AddComponent<Bank>();
			return _instance;
		}
	}

	/// <summary>
	/// A good not yet present starts at c rather than 0 plus c, which gives the same total.
	/// </summary>
	public static void IncGoods(Goods g, int c) {
		if(Instance.listGoods.ContainsKey(g)) {
			Instance.listGoods[g] += c;
		}
		else {
			Instance.listGoods.Add(g, c);
		}
		
		GUIBank.UpdateValue(g, Instance.listGoods[g]);
		
		GUIInfo.UpdateEvent();
	}

	/// <summary>
	/// A good not yet present is stored as 0 and c is not subtracted; a present good is reduced
	/// with no lower bound, so the count can go below zero.
	/// </summary>
	public static void DecGoods(Goods g, int c) {
		if(Instance.listGoods.ContainsKey(g)) {
			Instance.listGoods[g] -= c;
		}
		else {
			Instance.listGoods.Add(g, 0);
		}
		
		GUIBank.UpdateValue(g, Instance.listGoods[g]);
		
		GUIInfo.UpdateEvent();
	}
	
	public static int GetValue(Goods g) {
		if(!Instance.listGoods.ContainsKey(g)) {
			Instance.listGoods.Add(g, 0);
		}
		
		return Instance.listGoods[g];
	}
	
	/// <summary>
	/// True when the stored count is at least c, so a request of 0 is always met.
	/// </summary>
	public static bool IsGoods(Goods g, int c) {
		if(!Instance.listGoods.ContainsKey(g)) {
			Instance.listGoods.Add(g, 0);
		}
		
		if(Instance.listGoods[g] >= c) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Expects c to be at least as long as g and stops at the first shortage, so goods after it are
	/// not added to the dictionary.
	/// </summary>
	public static bool IsGoods(Goods[] g, int[] c) {
		for(int i = 0; i < g.Length; i++) {
			if(!Instance.listGoods.ContainsKey(g[i])) {
				Instance.listGoods.Add(g[i], 0);
			}
			
			if(Instance.listGoods[g[i]] < c[i]) {
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Two passes: the first counts the goods that fall short so the output arrays can be sized
	/// exactly, and the second fills them with the missing amount. Example: needs Cash 10 with 4 in
	/// stock gives g = [Cash] and c = [6].
	/// </summary>
	public static void GetNoGoodsList(Goods[] nedGoods, int[] nedCount, out Goods[] g, out int[] c) {
		int countNullGoods = 0;
		
		int i;
		for(i = 0; i < nedGoods.Length; i++) {
			if(!Instance.listGoods.ContainsKey(nedGoods[i])) {
				Instance.listGoods.Add(nedGoods[i], 0);
			}
			
			if((Instance.listGoods.ContainsKey(nedGoods[i])) && (Instance.listGoods[nedGoods[i]] < nedCount[i])) {
				countNullGoods++;
			}
		}
		
		g = new Goods[countNullGoods];
		c = new int[countNullGoods];
		
		int index = 0;
		
		for(i = 0; i < nedGoods.Length; i++) {
			if((Instance.listGoods.ContainsKey(nedGoods[i])) && (Instance.listGoods[nedGoods[i]] < nedCount[i])) {
				g[index] = nedGoods[i];
				c[index++] = nedCount[i] - Instance.listGoods[nedGoods[i]];
			}
		}
	}

	/// <summary>
	/// Returns the live dictionary, not a copy, so changes made through it skip the GUI updates.
	/// </summary>
	public static Dictionary<Goods, int> GetList {
		get {return Instance.listGoods; }
	}
}	
