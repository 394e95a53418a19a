/*
 * Ranged unit whose attack plays a sound at once and steps through its sprites every 0.1 s. On the
 * last step it fires a queen missile at the target from the sprite's top edge on the facing side.
 * Damage is rolled with a level bonus on its lower bound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Queen : Unit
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
        // The sound plays when the windup starts, not when the missile fires.
        AudioManager.Instance.PlayEffect("q_sound");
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

                var level = DataManager.Instance.unitLevelTable[ownInfo.letter];
                // Level is clamped to 1 to 11, so the bonus runs from zero to ten upgrade steps.
                var levelAtk = (Mathf.Clamp(level, 1, 11) - 1) * UnitInfoTable.unitUpgradeUnitTable[ownInfo.letter];
                // 투사체 방사
                BulletManager.Instance.ActivateQueenMissile(ownSpriteObject.ownTransform.position + new Vector3((LookDirection.x > 0.0f ? 1 : -1) * ownSpriteObject.ownSpriteRenderer.bounds.extents.x, ownSpriteObject.ownSpriteRenderer.sprite.bounds.size.y), targetTransform, Util.GetRand(ownInfo.minAttack + levelAtk, ownInfo.maxAttack + 1), gameObject.tag);

                // 반환
                ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
                break;
            }
            ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni]; 
        }
        // Restores the resting sprite also when a check breaks early.
        ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
    }
}
