/*
 * Plays a floating money pop: the sprite rises 2 units over 1 s, flips by squashing its width to 0
 * and back twice, then fades out and deactivates its object.
 */
using UnityEngine;
using DG.Tweening;

public class MoneyPlus : MonoBehaviour
{
    public SpriteObject ownSpriteObject;

    public void Activate(Vector2 _position)
    {
        ownSpriteObject.ownTransform.position = _position;

        ownSpriteObject.ownTransform.DOMoveY(2f, 1f)
        .SetRelative(true)
        .SetEase(Ease.OutQuad);
        // Opacity is reset because every run ends faded out.
        ownSpriteObject.ownSpriteRenderer.color = new Color(1f, 1f, 1f, 1f);
        ownSpriteObject.ownSpriteRenderer.DOFade(0f, 0.2f)
        .SetDelay(1.1f)
        .SetEase(Ease.OutQuad)
        .OnComplete(() => {
            gameObject.SetActive(false);
        });

        ownSpriteObject.ownTransform.localScale = Vector3.one;
        // Four 0.25 s yoyo loops end back at full width after 1 s.
        ownSpriteObject.ownTransform.DOScaleX(0f, 0.25f)
        .SetEase(Ease.InExpo)
        .SetLoops(4, LoopType.Yoyo);
    }
}
