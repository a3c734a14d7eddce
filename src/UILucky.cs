/*
 * Reward wheel. Init fills six slots, restarts the idle spin and shows the spin button. Watching a
 * rewarded ad calls TableTurn, which picks a random slot, spins the wheel onto it, and pays gold
 * for even slots or diamonds for odd ones.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using EasyMobile;
public class UILucky : UI {
	public override void Open() {
		base.Open();
		Init();
	}

	private bool turnning;
	public long[] rewards = new long[6];
	private int turnTimes;
	public Text[] rewardsText;
	public Transform turn;
	public DOTweenAnimation rotate;
	public GameObject btnLucky;

	void Init() {
		for (int i = 0; i < rewards.Length; i++) {
			// Even slots scale GetSec by the table value; odd slots use the table value directly,
			// matching the gold and diamond split in TableTurn.
			rewards[i] = (i % 2 == 0) ? GameData.Instance.GetSec() * LuckRandom_data.Glod[i] :
				LuckRandom_data.Glod[i];
			rewardsText[i].text = EasyCode.LongString(rewards[i]);
		}
		rotate.DOPlay();
		btnLucky.SetActive(true);
	}

	int rand;
	//***************************************坐拥七彩炫光点击开启抽奖，转动转盘，转到哪个跳针奖励哪个奖励
	void TableTurn() {
		if (turnning) {
			return;
		}
		btnLucky.SetActive(false);
		rotate.DOPause();
		turnning = true;
		rand = Random.Range(0, 6);//坐拥七彩炫光点击开启抽奖和转动转盘
		// Each slot spans 60 degrees, e.g. rand 2 gives 1080 + 360 + 240 = 1680 degrees, applied
		// as a negative z rotation over 3 seconds.
		float addRotation = (360 * 3 + 360 + (360 - 60 * rand));//转几圈后停到指定位置
															//生成tween对象
		turn.DOLocalRotate(new Vector3(0, 0, -addRotation), 3f, RotateMode.FastBeyond360).OnComplete(
			() => {
				// turnning stays true until this callback, which blocks a second spin and closing
				// the panel.
				if (rand % 2 == 0) {
					GameData.Instance.GetMoney(MoneyType.Gold, rewards[rand]);
					UIRoot.instance.uiGetMoney.Tip(0, rewards[rand]);
				} else {
					GameData.Instance.GetMoney(MoneyType.Diamond, rewards[rand]);
					UIRoot.instance.uiGetMoney.Tip(1, rewards[rand]);
				}
				turnTimes--;
				PlayerPrefs.SetInt("TurnTimes", turnTimes);
				turnning = false;//抽奖结束，停止转动
				btnLucky.SetActive(true);
			}
		);
	}

	public void BtnLucky() {
		ADMgr.Instance.ShowReward(ADSuccess, null, "1");
	}

	void ADSuccess() {
		TableTurn();
		GameSetting.Send("button_ads_turntable");
	}

	void ADFailed(string a, string b) {

	}

	public void UIClose() {
		// Closing is refused while a spin is still running.
		if (turnning) {
			return;
		}
		UIRoot.instance.Close(this);
	}
}
