/*
 * Support unit that, when buffed while active, raises the game manager's power-up flag. It then
 * plays a delayed animation ending in a sound and two effects, and holds the last frame before
 * restoring its sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerUp : Unit
{
    public override void BuffOnce()
    {
        // Inactive objects cannot start coroutines, so the flag and the animation are both
        // skipped.
        if (!gameObject.activeSelf) return;
        GameManager.Instance.IsPowerUp = true;
        StartCoroutine(Animation());
    }

    private IEnumerator Animation()
    {
        // The animation starts 2 s after the flag is set.
        yield return new WaitForSeconds(2.0f);

        var waitForSeconds = new WaitForSeconds(0.1f);
        var nowAni = 0;
        ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni];
        while (true)
        {
            yield return waitForSeconds;
            nowAni++;

            // 타격
            if (nowAni >= aniSpriteList.Count)
            {
                AudioManager.Instance.PlayEffect("p_sound");
                // This effect spawns just above the sprite's top; the next one goes at the
                // controller's horizontal centre and the lowest unit's height.
                EffectManager.Instance.Activate(ownSpriteObject.ownTransform.position + new Vector3(0.0f, ownSpriteObject.ownSpriteRenderer.sprite.bounds.size.y + 0.25f), 'P');
                EffectManager.Instance.Activate(new Vector2(controller.CenterPosition.x, controller.MostDownUnitPos.y), 'p');
                ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[aniSpriteList.Count - 1];
                break;
            }
            ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni]; 
        }

        // The last frame stays up for 2 s before the resting sprite returns.
        yield return new WaitForSeconds(2.0f);

        ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
    }
}
