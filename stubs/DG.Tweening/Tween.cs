// Stands in for DOTween's tweens: a value moves linearly over its duration, one step a frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Action<float> _apply;
        internal float _duration;
        internal float _elapsed;
        internal TweenCallback _onComplete;
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween._onComplete = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return TweenRunner.Add(new Tweener(), duration, t => target.localScale = Vector3.Lerp(start, endValue, t));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Snapping is ignored here, whereas in DOTween true rounds the moved value to whole
        /// numbers.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = target.localPosition.x;
            return TweenRunner.Add(new Tweener(), duration, t =>
            {
                Vector3 position = target.localPosition;
                position.x = Mathf.Lerp(start, endValue, t);
                target.localPosition = position;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = target.localPosition.y;
            return TweenRunner.Add(new Tweener(), duration, t =>
            {
                Vector3 position = target.localPosition;
                position.y = Mathf.Lerp(start, endValue, t);
                target.localPosition = position;
            });
        }
    }

    // The UI shortcuts.
    public static class ShortcutExtensions46
    {
        /// <summary>
        /// As in the other shortcuts, snapping is ignored here.
        /// </summary>
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float start = target.anchoredPosition.x;
            return TweenRunner.Add(new Tweener(), duration, t => target.anchoredPosition = new Vector2(Mathf.Lerp(start, endValue, t), target.anchoredPosition.y));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float start = target.anchoredPosition.y;
            return TweenRunner.Add(new Tweener(), duration, t => target.anchoredPosition = new Vector2(target.anchoredPosition.x, Mathf.Lerp(start, endValue, t)));
        }
    }

    public static class DOTween
    {
        // Tweens any float through its getter and setter; the start is read when the tween is made.
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = getter();
            return TweenRunner.Add(new Tweener(), duration, t => setter(Mathf.Lerp(start, endValue, t)));
        }
    }

    /// <summary>
    /// Steps the running tweens in its Update; created on the first tween and kept across scenes.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static TweenRunner _instance;

        internal static T Add<T>(T tween, float duration, Action<float> apply) where T : Tween
        {
            if (_instance == null)
            {
                // A runner gone means the engine was reset: the tweens of the old objects go with it.
                _tweens.Clear();
                _instance = new GameObject("[DOTween]").AddComponent<TweenRunner>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            tween._duration = duration;
            tween._apply = apply;
            _tweens.Add(tween);
            return tween;
        }

        private void Update()
        {
            foreach (Tween tween in _tweens.ToArray())
            {
                tween._elapsed += Time.deltaTime;
                bool done = tween._elapsed >= tween._duration;
                // The fraction is applied linearly here, whereas DOTween by default eases tweens
                // with OutQuad.
                tween._apply(done ? 1f : tween._elapsed / tween._duration);
                if (done)
                {
                    _tweens.Remove(tween);
                    if (tween._onComplete != null)
                    {
                        tween._onComplete();
                    }
                }
            }
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
