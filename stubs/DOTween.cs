// Stand-in for DOTween (DG.Tweening): a small working replacement with only the calls the game
// makes. Tweens are linear, run on engine time and are advanced every frame by a hidden
// MonoBehaviour that the first tween of a scene creates.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Yoyo }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal bool yoyo;
        internal Action<float> setter;
        internal Action onComplete;

        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            yoyo = loopType == LoopType.Yoyo;
            return this;
        }

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        // Moves the tween on by dt and tells whether it has reached its end.
        internal bool Advance(float dt)
        {
            elapsed = Math.Min(elapsed + dt, duration * loops);
            int loop = Math.Min((int)(elapsed / duration), loops - 1);
            float f = (elapsed - loop * duration) / duration;
            setter?.Invoke(yoyo && loop % 2 == 1 ? 1 - f : f);
            return elapsed >= duration * loops;
        }

        internal void Complete()
        {
            DOTween.tweens.Remove(this);
            onComplete?.Invoke();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new();
        static TweenRunner runner;

        internal static Tween Add(object target, float duration, Action<float> setter)
        {
            if (runner == null)
            {
                // A new scene: tweens of the old one are dropped.
                tweens.Clear();
                runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            var tween = new Tween { target = target, duration = duration, setter = setter };
            tweens.Add(tween);
            return tween;
        }
    }

    class TweenRunner : MonoBehaviour
    {
        void Update()
        {
            foreach (var tween in DOTween.tweens.ToArray())
            {
                if (!DOTween.tweens.Contains(tween)) continue;
                if (tween.target is UnityEngine.Object o && o == null) DOTween.tweens.Remove(tween);
                else if (tween.Advance(Time.deltaTime)) tween.Complete();
            }
        }
    }

    public static class DOVirtual
    {
        public static Tween Float(float from, float to, float duration, Action<float> onVirtualUpdate) => DOTween.Add(null, duration, f => onVirtualUpdate(from + (to - from) * f));

        public static Tween DelayedCall(float delay, Action callback) => DOTween.Add(null, delay, null).OnComplete(callback);
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            var from = target.localScale;
            return DOTween.Add(target, duration, f => target.localScale = from + (new Vector3(endValue, endValue, endValue) - from) * f);
        }

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = target.alpha;
            return DOTween.Add(target, duration, f => target.alpha = from + (endValue - from) * f);
        }

        /// <summary>
        /// Kills the target's tweens; with complete they are first set to their end and their
        /// OnComplete runs.
        /// </summary>
        public static void DOKill(this Component target, bool complete = false)
        {
            foreach (var tween in DOTween.tweens.ToArray())
            {
                if (tween.target != (object)target) continue;
                DOTween.tweens.Remove(tween);
                if (complete)
                {
                    tween.Advance(float.MaxValue);
                    tween.Complete();
                }
            }
        }
    }
}
