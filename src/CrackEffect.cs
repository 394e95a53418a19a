/*
 * Flashes two child sprites in sequence at the given point and ignores the passed sprite. Each
 * fades from transparent to opaque and back over 0.4 seconds, with the second starting 0.2 seconds
 * later.
 */
using DG.Tweening;
using UnityEngine;

public class CrackEffect : Effect
{
    public SpriteObject spriteobject_0;
    public SpriteObject spriteobject_1;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Activate(Vector2 _pos, Sprite _sprite)
    {
        // The depth is set equal to y, without the base class's 0.1 offset.
        ownSpriteObject.ownTransform.position = new Vector3(_pos.x, _pos.y, _pos.y);
        
        spriteobject_0.ownSpriteRenderer.color = new Color(1, 1, 1, 0);
        spriteobject_0.ownSpriteRenderer.DOFade(1, 0.2f).SetLoops(2, LoopType.Yoyo);

        spriteobject_1.ownSpriteRenderer.color = new Color(1, 1, 1, 0);
        // The second flash ends at 0.6 seconds, after the first flash ends at 0.4, so deactivating
        // here waits for both.
        spriteobject_1.ownSpriteRenderer.DOFade(1, 0.2f).SetDelay(0.2f).SetLoops(2, LoopType.Yoyo).OnComplete(()=> 
        {
            gameObject.SetActive(false);
        });
    }
}
