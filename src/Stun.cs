/*
 * A single-target unit whose frames advance every 0.1 s. On the last frame a level-boosted roll
 * damages targetUnit, or the target's RescueUnit when targetUnit is unset. A surviving Unit gets
 * an 's' effect above its sprite and a 3 s StopControl with a tint. The coroutine then waits 1 s
 * on the last frame before the original sprite returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Stun : Unit {
    public override void Attack() {
        StartCoroutine(AttackWithAnimation());
    }

    private IEnumerator AttackWithAnimation() {
        var delay = new WaitForSeconds(0.1f);
        int nowAni = 0;
        ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni];

        while (true) {
            yield return delay;

            nowAni++;

            if(nowAni >= aniSpriteList.Count) {
                if(targetTransform == null) {
                    break;
                }
                
                if(!targetTransform.gameObject.activeSelf) {
                    break;
                }

                var nowLevel = DataManager.Instance.unitLevelTable[ownInfo.letter];
                // With the level clamped to 1..11 the bonus spans 0 to 10 upgrade steps; level 15
                // counts as 11 and adds 10 steps.
                var attackAdd = (Mathf.Clamp(nowLevel, 1, 11) - 1) * UnitInfoTable.unitUpgradeUnitTable[ownInfo.letter];

                if(targetUnit) {
                    AudioManager.Instance.PlayEffect("s_sound");

                    targetUnit.CurHP -= Util.GetRand(ownInfo.minAttack + attackAdd, ownInfo.maxAttack + 1);

                    if(targetUnit.CurHP > 0) {
                        // The effect is placed one full sprite height above the target's position.
                        EffectManager.Instance.Activate((Vector2)targetTransform.position + new Vector2(0, targetTransform.GetComponent<SpriteRenderer>().sprite.bounds.size.y), 's');

                        targetUnit.StopControl(3f, new Color32(242, 102, 102, 255), true);
                    }
                } else {
                    targetTransform.GetComponent<RescueUnit>().CurHP -= Util.GetRand(ownInfo.minAttack + attackAdd, ownInfo.maxAttack + 1);
                }

                yield return new WaitForSeconds(1f);

                break;
            }

            ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni];
        }

        ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
    }
}
