/*
 * Plays a sprite-frame animation at the given point at 0.1 seconds per frame and deactivates after
 * the last frame, with no fade. The passed sprite is ignored, and the colour is never reset.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class WizardEffect : Effect
{
    public List<Sprite> animationSpriteList;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Activate(Vector2 _pos, Sprite _sprite)
    {
        // The depth is y minus 0.5, further below same-row objects than the base offset of 0.1.
        ownSpriteObject.ownTransform.position = new Vector3(_pos.x, _pos.y, _pos.y - 0.5f);
        StartCoroutine(Animation());
    }

    IEnumerator Animation() 
    {
        WaitForSeconds waitForSeconds = new WaitForSeconds(0.1f);
        int nowAni = 0;
        // The list needs at least one sprite. N frames run for N times 0.1 seconds.
        ownSpriteObject.ownSpriteRenderer.sprite = animationSpriteList[nowAni];
        while (true)
        {
            yield return waitForSeconds;

            nowAni++;
            if (nowAni >= animationSpriteList.Count)
                break;

            ownSpriteObject.ownSpriteRenderer.sprite = animationSpriteList[nowAni];
        }

        gameObject.SetActive(false);
    }
}
