/*
 * Shows and upgrades one base building chosen by buildingId. Init stores the index and moves the
 * land view to that building; Open, the browse buttons and UpdateUI redraw through UpdateItems.
 * UpdateItems reads the level from GameData and the values from House_data. BtnLevelUp checks the
 * level cap and gold, then charges; GuideLevelUp skips both checks. Either way the panel is
 * refreshed, task progress is reported and resource assignment is recomputed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening;
using EasyMobile;
public class UIHouse : UI {
	public ShipItem item;
	public Text tittle;
	public int buildingId;
	public Sprite[] icons;
	public override void Open() {
		base.Open();
		UpdateItems();
	}

	public void Init(int _buildingId) {
		buildingId = _buildingId;
		LandMgr.instance.MoveToBaseIndex(buildingId);
	}

	public void BtnLevelUp() {
		int level = GameData.Instance.baseBuildingLevel[buildingId];
		// Caps per building: 0 stops at level 9, 1 at 12, 2 at 41, and the rest at houseLevelMax -
		// 1. UpdateItems repeats the same caps for its Max display, so they must change together.
		if (buildingId == 0) {
			if (level >= 9) {
				return;
			}
		} else if (buildingId == 1) {
			if (level >= 12) {//12 集装箱
				return;
			}
		} else if (buildingId == 2) {
			if (level >= 41) {//41 码头
				return;
			}
		} else if (level >= GameData.houseLevelMax - 1) {
			return;
		}
		long price = House_data.price[buildingId, level];
		if (!GameData.Instance.GetMoneyEnough(MoneyType.Gold, price)) {
			UIRoot.instance.uiTip.Tip(69);
			return;
		}
		GameData.Instance.GetMoney(MoneyType.Gold, -price);
		GameData.Instance.BaseBuildingLevelUp(buildingId);
		UpdateItems();
		UIRoot.instance.uiTask.Get(TaskType.houseLevelUp, 1);
		// level holds the value from before the upgrade, so level + 1 reports the new level.
		UIRoot.instance.uiTask.Get(TaskType.houseLevel, level + 1, buildingId);
		LandResourceMgr.Instance.UpdateAssigned();
	}

	public void GuideLevelUp() {
		int level = GameData.Instance.baseBuildingLevel[buildingId];
		GameData.Instance.BaseBuildingLevelUp(buildingId);
		UpdateItems();
		UIRoot.instance.uiTask.Get(TaskType.houseLevelUp, 1);
		UIRoot.instance.uiTask.Get(TaskType.houseLevel, level + 1, buildingId);
		LandResourceMgr.Instance.UpdateAssigned();
	}

	void UpdateItems() {
		tittle.text = LanguageMgr.Instance.GetById(House_data.name[buildingId]);
		int level = GameData.Instance.baseBuildingLevel[buildingId];
		string msg = LanguageMgr.Instance.GetById(House_data.title[buildingId]);
		string path = LanguageMgr.Instance.GetById(House_data.nextName[buildingId]);
		item.level.text = (level + 1) + string.Empty;
		item.icon.sprite = icons[buildingId];
		// The localised template must contain '_': the text before and after it wraps the current
		// value.
		item.number.text = msg.Split('_')[0] + House_data.value[buildingId, level].ToString() + msg.Split('_')[1];
		bool isMaxLevel = false;
		if (buildingId == 0) {
			isMaxLevel = level >= 9;
		}else if (buildingId == 1) {
			isMaxLevel = level >= 12;
		}else if (buildingId == 2) {
			isMaxLevel = level >= 41;
		}else {
			isMaxLevel = level >= GameData.houseLevelMax - 1;
		}
		if (isMaxLevel) {
			item.desc.text = path.Split('_')[0] + "???" + path.Split('_')[1];
			item.needMoney.text = "Max";
			item.levelBG.material = MatMgr.Instance.mats[0];
		} else {
			// Shows the gain to the next level, e.g. a value of 10 now and 15 next gives "5".
			float addValue = House_data.value[buildingId, level + 1] - House_data.value[buildingId, level];
			string addStr = addValue.ToString();
			string nextValue = path.Split('_')[0] + addStr + path.Split('_')[1];
			item.desc.text = nextValue;
			item.needMoney.text = EasyCode.LongString(House_data.price[buildingId,level] );
			long price = House_data.price[buildingId,level];
			bool isEnough = GameData.Instance.GetMoneyEnough(MoneyType.Gold, price);
			// A null material keeps the normal look; a shortage of gold swaps in the gray
			// material.
			if (isEnough) {
				item.levelBG.material = null;
			}else {
				item.levelBG.material = MatMgr.Instance.mats[0];
			}
		}
	}

	public void BtnLeft() {
		// Wraps around, so stepping left from 0 lands on the last baseHouse index.
		buildingId--;
		if (buildingId < 0) {
			buildingId = LandMgr.instance.baseHouse.Length - 1;
		}
		Init(buildingId);
		UpdateItems();
	}

	public void BtnRight() {
		buildingId++;
		if (buildingId > LandMgr.instance.baseHouse.Length - 1) {
			buildingId = 0;
		}
		Init(buildingId);
		UpdateItems();
	}

	public void UpdateUI() {
		if (!gameObject.activeSelf) {
			return;
		}
		UpdateItems();
	}
}
