/*
 * Panel for one shop building. It shows the building's level, output, water and power supply, the
 * assigned role, and the level needed to unlock the next building. InitOpen sets buildingId, moves
 * the land view, refreshes the unlock hint and the items, then opens. BtnLeft and BtnRight cycle
 * through opened buildings in GameData.openProgress order. BtnLevelUp spends gold to raise the
 * level; GuideLevelUp raises it for free. OpenNext unlocks the following building of a group of
 * three once the current level meets Shop_data.nextSohpLevel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening;
using EasyMobile;
public class UILevelUp : UI {
	public ShipItem[] items;
	public Material gray;
	public Sprite[] icons;
	public Image waterFill;
	public Text waterText;
	public Image powerFill;
	public Text powerText;
	public Image waringWaterFill;
	public Image waringPowerFill;
	public Text lessWater;
	public Text lessPower;
	public GameObject warningWater;
	public GameObject warningPower;
	public Text tittle;
	public GameObject node;
	public GameObject add;
	public int buildingId;
	public int buildingLevel;
	public Image nextIma;
	public Text nextNeed;
	public override void Open() {
		UpdateItems();
	}

	public void BtnLevelUp() {
		// Read again here because UpdateItems also writes buildingLevel; the task report after the
		// upgrade uses this pre-upgrade value.
		buildingLevel = GameData.Instance.levels[buildingId];
		if (buildingLevel >= GameData.shopLevelMax - 1) {
			return;
		}
		long price = Shop_data.price[buildingId, buildingLevel];
		if (GameData.Instance.GetMoneyEnough(MoneyType.Gold, price)) {
			GameData.Instance.GetMoney(MoneyType.Gold, -price);
			GameData.Instance.BuildingLevelUp(buildingId);
			LandResourceMgr.Instance.UpdateAssigned();
			UpdateItems();
			UIRoot.instance.uiTask.Get(TaskType.shopLevel, buildingLevel, buildingId);
			UIRoot.instance.uiMain.UpdateSec();
		} else {
			UIRoot.instance.uiTip.Tip(69);
		}
	}

	public void GuideLevelUp() {
		GameData.Instance.BuildingLevelUp(buildingId);
		LandResourceMgr.Instance.UpdateAssigned();
		UpdateItems();
		// buildingLevel is whatever the last UpdateItems stored, normally from InitOpen.
		UIRoot.instance.uiTask.Get(TaskType.shopLevel, buildingLevel, buildingId);
		UIRoot.instance.uiMain.UpdateSec();
	}


	public void BtnChangeRole() {
		UIRoot.instance.uiRole.OpenBy(buildingId);
	}

	public void BtnSetRole() {
		UIRoot.instance.uiRole.OpenBy(buildingId);
	}

	void UpdateItems() {
		int buildingNeedWater = GameData.Instance.GetWater(buildingId);
		int buildingNeedPower = GameData.Instance.GetPower(buildingId);
		float[] assigned = LandResourceMgr.Instance.GetAssignedNumber(buildingId);//[0]水[1]电
		waterText.text = (int)assigned[0] + "/" + buildingNeedWater;
		powerText.text = (int)assigned[1] + "/" + buildingNeedPower;
		// The assigned amounts are truncated before dividing, e.g. 30 of 40 water gives 0.75. That
		// turns on the warning and puts (int)(0.25 * 50) = 12 into string 82.
		var waterRatio = (int)assigned[0] / (float)buildingNeedWater;
		var powerRatio = (int)assigned[1] / (float)buildingNeedPower;
		waterFill.fillAmount = waterRatio;
		powerFill.fillAmount = powerRatio;
		warningWater.SetActive(waterRatio < 1f);
		warningPower.SetActive(powerRatio < 1f);
		waringWaterFill.gameObject.SetActive(waterRatio < 1f);
		waringPowerFill.gameObject.SetActive(powerRatio < 1f);
		waringWaterFill.fillAmount = waterRatio;
		waringPowerFill.fillAmount = powerRatio;
		lessWater.text = LanguageMgr.Instance.GetById(82).Replace("_", ((int)((1 - waterRatio) * 50)).ToString());
		lessPower.text = LanguageMgr.Instance.GetById(82).Replace("_", ((int)((1 - powerRatio) * 50)).ToString());
		tittle.text = LanguageMgr.Instance.GetById(Shop_data.name[buildingId]);
		items[0].levelBG.material = null;
		buildingLevel = GameData.Instance.levels[buildingId];
		// Levels are stored from 0, so the label shows them one higher.
		items[0].level.text = (buildingLevel + 1) + string.Empty;
		items[0].number.text = LanguageMgr.Instance.GetById(79) + EasyCode.LongString(Shop_data.spend[buildingId, buildingLevel]);
		items[0].desc.text = LanguageMgr.Instance.GetById(72)+":"+GameData.Instance.GetSpeed(buildingId)+ LanguageMgr.Instance.GetById(219);
		items[0].desc2.text = LanguageMgr.Instance.GetById(73) + ":"+ GameData.Instance.GetRoleIdInHouseLine(buildingId);
		if (buildingLevel >= GameData.shopLevelMax - 1) {
			items[0].needMoney.text = "Max";
			items[0].levelBG.material = gray;
		} else {
			items[0].needMoney.text = EasyCode.LongString(Shop_data.price[buildingId, buildingLevel]);
			items[0].levelBG.material = null;
		}
		items[0].icon.sprite = icons[buildingId];
		// This affordability check runs after the Max branch too, so it can gray the background
		// the else branch just cleared.
		long price = Shop_data.price[buildingId, buildingLevel];
		bool isEnough = GameData.Instance.GetMoneyEnough(MoneyType.Gold, price);
		if (!isEnough) {
			items[0].levelBG.material = gray;
		}
		// An entry of -1 means no role is working here. The add button is shown and the method
		// returns before it reads any role arrays.
		int roleId = GameData.Instance.workingStaffs[buildingId];
		if (roleId == -1) {
			node.SetActive(false);
			add.SetActive(true);
			return;
		} else {
			node.SetActive(true);
			add.SetActive(false);
		}
		// roleId indexes the per-staff arrays; rolesId maps it to the Role_data id used for the
		// name and icon.
		int rid = GameData.Instance.rolesId[roleId];
		items[1].roleName.text = LanguageMgr.Instance.GetById(Role_data.name[rid]);
		items[1].level.text = (GameData.Instance.rolesLevel[roleId] + 1) + string.Empty;
		items[1].icon.sprite = UIRoot.instance.uiRole.icons[rid];
		items[1].number.text = LanguageMgr.Instance.GetById(71) +"：X"+ GameData.Instance.rolesSpend[roleId];
		items[1].desc.text = LanguageMgr.Instance.GetById(72) + "：X" + GameData.Instance.rolesCountDown[roleId];
		items[1].desc2.text = LanguageMgr.Instance.GetById(73) + "：X" + GameData.Instance.rolesLine[roleId];
	}

	//打开
	public void InitOpen(int _buildingId) {
		buildingId = _buildingId;
		LandMgr.instance.MoveToIndex(buildingId);
		UpdateNext();
		UpdateItems();
		UIRoot.instance.Open(this);
	}

	//打开已开启
	public void BtnLeft() {
		// IndexOf gives -1 for a building missing from openProgress; -2 then wraps to the last
		// entry, while BtnRight turns -1 into 0.
		int index = GameData.Instance.openProgress.IndexOf(buildingId);
		index--;
		if (index < 0) {
			index = GameData.Instance.openProgress.Count - 1;
		}
		buildingId = GameData.Instance.openProgress[index];
		LandMgr.instance.MoveToIndex(buildingId);
		UpdateNext();
		UpdateItems();
	}

	//打开已开启
	public void BtnRight() {
		int index = GameData.Instance.openProgress.IndexOf(buildingId);
		index++;
		if (index > GameData.Instance.openProgress.Count - 1) {
			index = 0;
		}
		buildingId = GameData.Instance.openProgress[index];
		LandMgr.instance.MoveToIndex(buildingId);
		UpdateNext();
		UpdateItems();
	}

	//下一可开启
	public void OpenNext() {
		// Buildings come in groups of three: a next id divisible by 3 means the current one ends
		// its group. For id 1, if it is already open, id 2 is tried instead, e.g. from building 0
		// with 1 open it targets 2. Other ids go on without an open check.
		int nextBuildId = buildingId + 1;
		int mod = nextBuildId % 3;
		if (mod == 0) {
			return;
		} else if (nextBuildId == 1) {
			if (GameData.Instance.openProgress.Contains(nextBuildId)) {
				if (GameData.Instance.openProgress.Contains(nextBuildId + 1)) {
					return;
				}
				nextBuildId = nextBuildId + 1;
			}
		} else if (nextBuildId == 2) {
			if (GameData.Instance.openProgress.Contains(nextBuildId)) {
				return;
			}
		}
		// Compares against the current building's level even when the target was moved to 2.
		// Stored levels are zero-based, so a required level of 5 needs a stored 4.
		int level = Shop_data.nextSohpLevel[nextBuildId];
		if (GameData.Instance.levels[buildingId] < level - 1) {
			UIRoot.instance.uiTip.Tip(164);
			return;
		}
		GameData.Instance.OpenBuilding(nextBuildId);
		LandMgr.instance.UpdateBuildActive(nextBuildId);
		LandResourceMgr.Instance.UpdateAssigned();
		UIRoot.instance.uiMain.UpdateSec();
		UpdateNext();
		UIRoot.instance.uiTask.Get(TaskType.openBuilding, nextBuildId);
	}

	/// <summary>
	/// Shows the unlock hint only when the next id starts no new group and is not yet open. The
	/// hint shows the required level from string 163 and the next building's icon.
	/// </summary>
	public void UpdateNext() {
		int nextBuildId = buildingId + 1;
		int mod = nextBuildId % 3;
		if (mod == 0) { //9
			nextNeed.transform.parent.gameObject.SetActive(false);
			return;
		} else if (mod == 1) {//1 4 7
			if (GameData.Instance.openProgress.Contains(nextBuildId)) {//4 7
				nextNeed.transform.parent.gameObject.SetActive(false);
				return;
			} else {
				nextNeed.text = LanguageMgr.Instance.GetById(163).Replace("_", Shop_data.nextSohpLevel[nextBuildId].ToString());
				nextNeed.transform.parent.gameObject.SetActive(true);
				nextIma.sprite = icons[nextBuildId];
			}
		} else if (mod == 2) {//5 8
			if (GameData.Instance.openProgress.Contains(nextBuildId)) {
				nextNeed.transform.parent.gameObject.SetActive(false);
				return;
			} else {
				nextNeed.text = LanguageMgr.Instance.GetById(163).Replace("_", Shop_data.nextSohpLevel[nextBuildId].ToString());
				nextNeed.transform.parent.gameObject.SetActive(true);
				nextIma.sprite = icons[nextBuildId];
			}
		}
	}


	/// <summary>
	/// Redraws only while the panel is active, so outside updates leave a hidden panel untouched.
	/// </summary>
	public void UpdateUI() {
		if (!gameObject.activeSelf) {
			return;
		}
		UpdateItems();
	}
}
