/*
 * Makes a job clickable. A click the PriceBarter price can cover pays it, hands out the barter
 * goods, counts orders down and raises eventEndJob. A click it cannot cover flashes the missing
 * goods instead, and once the job has ended, clicks do nothing.
 */
using UnityEngine;

public class Job : MonoBehaviour {
	public int orders = 1;
	public Renderer pointer;
	
	public event EventHandlerJob eventEndJob;
	
	private JobStatus status = JobStatus.Waiting;
	private PriceBarter price;
	
	void Awake() {
		price = GetComponent<PriceBarter>();
	}
	
	void OnMouseDown() {
		if(status == JobStatus.JobEnd) return;
		
		if(!price.IsPrice()) {
			Goods[] g;
			int[] c;
			Bank.GetNoGoodsList(price.payGoods, price.payCount, out g, out c);
			GUIBank.PlayFXNotGoods(g);
			return;
		}
		
		price.PayDec();
		price.BarterInc();
		
		// With the default orders of 1, the first paid click ends the job; eventEndJob still fires
		// on every paid click, not only the last.
		if(--orders <= 0) status = JobStatus.JobEnd;
		
		if(eventEndJob != null) eventEndJob(this);
	}
	
	public int GetStadiaOrder {
		get { return orders; }
	}
	
	public JobStatus Status {
		get { return status; }
	}
	
	public void ShowPointer(bool show, bool param) {
		pointer.enabled = show;
	}
}
