/*
 * Animates UI through DOTween with a short scale pulse, a Text that counts between two numbers,
 * and an Image fill. A static dictionary keeps one running counter per Text, so a new count on
 * that Text kills the old tween first, and completion removes the entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public static class Tween
{
    private static readonly Dictionary<Text, Tweener> counts = new Dictionary<Text, Tweener>();

    public static void TweenBoard(Transform transform, int type)
    {
        float t = 0;
        DOTween.To(() => t, v =>
        {
            t = v;
            // The scale peaks at 1.1 when v is 0.5 and falls back to 1 at both ends; at v 0.25 it
            // is 1 + 0.1 * 0.5 = 1.05.
            float scale = 1 + 0.1f * (1 - Math.Abs(2 * v - 1));
            transform.localScale = new Vector3(scale, scale, scale);
        }, 1f, 0.2f).OnComplete(() => transform.localScale = Vector3.one);
    }

    public static void TextNum(Text text, long from, long to, float seconds)
    {
        Tweener old;
        if (counts.TryGetValue(text, out old))
        {
            old.Kill();
        }
        text.text = EasyCode.LongString(from);
        float t = 0;
        Tweener tween = DOTween.To(() => t, v =>
        {
            t = v;
            // The difference is taken in double so that to - from cannot overflow long; counting
            // from 100 to 300 shows 200 at v 0.5.
            text.text = EasyCode.LongString(from + (long)(((double)to - from) * v));
        }, 1f, seconds);
        tween.OnComplete(() =>
        {
            text.text = EasyCode.LongString(to);
            counts.Remove(text);
        });
        counts[text] = tween;
    }

    public static void ImageFillAmount(Image image, float to, float seconds)
    {
        DOTween.To(() => image.fillAmount, v => image.fillAmount = v, to, seconds);
    }
}
