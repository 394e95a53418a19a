/*
 * Plays a sprite-frame animation at the given point at 0.1 seconds per frame, then fades out over
 * 0.2 seconds and deactivates. Activate restores opaque white first so a previous fade does not
 * leave it invisible.
 */
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class FireEffect : Effect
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
        WaitForSeconds waitForSeconds = new WaitForSeconds(0.1f);
        int nowAni = 0;
        // Frame 0 shows immediately. Each later index is shown after a wait, so N frames take N
        // waits.
        ownSpriteObject.ownSpriteRenderer.sprite = animationSpriteList[0];
        while (true)
        {
            yield return waitForSeconds;

            nowAni++;
            if (nowAni >= animationSpriteList.Count) 
                break;

            ownSpriteObject.ownSpriteRenderer.sprite = animationSpriteList[nowAni];
        }

        // This fade is linear and short, unlike the one-second eased fades in similar effects.
        ownSpriteObject.ownSpriteRenderer.DOFade(0, 0.2f).OnComplete(()=>{ gameObject.SetActive(false); });
    }
}
