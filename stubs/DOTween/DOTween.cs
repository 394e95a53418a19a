// Stand-in for the DOTween library: the tweens, settings and queries the game scripts use, run for real
// on the engine stand-in's frame loop. A tween takes its start value when it starts (after its delay).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only part of DOTween's list of eases exists in this stub.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InExpo, OutExpo, InCirc, OutCirc, InBack, OutBack }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public delegate void TweenCallback();

    public class Tween
    {
        internal object target;
        internal float duration, delay, waited, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool relative, speedBased, unscaled, started, paused, killed, completed;
        internal TweenCallback onComplete;
        /// <summary>Takes the start values when the tween starts and gives back the setter of its progress.</summary>
        internal Func<Tween, Action<float>> setup;
        Action<float> apply;

        public Tween Pause()
        {
            paused = true;
            return this;
        }

        public Tween Play()
        {
            paused = false;
            return this;
        }

        public bool IsPlaying() { return !killed && !completed && !paused; }

        public bool IsActive() { return !killed && !completed; }

        public void Kill(bool complete = false)
        {
            if (killed || completed) return;
            if (complete)
            {
                Advance(float.MaxValue);
                return;
            }
            killed = true;
        }

        /// <summary>A speed-based tween turns its speed into a duration once the distance is known.</summary>
        internal void DistanceIs(float distance)
        {
            if (speedBased) duration = duration > 0f ? distance / duration : 0f;
        }

        internal void Advance(float deltaTime)
        {
            if (!started)
            {
                waited += deltaTime;
                if (waited < delay) return;
                deltaTime = waited - delay;
                started = true;
                apply = setup(this);
            }
            elapsed += deltaTime;
            bool done = loops >= 0 && elapsed >= duration * loops;
            float t;
            if (duration <= 0f) t = 1f;
            else
            {
                float span = done ? duration * loops : elapsed;
                int loop = Math.Min((int)(span / duration), loops < 0 ? int.MaxValue : loops - 1);
                t = Math.Min((span - loop * duration) / duration, 1f);
                if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
            }
            apply(Evaluate(ease, t));
            if (!done) return;
            completed = true;
            if (onComplete != null)
            {
                try { onComplete(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        static float Evaluate(Ease ease, float t)
        {
            const float c1 = 1.70158f, c3 = c1 + 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI * 0.5f);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) * 0.5f;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) * 0.5f;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(2f - 2f * t, 3) * 0.5f;
                case Ease.InExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InCirc: return 1f - Mathf.Sqrt(Math.Max(0f, 1f - t * t));
                case Ease.OutCirc: return Mathf.Sqrt(Math.Max(0f, 1f - (t - 1f) * (t - 1f)));
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.OutBack: return 1f + c3 * (t - 1f) * (t - 1f) * (t - 1f) + c1 * (t - 1f) * (t - 1f);
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>True while the target has a tween that has not completed or been killed (paused ones too).</summary>
        public static bool IsTweening(object target)
        {
            foreach (Tween tween in tweens)
                if (tween.target == target && tween.IsActive()) return true;
            return false;
        }

        internal static Tweener Add(object target, float duration, Func<Tween, Action<float>> setup)
        {
            Tweener tween = new Tweener { target = target, duration = duration, setup = setup };
            tweens.Add(tween);
            return tween;
        }

        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
                if (tween.target == target && tween.IsActive())
                {
                    tween.Kill(complete);
                    count++;
                }
            return count;
        }

        internal static int Pause(object target)
        {
            int count = 0;
            foreach (Tween tween in tweens)
                if (tween.target == target && tween.IsActive())
                {
                    tween.paused = true;
                    count++;
                }
            return count;
        }

        internal static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.IsActive() || tween.paused) continue;
                // Safe mode: a tween whose target was destroyed ends quietly.
                if (tween.target is UnityEngine.Object obj && !obj)
                {
                    tween.killed = true;
                    continue;
                }
                tween.Advance(tween.unscaled ? unscaledDeltaTime : deltaTime);
            }
            tweens.RemoveAll(t => !t.IsActive());
        }

        internal static void Clear() { tweens.Clear(); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Float(object target, float duration, Func<float> get, Action<float> set, float end)
        {
            return DOTween.Add(target, duration, tw =>
            {
                float start = get();
                float to = tw.relative ? start + end : end;
                tw.DistanceIs(Math.Abs(to - start));
                return t => set(start + (to - start) * t);
            });
        }

        static Tweener Vector(object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            return DOTween.Add(target, duration, tw =>
            {
                Vector3 start = get();
                Vector3 to = tw.relative ? start + end : end;
                tw.DistanceIs((to - start).magnitude);
                return t => set(Vector3.LerpUnclamped(start, to, t));
            });
        }

        static Color WithAlpha(Color c, float a) { return new Color(c.r, c.g, c.b, a); }

        static Tweener Jump(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float jumpPower, int numJumps, float duration)
        {
            return DOTween.Add(target, duration, tw =>
            {
                Vector3 start = get();
                return t =>
                {
                    float p = t * Math.Max(numJumps, 1) % 1f;
                    set(Vector3.LerpUnclamped(start, end, t) + new Vector3(0f, jumpPower * 4f * p * (1f - p), 0f));
                };
            });
        }

        static Vector3 Shake(Vector3 strength, float t, bool fadeOut)
        {
            float fade = fadeOut ? 1f - t : (t >= 1f ? 0f : 1f);
            return new Vector3(UnityEngine.Random.Range(-1f, 1f) * strength.x, UnityEngine.Random.Range(-1f, 1f) * strength.y, UnityEngine.Random.Range(-1f, 1f) * strength.z) * fade;
        }

        /// <summary>
        /// The snapping argument is ignored here and in every other shortcut of this stub, while
        /// DOTween rounds the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, duration, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Float(target, duration, () => target.localScale.x, x => target.localScale = new Vector3(x, target.localScale.y, target.localScale.z), endValue);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Float(target, duration, () => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue);
        }

        /// <summary>
        /// DOTween's DOJump returns a Sequence; this stub returns a single Tweener that adds a
        /// parabolic rise of at most jumpPower to a straight move, once for each jump.
        /// </summary>
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return Jump(target, () => target.position, v => target.position = v, endValue, jumpPower, numJumps, duration);
        }

        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return Jump(target, () => target.localPosition, v => target.localPosition = v, endValue, jumpPower, numJumps, duration);
        }

        /// <summary>
        /// In this stub DORotate turns localRotation, while DOTween's DORotate turns the world
        /// rotation. LocalAxisAdd multiplies the growing Euler turn onto the start rotation. Every
        /// other mode, FastBeyond360 and WorldAxisAdd included, takes the shortest slerp as Fast
        /// does, so turns of more than 360 degrees are lost.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(target, duration, tw =>
            {
                Quaternion start = target.localRotation;
                if (mode == RotateMode.LocalAxisAdd) return t => target.localRotation = start * Quaternion.Euler(endValue * t);
                Quaternion to = Quaternion.Euler(endValue);
                return t => target.localRotation = Quaternion.Slerp(start, to, t);
            });
        }

        /// <summary>
        /// This stub ignores vibrato and randomness, which DOTween uses to shape the shake. Instead
        /// it draws a fresh random offset in x and y on every frame, shrinking linearly to zero
        /// when fadeOut is true.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return DOTween.Add(target, duration, tw =>
            {
                Vector3 start = target.localPosition;
                return t => target.localPosition = start + Shake(new Vector3(strength, strength, 0f), t, fadeOut);
            });
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return DOTween.Add(target, duration, tw =>
            {
                Quaternion start = target.localRotation;
                return t => target.localRotation = start * Quaternion.Euler(Shake(strength, t, fadeOut));
            });
        }

        public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return DOTween.Add(target, duration, tw =>
            {
                Vector3 start = target.localScale;
                return t => target.localScale = start + Shake(strength, t, fadeOut);
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, duration, () => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Float(target, duration, () => target.color.a, a => target.color = WithAlpha(target.color, a), endValue);
        }

        /// <summary>
        /// SetRelative has no effect on this tween in this stub, while DOTween adds a relative end
        /// color to the start color.
        /// </summary>
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return DOTween.Add(target, duration, tw =>
            {
                Color start = target.color;
                return t => target.color = Color.LerpUnclamped(start, endValue, t);
            });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Float(target, duration, () => target.color.a, a => target.color = WithAlpha(target.color, a), endValue);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return Float(target, duration, () => target.fillAmount, f => target.fillAmount = f, endValue);
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return Float(target, duration, () => target.orthographicSize, s => target.orthographicSize = s, endValue);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return Float(target, duration, () => target.volume, v => target.volume = v, endValue);
        }

        /// <summary>Kills the target's tweens; with complete they jump to their end first.</summary>
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }

        public static int DOPause(this Component target) { return DOTween.Pause(target); }
    }
}
