/*
 * Runs a one-time tutorial as a chain of numbered steps. StartGuide records each step in
 * PlayerPrefs and returns early if that step is already recorded. Otherwise it shows either a
 * dimmed centred text note or a highlight circle placed over a UI or world target, then opens this
 * panel. CloseAction closes the panel, runs the stored callback, then branches on guideId. Each
 * branch performs the game action the finished step pointed at and starts step guideId + 1. The
 * chain ends because step 35 has no branch of its own.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening;
public class UIGuide : UI {
	public Canvas uiCanvas;
	public Text des;
	public GameObject circle;
	public Transform textNote;
	public GameObject gray;
	public int guideId;
	Action close;
	public Transform tranTask;
	public Transform tranTaskBack;
	public Transform tranTaskGet;
	public Transform tranShopLevel;
	public Transform tranShopClose;
	public Transform tranShopPerson;
	public Transform tranBaseLevel;
	public Transform tranUnlock;
	public Transform tranRoleGet;
	public Transform tranRoleSet;
	/// <summary>
	/// Without a target transform the step shows only a centred text; transUi is used whenever it
	/// is set, so trans3D counts only when transUi is null.
	/// </summary>
	void StartGuide(int _guideId, Action closeAction, Action startAction = null, Transform transUi = null, Transform trans3D = null,int speakId=-1) {
		guideId = _guideId;
		// guideId is assigned before this check, so a skipped step still changes which branch the
		// next CloseAction takes, but the panel is not reopened.
		int over = PlayerPrefs.GetInt("GuideIndex_" + _guideId, 0);
		if (over > 0) {
			return;
		}
		// The step is recorded before the panel opens, so it counts as done even if it is never
		// dismissed.
		PlayerPrefs.SetInt("GuideIndex_" + _guideId, 1);
		guideId = _guideId;
		// Text comes from LanguageMgr only for a positive speakId, e.g. Guide0 passes 200; the
		// default -1 leaves the note empty.
		if (transUi == null && trans3D == null) { //center
			circle.transform.localPosition = Vector3.zero;
			circle.gameObject.SetActive(false);
			gray.SetActive(true);
			textNote.gameObject.SetActive(true);
			Debug.Log(speakId);
			des.text = speakId>0? LanguageMgr.Instance.GetById(speakId):string.Empty;
		} else {
			circle.gameObject.SetActive(true);
			gray.SetActive(false);
			textNote.gameObject.SetActive(false);
			if (transUi == null) {
				Vector2 pos;
				// Projects the world position to screen pixels with the main camera, then converts
				// it into the canvas rect's local space through the canvas camera, so the circle
				// sits over the object on screen.
				var viewPos = Camera.main.WorldToScreenPoint(trans3D.position);
				RectTransformUtility.ScreenPointToLocalPointInRectangle(uiCanvas.transform as RectTransform, viewPos, uiCanvas.worldCamera, out pos);
				circle.transform.localPosition = pos;
			} else {
				// UI targets live in canvas space already, so the world position is copied
				// directly.
				circle.transform.position = transUi.position;
			}
		}
		// startAction runs before Open, so the CloseAll calls in Guide0 to Guide2 happen before
		// this panel is opened.
		if (startAction != null) {
			startAction();
		}
		// Replaced on every step; CloseAction calls it after closing the panel.
		close = closeAction;
		UIRoot.instance.Open(this);
	}

	//主页
	public void Guide0() {
		// Centred step with no close callback; its CloseAction branch moves on to Guide1.
		StartGuide(0, null, () => {
			UIRoot.instance.CloseAll();
		},null,null,200);
	}

	//主页
	public void Guide1() {
		// Guide1 and Guide2 return while the panel is active so they cannot replace a step that is
		// still showing.
		if (gameObject.activeSelf) {
			return;
		}
		StartGuide(1, null, () => {
			UIRoot.instance.CloseAll();
			LandMgr.instance.MoveToPos(new Vector3(-195, -55, 0));
		},null,null,201);
	}

	//任务界面
	public void Guide2() {
		if (gameObject.activeSelf) {
			return;
		}
		StartGuide(2, ()=> { }, () => {
			UIRoot.instance.CloseAll();
			LandMgr.instance.MoveToIndex(0);
		},null,null,202);
	}

	/// <summary>
	/// Order: close, run the callback, then act and start the next step. If the next step is
	/// already recorded, StartGuide returns without opening, but that branch's game action still
	/// runs.
	/// </summary>
	public void CloseAction() {
		UIRoot.instance.Close(this);
		if (close != null) {
			close();
		}
		// Steps 0 and 1 continue through Guide1 and Guide2, which carry their own startAction and
		// text.
		if (guideId == 0) {
			Guide1();
		} else if (guideId == 1) {
			Guide2();
		} else if (guideId == 2) { //任务引导
			StartGuide(3,()=> {}, null, tranTask);
		} else if (guideId == 3) {
			// A highlight step is followed by a branch that performs the highlighted action
			// itself, here opening the task panel, then shows the centred text 203.
			UIRoot.instance.Open(UIRoot.instance.uiTask);
			StartGuide(4, () => { }, null, null, null, 203);
		} else if (guideId == 4) {
			StartGuide(5, () => { }, null, tranTaskBack);
		} else if (guideId == 5) {
			//spot
			UIRoot.instance.CloseAll();
			// A land Transform passed as trans3D makes the circle follow its screen projection.
			StartGuide(6,()=> { }, null, null, LandMgr.instance.lands[0]);
		} else if (guideId == 6) {
			//spot
			UIRoot.instance.uiLevelUp.InitOpen(0);
			StartGuide(7,()=> { }, null, tranShopLevel);
		} else if (guideId == 7) {
			// Levels the shop through GuideLevelUp, which skips the gold check and charge made by
			// BtnLevelUp.
			UIRoot.instance.uiLevelUp.GuideLevelUp();
			StartGuide(8, () => { }, null, null, null,204);
		}else if (guideId == 8) {
			//close 
			StartGuide(9, () => { }, null, tranShopClose);
		} else if (guideId == 9) {
			//task
			UIRoot.instance.CloseAll();
			StartGuide(10, () => { }, null, tranTask);
		} else if (guideId == 10) {
			UIRoot.instance.Open(UIRoot.instance.uiTask);
			StartGuide(11,()=> { }, null, tranTaskGet);
		} else if (guideId == 11) {
			// Claims the task reward on the player's behalf before the next explanatory text.
			UIRoot.instance.uiTask.BtnGetReward();
			StartGuide(12, () => { }, null, null, null, 205);
		} else if (guideId == 12) {
			StartGuide(13, () => { }, null, tranTaskBack);
		} else if (guideId == 13) {
			UIRoot.instance.CloseAll();
			LandMgr.instance.MoveToBaseIndex(4);
			StartGuide(14,()=> { }, null, null, LandMgr.instance.lands[0]);
		} else if (guideId == 14) {
			//spot
			UIRoot.instance.uiHouse.Init(4);
			UIRoot.instance.Open(UIRoot.instance.uiHouse);
			StartGuide(15, () => { }, null, tranBaseLevel);
		} else if (guideId == 15) {
			UIRoot.instance.uiHouse.GuideLevelUp();
			StartGuide(16, () => { }, null, null, null,206);
		} else if (guideId == 16) {
			//close 
			StartGuide(17, () => { }, null, tranShopClose);
		} else if (guideId == 17) {
			//task
			UIRoot.instance.CloseAll();
			StartGuide(18, () => { }, null, tranTask);
		} else if (guideId == 18) {
			UIRoot.instance.Open(UIRoot.instance.uiTask);
			StartGuide(19, () => { }, null, tranTaskGet);
		} else if (guideId == 19) {
			UIRoot.instance.uiTask.BtnGetReward();
			StartGuide(20, () => { }, null, null, null, 207);
		} else if (guideId == 20) {
			StartGuide(21, () => { }, null, tranTaskBack);
		} else if (guideId == 21) {
			UIRoot.instance.CloseAll();
			// Points at the second entry of woodsOpen, the area that the following steps unlock
			// through uiSureTip.
			StartGuide(22,()=> { }, null, null, LandMgr.instance.woodsOpen[1].transform);
		} else if (guideId == 22) {
			//open area
			UIRoot.instance.uiSureTip.Tip(1);
			StartGuide(23,()=> { }, null, tranUnlock);
		} else if (guideId == 23) {
			UIRoot.instance.uiSureTip.GuideSure();
			StartGuide(24, () => { }, null, null, null,208);
		} else if (guideId == 24) {
			StartGuide(25, () => { }, null, tranTask);
		} else if (guideId == 25) {
			UIRoot.instance.Open(UIRoot.instance.uiTask);
			StartGuide(26, () => { }, null, tranTaskGet);
		} else if (guideId == 26) {
			UIRoot.instance.uiTask.BtnGetReward();
			StartGuide(27, () => { }, null, null, null,209);
		} else if (guideId == 27) {
			StartGuide(28, () => { }, null, tranTaskBack);
		} else if (guideId == 28) {
			//puh 人
			UIRoot.instance.CloseAll();
			StartGuide(29,()=> { }, null, null, LandMgr.instance.lands[1]);
		} else if (guideId == 29) {
			UIRoot.instance.uiLevelUp.InitOpen(1);
			StartGuide(30, () => { }, null, tranShopPerson);
		} else if (guideId == 30) {
			UIRoot.instance.uiRole.OpenBy(1);
			StartGuide(31, () => { }, null, tranRoleGet);
		} else if (guideId == 31) {
			//点命运
			UIRoot.instance.uiRole.BtnLuckyRole();
			StartGuide(32, () => { }, null, tranRoleSet);
		} else if (guideId == 32) {
			//点设置
			UIRoot.instance.uiRole.GuideRecruit();
			StartGuide(33, () => { }, null, tranShopClose);
		} else if (guideId == 33) {
			UIRoot.instance.uiRole.CloseUI();
			StartGuide(34, () => { }, null, null, null,210);
		} else if (guideId == 34) {
			// The last step's close callback closes the panel again; guideId 35 has no branch, so
			// nothing follows.
			StartGuide(35, () => {
				UIRoot.instance.Close(this);
			}, null, null, null,211);
			// Sent right after StartGuide(35), whether or not step 35 was already recorded.
			GameSetting.Send("complete_tutorial");
		}
	}
}
