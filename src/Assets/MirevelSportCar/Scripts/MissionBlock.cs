/*
 * Displays one mission from the scene's balance data and reports when it is done. A job mission
 * counts down as its jobs end, or shows a job's stage order. A goods mission watches the Bank
 * until enough goods are held, then spends them. Each active mission adds to
 * Statistic.countMission, and the block that brings the count to zero opens the congratulations
 * panel and stops the level timer.
 */
using UnityEngine;

public class MissionBlock : MonoBehaviour {
	
	public int blockID;
	
	public MGUINumberCollectionLine num;
	public MeshFilter text;
	public MeshFilter pixel;
	public Mesh pixelGreen;
	public Renderer renderLeft;
	public Renderer lineClose;
	public Renderer[] listRender;
	
	/// <summary>
	/// Jobs left, or the last stage order reported.
	/// </summary>
	private int count;
	/// <summary>
	/// Last Bank value seen, so the number is redrawn only when it changes.
	/// </summary>
	private int oldCountGoods;
	/// <summary>
	/// Set once the mission ends, which stops the goods check in Update.
	/// </summary>
	public bool endMission;
	private BalanceMissionBlock balance;
	
	private MGUIButton button;
	private bool showinhPointers;
	
	void Awake() {
		button = GetComponent<MGUIButton>();
	}
	
	/// <summary>
	/// Both mission kinds can be set on one block; each adds one to the shared count.
	/// </summary>
	void Start() {
		balance = GameObject.FindGameObjectWithTag("BalanceMission").GetComponent<BalanceMission>().block[blockID];
	
		Show = false;
		pixel.renderer.enabled = false;
		
		if(balance.activate) {
			Show = balance.activate;
			pixel.renderer.enabled = balance.activate;
		
			// With a mouse, hovering shows the job pointers; with touch, a press shows them and
			// Update hides them on release.
			if(!ControllerInput.TouchMode) {
				button.eventCursorOnButton	+= CursorOn;
				button.eventCursorOutButton	+= CursorOut;
			}
			else {
				button.eventPushOnButton += CursorOn;
			}
		
			Statistic.Instance.countMission++;
			
			count = balance.jobs.Length;
			foreach(Job j in balance.jobs) {
				j.eventEndJob += UpdateJob;
			}		
			
			ShowLeft = balance.showLeft;
			if(balance.showLeft) SetNumber(balance.jobs.Length);
		
			if(balance.showStadiaOrderInJob) SetNumber(balance.jobs[0].GetStadiaOrder);
		
			if(balance.text != null) SetMeshText(balance.text);
		}
		
		if(balance.activateGoods) {
			Statistic.Instance.countMission++;
			
			Show = true;
			pixel.renderer.enabled = true;
			ShowLeft = true;
			
			oldCountGoods = Bank.GetValue(balance.goods);
			// Shows how many goods are still needed.
			SetNumber(balance.goodsCount - oldCountGoods);
			
			if(balance.text != null) SetMeshText(balance.text);
		}
	}

	private void CursorOn(MGUIButton b) {
		if(!showinhPointers) {
			showinhPointers = true;
		
			foreach(Job j in balance.jobs) {
				// Pointers appear only for jobs that have not ended.
				if(j.Status != JobStatus.JobEnd) {
					j.ShowPointer(true, false);
				}
			}
		}
	}
	
	private void CursorOut(MGUIButton b) {
		if(showinhPointers) {
			showinhPointers = false;
		
			foreach(Job j in balance.jobs) {
				j.ShowPointer(false, false);
			}
		}
	}
	
	void Update() {
		if(ControllerInput.TouchMode && ControllerInput.PushEnd && showinhPointers) {
			CursorOut(null);
		}
		
		if(!endMission && balance.activateGoods) {
		
			
			if(oldCountGoods != Bank.GetValue(balance.goods)) {
				oldCountGoods = Bank.GetValue(balance.goods);	
				int c = balance.goodsCount - oldCountGoods;
				// A negative remainder, meaning more than needed, is not shown.
				if(c >= 0) SetNumber(c);
			}
				
			// Spends the full goods count from the Bank as soon as it is held, then closes the
			// mission.
			if (Bank.IsGoods(balance.goods, balance.goodsCount)) {
				Bank.DecGoods(balance.goods, balance.goodsCount);
				
				EndMission();
				balance.activateGoods = false;
				
				ControllerFx.Add(FxType.Framework, BuildingWorkCenter._this.GetPos);
			}
		}
	}
	
	/// <summary>
	/// Counting mode subtracts one per finished job, so 3 jobs show 2, 1, 0 and end. Stage mode
	/// shows the job's stage order and ends when it reaches 0.
	/// </summary>
	private void UpdateJob(Job j) {
		if(!balance.showStadiaOrderInJob) {
			j.eventEndJob -= UpdateJob;
			count--;
			SetNumber(count);
		}
		
		if(balance.showStadiaOrderInJob) {
			SetNumber(j.GetStadiaOrder);
			count = j.GetStadiaOrder;
			if(count <= 0) {
				j.eventEndJob -= UpdateJob;
			}
		}
		
		if(count <= 0) {
			ControllerFx.Add(FxType.Framework, j.transform.position);
			EndMission();
		}
	}
	
	/// <summary>
	/// Lowers the shared count; the block that takes it to zero finishes the level.
	/// </summary>
	private void EndMission() {
		Finish();
		Statistic.Instance.countMission--;
		endMission = true;
		if(Statistic.Instance.countMission <= 0) {
			FinisedLevel();
		}
	}
	
	private void FinisedLevel() {
		GUICongratulations.Activate();
		GUILevelTimer.StopTimer();
	}
	
	private void Finish() {
		lineClose.enabled = true;
		pixel.mesh = pixelGreen;
		ShowLeft = false;
	}
	
	private void SetMeshText(Mesh m) {
		text.mesh = m;
	}
	
	private void SetNumber(int i) {
		num.SetNumber(i);
	}
	
	/// <summary>
	/// Only false has an effect; true leaves the number and its renderer as they are.
	/// </summary>
	private bool ShowLeft {
		set {
			if(!value) {
				renderLeft.enabled = value;
				num.Clear();
			}
		}
	}
	
	private bool Show {
		set {
			foreach(Renderer r in listRender) {
				r.enabled = value;
			}
		}
	}
}
