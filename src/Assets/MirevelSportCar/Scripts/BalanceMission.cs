/*
 * Holds a level's mission goals as serializable blocks: a block can list jobs to finish, or name a
 * goods type and count to reach.
 */
using UnityEngine;

public class BalanceMission : MonoBehaviour {
	public BalanceMissionBlock[] block;
}

[System.Serializable]
public class BalanceMissionBlock {
	public bool activate;
	public Job[] jobs;
	public bool showLeft;
	public bool showStadiaOrderInJob;
	public Mesh text;
	
	public bool activateGoods;
	public Goods goods;
	public int goodsCount;
}
