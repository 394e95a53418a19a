/*
 * Plays a sprite-frame animation three units above the given point. It fades in over 0.2 seconds
 * as the frames start, and after the last frame it fades out over 0.5 seconds and deactivates. The
 * passed sprite is ignored.
 */
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class WizardRainbowEffect : Effect
{
    public List<Sprite> animationSpriteList;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Activate(Vector2 _pos, Sprite _sprite)
    {      
        // The depth uses the original y minus 0.5, so sorting follows the given point rather than
        // the raised drawing position.
        ownSpriteObject.ownTransform.position = new Vector3(_pos.x, _pos.y + 3, _pos.y - 0.5f);
        StartCoroutine(Animation());
    }

    IEnumerator Animation()
    {
        WaitForSeconds waitForSeconds = new WaitForSeconds(0.1f);
        int nowAni = 0;
        ownSpriteObject.ownSpriteRenderer.sprite = animationSpriteList[nowAni];
        // Alpha starts at zero on each run, so the fade-in also undoes the previous run's
        // fade-out.
        ownSpriteObject.ownSpriteRenderer.color = new Color(1, 1, 1, 0);
        ownSpriteObject.ownSpriteRenderer.DOFade(1, 0.2f);
        while (true)
        {
            yield return waitForSeconds;

            nowAni++;
            if (nowAni >= animationSpriteList.Count)
                break;

            ownSpriteObject.ownSpriteRenderer.sprite = animationSpriteList[nowAni];
        }

        // This fade starts only after the last frame's wait. With 6 frames, that is about 0.6
        // seconds after activation.
        ownSpriteObject.ownSpriteRenderer.DOFade(0, 0.5f).OnComplete(()=> 
        {
            gameObject.SetActive(false);
        });
    }
}
