/*
 * Plays a frame-by-frame sprite animation at the given point, then fades the sprite to transparent
 * over one second and deactivates the object. Activate resets the colour to opaque white before
 * the coroutine starts, so an alpha left at zero by an earlier fade does not hide the effect.
 */
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class BossEffect : Effect
{
    public List<Sprite> animationSpriteList;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Activate(Vector2 _pos, Sprite _sprite)
    {
        base.Activate(_pos, _sprite);
        ownSpriteObject.ownSpriteRenderer.color = Color.white;
        StartCoroutine(Animation());
    }

    IEnumerator Animation()
    {
        // Each frame shows for 0.1 seconds. The list needs at least one sprite. With 5 frames, the
        // animation runs about 0.5 seconds before the fade starts.
        WaitForSeconds waitSec = new WaitForSeconds(0.1f);
        int nowAni = 0;
        ownSpriteObject.ownSpriteRenderer.sprite = animationSpriteList[0];
        while (true)
        {
            yield return waitSec;

            nowAni++;
            // The last frame also gets its wait before the loop exits.
            if (nowAni >= animationSpriteList.Count)
                break;

            ownSpriteObject.ownSpriteRenderer.sprite = animationSpriteList[nowAni];
        }

        ownSpriteObject.ownSpriteRenderer.DOFade(0, 1).SetEase(Ease.OutQuad).
            OnComplete(()=> 
            {
                gameObject.SetActive(false);
            });
    }
}
