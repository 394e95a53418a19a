/*
 * Plays a sprite-frame animation at the given point, then fades out over one second and
 * deactivates. Activate restores opaque white so an earlier fade does not hide it.
 */
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class TankEffect : Effect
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
        WaitForSeconds waitSec = new WaitForSeconds(0.1f);
        int nowAni = 0;
        // No frame is set before the first wait. The passed sprite shows for the first 0.1
        // seconds, and list index 0 is never displayed. For example, 4 sprites show indices 1 to
        // 3.
        while (true)
        {
            yield return waitSec;

            nowAni++;
            if (nowAni >= animationSpriteList.Count)
                break;

            ownSpriteObject.ownSpriteRenderer.sprite = animationSpriteList[nowAni];
        }

        ownSpriteObject.ownSpriteRenderer.DOFade(0, 1).SetEase(Ease.OutQuad).OnComplete(()=> 
        {
            gameObject.SetActive(false);
        });
    }
}
