/*
 * Plays a fast sprite-frame animation at the given point and deactivates the object once the last
 * frame has shown, with no fade. It ignores the passed sprite and sets the depth equal to y
 * instead of using the base placement.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class DieEffect : Effect
{
    public List<Sprite> animationSpriteList; 
    
    public override void Awake()
    {
        base.Awake();
    }

    public override void Activate(Vector2 _pos, Sprite _sprite)
    {
        ownSpriteObject.ownTransform.position = new Vector3(_pos.x, _pos.y, _pos.y);
        StartCoroutine(Animation());
    }

    IEnumerator Animation() 
    {
        // At 0.02 seconds per frame, a 10-frame list runs for about 0.2 seconds. The list needs at
        // least one sprite.
        WaitForSeconds waitSec = new WaitForSeconds(0.02f);
        int nowAni = 0;
        ownSpriteObject.ownSpriteRenderer.sprite = animationSpriteList[nowAni];
        while (true)
        {
            yield return waitSec;

            nowAni++;
            if (nowAni >= animationSpriteList.Count)
                break;

            ownSpriteObject.ownSpriteRenderer.sprite = animationSpriteList[nowAni];
        }

        gameObject.SetActive(false);
    }
}
