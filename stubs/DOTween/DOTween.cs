// Stand-in for DOTween (DG.Tweening): the shortcut methods the game calls start a tween that the
// Unity stand-in's frame loop advances. The value runs from where it was to the target over the
// duration (easing stays linear), Yoyo loops run it back and forth, OnComplete's callback runs once
// at the end, and a tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuart, OutCirc, OutBounce, InBack }

    public enum LoopType { Yoyo }

    public enum RotateMode { FastBeyond360 }

    public delegate void TweenCallback();

    public class Tweener
    {
        static readonly List<Tweener> running = new List<Tweener>();

        static Tweener() { StandIn.Tick += StepAll; }

        readonly UnityEngine.Object target;
        readonly Action<Vector3> set;
        readonly Vector3 from, to;
        readonly float duration;
        float elapsed;
        int loops = 1;
        TweenCallback onComplete;

        internal Tweener(UnityEngine.Object target, Vector3 from, Vector3 to, float duration, Action<Vector3> set)
        {
            this.target = target;
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.set = set;
            running.Add(this);
        }

        /// <summary>
        /// In this stub, the ease argument is ignored and motion stays linear, unlike DOTween,
        /// which shapes the tween with the chosen ease curve.
        /// </summary>
        public Tweener SetEase(Ease ease) { return this; }

        /// <summary>
        /// In DOTween, loops of -1 means loop forever. In this stub, the total time becomes
        /// negative, so the tween jumps to its target and calls OnComplete on its first step.
        /// </summary>
        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        static void StepAll()
        {
            foreach (Tweener t in running.ToArray())
                if (!t.Step(Time.deltaTime)) running.Remove(t);
        }

        bool Step(float dt)
        {
            if (target == null) return false;
            elapsed += dt;
            float total = duration * loops;
            if (duration <= 0 || elapsed >= total)
            {
                set(loops % 2 == 0 ? from : to);
                onComplete?.Invoke();
                return false;
            }
            int lap = (int)(elapsed / duration);
            float f = elapsed / duration - lap;
            if (lap % 2 == 1) f = 1 - f;
            set(from + (to - from) * f);
            return true;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 to, float duration)
        {
            return new Tweener(t, t.position, to, duration, v => t.position = v);
        }

        public static Tweener DOMoveX(this Transform t, float to, float duration)
        {
            return new Tweener(t, t.position, new Vector3(to, t.position.y, t.position.z), duration, v => t.position = new Vector3(v.x, t.position.y, t.position.z));
        }

        public static Tweener DOMoveY(this Transform t, float to, float duration)
        {
            return new Tweener(t, t.position, new Vector3(t.position.x, to, t.position.z), duration, v => t.position = new Vector3(t.position.x, v.y, t.position.z));
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration)
        {
            return new Tweener(t, t.localPosition, to, duration, v => t.localPosition = v);
        }

        public static Tweener DOScale(this Transform t, Vector3 to, float duration)
        {
            return new Tweener(t, t.localScale, to, duration, v => t.localScale = v);
        }

        public static Tweener DOScale(this Transform t, float to, float duration)
        {
            return t.DOScale(new Vector3(to, to, to), duration);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 to, float duration, RotateMode mode)
        {
            return new Tweener(t, t.localEulerAngles, to, duration, v => t.localEulerAngles = v);
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 to, float duration)
        {
            return new Tweener(t, t.anchoredPosition, to, duration, v => t.anchoredPosition = v);
        }

        public static Tweener DOAnchorPosY(this RectTransform t, float to, float duration)
        {
            return new Tweener(t, t.anchoredPosition, new Vector2(t.anchoredPosition.x, to), duration, v => t.anchoredPosition = new Vector2(t.anchoredPosition.x, v.y));
        }
    }
}
