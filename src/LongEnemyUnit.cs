/*
 * Ranged enemy whose attack plays its sprite frames at 0.1 s steps, then plays a sound and fires
 * one missile at the target unit. It holds for half a second before returning to the first attack
 * sprite. A hit that leaves HP at zero or below plays a death sound after the base handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LongEnemyUnit : EnemyUnit
{
    public override void Attack()
    {
        StartCoroutine(AttackWithAnimation());
    }

    private IEnumerator AttackWithAnimation()
    {
        // 0.1초당 1씩 증가
        var waitSec = new WaitForSeconds(0.1f);
        var nowAni = 0;
        ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[0];
        while (true)
        {
            yield return waitSec;
            nowAni++;
            // 타격
            if (nowAni >= aniSpriteList.Count)
            {
                // 반환하지 않았다면
                if (targetTransform == null) break;
                if (!targetTransform.gameObject.activeSelf) break;
                // The missile homes on targetUnit's sprite transform, so a target without a Unit
                // cancels the shot.
                if (targetUnit == null) break;
                AudioManager.Instance.PlayEffect("dustenemy_2");
                BulletManager.Instance.ActivateMissile(ownSpriteObject.ownTransform.position, targetUnit.ownSpriteObject.ownTransform, Util.GetRand(ownInfo.minAttack, ownInfo.maxAttack + 1), "Enemy", true, true);
                break;
            }
            ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni]; 
        }

        // Also reached when a check breaks early, so the half-second pause happens even when no
        // missile is fired.
        yield return new WaitForSeconds(0.5f);

        // 반환
        ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[0];
    }

    public override void Hit(Color _originColor)
    {
        base.Hit(_originColor);

        if (curHP <= 0)
        {
            AudioManager.Instance.PlayEffect("die_dust_1");
        }
    }
}
