/*
 * Flashes two child sprites in sequence at the given point. Awake caches only the transform, so
 * the root needs no SpriteRenderer.
 */
using DG.Tweening;
using UnityEngine;

public class MiniBossEffect : Effect
{
    public SpriteObject spriteobject_0;
    public SpriteObject spriteobject_1;

    public override void Awake()
    {
        ownSpriteObject = new SpriteObject();
        ownSpriteObject.ownTransform = transform;
    }

    public override void Activate(Vector2 _pos, Sprite _sprite)
    {
        // The depth is set equal to y.
        ownSpriteObject.ownTransform.position = new Vector3(_pos.x, _pos.y, _pos.y);

        spriteobject_0.ownSpriteRenderer.color = new Color(1,1,1,0);
        spriteobject_0.ownSpriteRenderer.DOFade(1, 0.2f).SetLoops(2, LoopType.Yoyo);

        spriteobject_1.ownSpriteRenderer.color = new Color(1, 1, 1, 0);
        // This flash starts at 0.2 seconds and its two 0.2-second legs end at 0.6, after the first
        // flash ends at 0.4. Deactivating here therefore waits for both.
        spriteobject_1.ownSpriteRenderer.DOFade(1, 0.2f).SetDelay(0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(()=> 
        {
            gameObject.SetActive(false);
        });
    }
}
