/*
 * Shows an opaque sprite at the given point, cycles its frame list twice at 0.1 seconds per frame,
 * then fades out over 0.1 seconds and deactivates. Activate resets the colour to white so an
 * earlier fade does not leave it transparent.
 */
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class PowerUpAuraEffect : Effect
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
        // Counts how many times the index has run past the end of the list.
        int count = 0;
        ownSpriteObject.ownSpriteRenderer.sprite = animationSpriteList[nowAni];
        while (true)
        {
            yield return waitForSeconds;

            nowAni++;
            // The first wrap restarts at frame 0 and the second ends the loop. With 4 frames,
            // frames 0 to 3 play twice, about 0.8 seconds, before the fade.
            if (nowAni >= animationSpriteList.Count)
            {
                count++;
                if (count > 1)
                    break;

                nowAni = 0;
            }

            ownSpriteObject.ownSpriteRenderer.sprite = animationSpriteList[nowAni];
        }

        ownSpriteObject.ownSpriteRenderer.DOFade(0, 0.1f).SetEase(Ease.InQuad).OnComplete(()=> 
        {
            gameObject.SetActive(false);
        });
    }
}
