// Stand-in for DOTween: the Transform tweens the scripts call, advanced by the engine's frame loop.
using UnityEngine;

namespace DG.Tweening;

public static class ShortcutExtensions
{
    public static void DOScale(this Transform target, Vector3 endValue, float duration)
    {
        var from = target.localScale;
        Tween(target, duration, k => target.localScale = from + (endValue - from) * k);
    }

    public static void DOScale(this Transform target, float endValue, float duration) => target.DOScale(Vector3.one * endValue, duration);

    public static void DOScaleY(this Transform target, float endValue, float duration)
    {
        float from = target.localScale.y;
        Tween(target, duration, k => target.localScale.y = from + (endValue - from) * k);
    }

    public static void DOMoveY(this Transform target, float endValue, float duration)
    {
        float from = target.position.y;
        Tween(target, duration, k => target.position.y = from + (endValue - from) * k);
    }

    /// <summary>
    /// Here randomness and fadeOut are ignored and every axis follows the same sine wave, unlike
    /// DOTween, which shakes in random directions and can fade out.
    /// </summary>
    public static void DOShakeRotation(this Transform target, float duration, float strength, int vibrato, float randomness, bool fadeOut)
    {
        var from = target.localRotation.eulerAngles;
        Tween(target, duration, k => target.localRotation = Quaternion.Euler(from + Vector3.one * Shake(strength, vibrato, k)));
    }

    public static void DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness, bool fadeOut)
    {
        var from = target.localScale;
        Tween(target, duration, k => target.localScale = from + Vector3.one * Shake(strength, vibrato, k));
    }

    static float Shake(float strength, int vibrato, float k) => k < 1 ? strength * (float)System.Math.Sin(2 * System.Math.PI * vibrato * k) : 0;

    /// <summary>
    /// Progress is linear in time here, unlike DOTween, whose default ease is OutQuad.
    /// </summary>
    static void Tween(Transform target, float duration, System.Action<float> apply)
    {
        float start = Engine.time;
        Engine.running.Add(() =>
        {
            if (target == null)
            {
                return false;
            }
            float k = duration > 0 ? System.Math.Min((Engine.time - start) / duration, 1) : 1;
            apply(k);
            return k < 1;
        });
    }
}
