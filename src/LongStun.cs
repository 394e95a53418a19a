/*
 * Unit whose attack steps through its sprites every 0.1 s. On the last step it launches a stun ice
 * projectile at the target transform, with damage raised by the unit's stored level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LongStun : Unit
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

                var level = DataManager.Instance.unitLevelTable[ownInfo.letter];
                // Only the lower damage bound gains this bonus. Example: level 4 with an upgrade
                // step of 2 adds 6. Levels below 1 add nothing, and anything above 11 counts as
                // 11.
                var levelAtk = (Mathf.Clamp(level, 1, 11) - 1) * UnitInfoTable.unitUpgradeUnitTable[ownInfo.letter];
                // 투사체 발사
                BulletManager.Instance.ActivateStunIce(ownSpriteObject.ownTransform.position, targetTransform, Util.GetRand(ownInfo.minAttack + levelAtk, ownInfo.maxAttack + 1));
                break;
            }
            ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni]; 
        }

        // 반환
        ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
    }
}
