/*
 * A ranged unit that clears isCanControl while it winds up and turns to face the target on each
 * 0.1 s frame. On the last frame it launches a tank bomb from above its front edge toward the
 * target's position. The bomb carries a level-boosted damage roll and this unit's tag.
 * isCanControl is set back to true after the loop, including when the target is gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Tank : Unit {
    public override void Attack() {
        StartCoroutine(AttackWithAnimation());
    }

    private IEnumerator AttackWithAnimation() {
        var delay = new WaitForSeconds(0.1f);
        int nowAni = 0;
        ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni];
        // Control stays off for the whole animation and is turned back on only after the loop
        // ends.
        isCanControl = false;

        while (true) {
            yield return delay;

            nowAni++;

            LookDirection = (targetTransform.position - ownSpriteObject.ownTransform.position).normalized;

            if(nowAni >= aniSpriteList.Count) {
                if(targetTransform == null) {
                    break;
                }
                
                if(!targetTransform.gameObject.activeSelf) {
                    break;
                }

                var nowLevel = DataManager.Instance.unitLevelTable[ownInfo.letter];
                var attackAdd = (Mathf.Clamp(nowLevel, 1, 11) - 1) * UnitInfoTable.unitUpgradeUnitTable[ownInfo.letter];

                // The spawn point sits half a sprite width toward the side flipX faces and one
                // full sprite height up.
                BulletManager.Instance.ActivateTankBomb((Vector2)ownSpriteObject.ownTransform.position + new Vector2((ownSpriteObject.ownSpriteRenderer.flipX ? -1 : 1) * ownSpriteObject.ownSpriteRenderer.bounds.extents.x * 1, ownSpriteObject.ownSpriteRenderer.bounds.size.y), (Vector2)targetTransform.position, Util.GetRand(ownInfo.minAttack + attackAdd, ownInfo.maxAttack + 1), gameObject.tag);

                ownSpriteObject.ownSpriteRenderer.sprite = originSprite;

                break;
            }

            ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni];
        }

        ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
        isCanControl = true;
    }
}
