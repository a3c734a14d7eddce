/*
 * OpenUI shows the panel and schedules its close through EasyCode.DelayInvoke; StopAllCoroutines
 * first cancels any earlier pending close.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening;
using EasyMobile;
public class UILoading : UI {
	public void OpenUI() {
		UIRoot.instance.Open(this);
		StopAllCoroutines();
		StartCoroutine(EasyCode.DelayInvoke(()=> { UIRoot.instance.Close(this); },5));
	}

	public void CloseUI() {
		UIRoot.instance.Close(this);
	}

}
