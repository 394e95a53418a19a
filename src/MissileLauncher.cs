/*
 * Launcher unit whose attack animates at 0.1 s per frame. On the final step it plays a sound and
 * fires two missiles at the target, one from each side of the sprite's top. Each missile carries
 * half of one damage roll, whose lower bound grows with the unit's stored level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissileLauncher : Unit
{
    public override void Attack()
    {
        StartCoroutine(AttackWithAnimation());
    }

    private IEnumerator AttackWithAnimation()
    {
        // 0.1초당 1씩 증가
        var waitForSeconds = new WaitForSeconds(0.1f);
        var nowAni = 0;
        ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[0];
        while (true)
        {
            yield return waitForSeconds;
            nowAni++;
            // 타격
            if (nowAni >= aniSpriteList.Count)
            {
                // 반환하지 않았다면
                if (targetTransform == null) break;
                if (!targetTransform.gameObject.activeSelf) break;

                AudioManager.Instance.PlayEffect("m_sound");
                var level = DataManager.Instance.unitLevelTable[ownInfo.letter];
                // Level is clamped to 1 to 11, so the bonus ranges from zero to ten upgrade steps
                // and is added to the minimum only.
                var levelAtk = (Mathf.Clamp(level, 1, 11) - 1) * UnitInfoTable.unitUpgradeUnitTable[ownInfo.letter];
                var damage = Util.GetRand(ownInfo.minAttack + levelAtk, ownInfo.maxAttack + 1);
                // 투사체 발사
                BulletManager.Instance.ActivateMissile(ownSpriteObject.ownTransform.position + new Vector3(-ownSpriteObject.ownSpriteRenderer.sprite.bounds.extents.x * 0.6f, ownSpriteObject.ownSpriteRenderer.sprite.bounds.size.y), targetTransform, damage / 2, gameObject.tag, true, false);
                BulletManager.Instance.ActivateMissile(ownSpriteObject.ownTransform.position + new Vector3(ownSpriteObject.ownSpriteRenderer.sprite.bounds.extents.x * 0.6f, ownSpriteObject.ownSpriteRenderer.sprite.bounds.size.y), targetTransform, damage / 2, gameObject.tag, false, false);

                ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
                break;
            }
            ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni]; 
        }
        // Sets the resting sprite again, so early breaks on a missing or inactive target also end
        // on it.
        ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
    }
}
