/*
 * Shows a fading range marker on a target or at a world point, blinking it for a given time and
 * then hiding it. Both overloads set depth from height, reset scale and full alpha, and end in the
 * same timed blink.
 */
using UnityEngine;
using DG.Tweening;

public class AttackRange : MonoBehaviour
{
    public SpriteObject ownSpriteObject;

    /// <summary>
    /// Parents the marker to the target, so it follows the target while it blinks.
    /// </summary>
    public void Activate (Transform _target, float _scale, float _sec, Vector2 _add)
    {
        ownSpriteObject.ownTransform.SetParent (_target);
        ownSpriteObject.ownTransform.localPosition = Vector3.zero + (Vector3)_add;

        // Copies world y into z so depth follows height on screen.
        ownSpriteObject.ownTransform.position = new Vector3 (ownSpriteObject.ownTransform.position.x, ownSpriteObject.ownTransform.position.y, ownSpriteObject.ownTransform.position.y);

        ownSpriteObject.ownTransform.localScale = Vector3.one * _scale;
        ownSpriteObject.ownSpriteRenderer.color = new Color (1f, 1f, 1f, 1f);

        // Each 0.2 s fade is one yoyo loop, with at least two loops. For example, _sec 1 gives 5
        // loops (1 s) and _sec 0.3 gives 2 loops (0.4 s).
        ownSpriteObject.ownSpriteRenderer.DOFade (0f, 0.2f).SetLoops ((int)Mathf.Max ((int)(_sec / 0.2f), 2), LoopType.Yoyo).OnComplete (delegate
        {
            gameObject.SetActive (false);
        });
    }

    public void Activate (Vector3 _position, float _scale, float _sec)
    {
        // The parent is left as it is; the world position below fixes the placement.
        ownSpriteObject.ownTransform.localPosition = Vector3.zero;
        ownSpriteObject.ownTransform.position = new Vector3 (_position.x, _position.y, _position.y);
        ownSpriteObject.ownTransform.localScale = Vector3.one * _scale;
        ownSpriteObject.ownSpriteRenderer.color = new Color (1f, 1f, 1f, 1f);

        ownSpriteObject.ownSpriteRenderer.DOFade (0f, 0.2f).SetLoops ((int)Mathf.Max ((int)(_sec / 0.2f), 2), LoopType.Yoyo).OnComplete (delegate
        {
            gameObject.SetActive (false);
        });
    }
}
