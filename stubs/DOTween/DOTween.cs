// Stand-in for the DOTween tweening library (namespace DG.Tweening): tweens of a float run on game time, one step a
// frame, and call OnComplete at their end (a rotation starts from the angles read as 0..360, as Unity reads them,
// and a Fast one takes the shortest way, within half a turn each axis); DOTweenAnimation keeps only whether its
// looping tween plays.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
    public delegate void TweenCallback();

    public enum RotateMode { Fast, FastBeyond360 }

    public class Tween
    {
        internal bool playing;
        public bool IsPlaying() => playing;
        public void Kill() { playing = false; DOTween.tweens.Remove(this as Tweener); }
    }

    public class Tweener : Tween
    {
        internal float from, to, duration, elapsed;
        internal DOSetter<float> setter;
        internal TweenCallback onComplete;

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal bool Step(float dt)
        {
            elapsed += dt;
            float t = duration <= 0 ? 1 : System.Math.Min(1, elapsed / duration);
            // Progress here is linear in t, but real DOTween eases with OutQuad by default, so
            // values in mid-tween differ while the start and end values match.
            setter(from + (to - from) * t);
            if (t < 1) return false;
            playing = false;
            onComplete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        internal static List<Tweener> tweens = new List<Tweener>();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            // No ease, delay or loop can be set on these tweens, unlike DOTween's; the first step
            // comes with the next Host.Frame.
            var t = new Tweener { from = getter(), to = endValue, duration = duration, setter = setter, playing = true };
            tweens.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (Tweener t in tweens.ToArray())
                if (tweens.Contains(t) && t.Step(dt)) tweens.Remove(t);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 e = target.localEulerAngles;
            Vector3 start = new Vector3(Turn(e.x), Turn(e.y), Turn(e.z));
            if (mode == RotateMode.Fast)
                endValue = start + new Vector3(Shortest(endValue.x - start.x), Shortest(endValue.y - start.y), Shortest(endValue.z - start.z));
            return DOTween.To(() => 0, t => target.localEulerAngles = start + (endValue - start) * t, 1, duration);
        }

        static float Turn(float angle) => (angle % 360 + 360) % 360;
        static float Shortest(float angle) => Turn(angle + 180) - 180;

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            DOTween.To(() => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration);
    }

    public class DOTweenAnimation : MonoBehaviour
    {
        public Tween tween = new Tween();
        public void DOPlay() => tween.playing = true;
        public void DOPause() => tween.playing = false;
    }
}
