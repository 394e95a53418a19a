/*
 * Grows a button to 1.1 while it is pressed and shrinks it back on release, with short tweens that
 * run on unscaled time.
 */
using UnityEngine;
using DG.Tweening;

public class ButtonScaleAction : MonoBehaviour
{
    Transform ownTransform;
    bool isDown;

    void Awake ()
    {
        ownTransform = transform;
        isDown = false;
    }

    public void OnButtonDown ()
    {
        // Snapping the start scale first makes each tween begin from a known value, even if the
        // previous one was cut short.
        ownTransform.localScale = Vector3.one;
        // SetUpdate(true) lets the tween run on unscaled time, independent of the time scale.
        ownTransform.DOScale (1.1f, 0.1f).SetEase (Ease.OutQuad).SetUpdate (true);
        isDown = true;
    }

    public void OnButtonUp ()
    {
        ownTransform.localScale = Vector3.one * 1.1f;
        ownTransform.DOScale (1f, 0.1f).SetEase (Ease.InQuad).SetUpdate (true);
        isDown = false;
    }
}
