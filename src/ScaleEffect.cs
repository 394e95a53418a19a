/*
 * Grows the sprite from zero to full scale in 0.1 seconds with opaque white colour, then shrinks
 * it and fades it out together over 0.5 seconds before deactivating.
 */
using DG.Tweening;
using UnityEngine;

public class ScaleEffect : Effect
{
    public override void Awake()
    {
        base.Awake();
    }

    public override void Activate(Vector2 _pos, Sprite _sprite)
    {       
        base.Activate(_pos,_sprite);

        ownSpriteObject.ownTransform.localScale = Vector3.zero;
        ownSpriteObject.ownSpriteRenderer.color = Color.white;
        ownSpriteObject.ownTransform.DOScale(1, 0.1f).SetEase(Ease.InCubic).OnComplete(()=> 
        {
            ownSpriteObject.ownTransform.DOScale(0, 0.5f).SetEase(Ease.InQuad);          
            // Deactivation is tied to the fade. The shrink has the same length, so both finish
            // together.
            ownSpriteObject.ownSpriteRenderer.DOFade(0, 0.5f).OnComplete(() => 
            {
                gameObject.SetActive(false);
            });
        });
    }
}
