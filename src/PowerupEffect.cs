/*
 * Pops the sprite in from zero scale and full transparency to full size and opacity over 0.1
 * seconds. It then holds for 0.2 seconds, fades out over 0.1 seconds and deactivates.
 */
using DG.Tweening;
using UnityEngine;

public class PowerupEffect : Effect
{
    public override void Awake()
    {
        base.Awake();
    }

    public override void Activate(Vector2 _pos, Sprite _sprite)
    {
        base.Activate(_pos, _sprite);

        ownSpriteObject.ownSpriteRenderer.color = new Color(1, 1, 1, 0);
        // Scale and alpha start at zero so the pop-in begins from nothing even on reuse.
        ownSpriteObject.ownTransform.localScale = Vector3.zero;

        ownSpriteObject.ownTransform.DOScale(1, 0.1f).SetEase(Ease.InQuad);
        ownSpriteObject.ownSpriteRenderer.DOFade(1, 0.1f).SetEase(Ease.InQuad).OnComplete(()=> 
        {
            // This starts when the fade-in completes, so the 0.2-second hold counts from full
            // opacity. The scale stays at 1 afterwards.
            ownSpriteObject.ownSpriteRenderer.DOFade(0, 0.1f).SetDelay(0.2f).SetEase(Ease.InQuad).OnComplete(()=> 
            {
                gameObject.SetActive(false);
            });
        });
    }
}
