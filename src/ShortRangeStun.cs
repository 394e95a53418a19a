/*
 * Plays a 'W' effect and sound at once, steps through its frames at 0.1 s each, and on the last
 * frame strikes an area above itself. Each collider found on the Enemy or Rescue layers takes a
 * level-boosted damage roll if it is tagged Enemy with a Unit or tagged Rescue with a RescueUnit.
 * Enemy Units that survive the roll are also stopped for 2 s with a tint. The strike is skipped
 * when the target is gone or inactive, but the original sprite is restored either way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ShortRangeStun : Unit {
    public override void Attack() {
        StartCoroutine(AttackWithAnimation());
    }

    private IEnumerator AttackWithAnimation() {
        var delay = new WaitForSeconds(0.1f);
        int nowAni = 0;
        ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni];

        EffectManager.Instance.Activate(ownSpriteObject.ownTransform, 'W');

        AudioManager.Instance.PlayEffect("w_sound_rainbow");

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

                // The strike point is raised by half the renderer's height, and the overlap test
                // below uses the same point.
                EffectManager.Instance.Activate((Vector2)ownSpriteObject.ownTransform.position + new Vector2(0, ownSpriteObject.ownSpriteRenderer.bounds.extents.y), ownInfo.letter);

                AudioManager.Instance.PlayEffect("w_sound_cloud");

                // The mask ORs the Enemy and Rescue layer bits; the tag checks below then decide
                // how each collider found is treated.
                Collider2D[] attackRangeTargetList = Physics2D.OverlapCircleAll((Vector2)ownSpriteObject.ownTransform.position + new Vector2(0, ownSpriteObject.ownSpriteRenderer.bounds.extents.y), ownInfo.attackRange, 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("Rescue"));
                if(attackRangeTargetList.Length > 0) {
                    var nowLevel = DataManager.Instance.unitLevelTable[ownInfo.letter];
                    // The bonus is computed once per strike and shared by every target, with the
                    // level clamped to 1..11.
                    var attackAdd = (Mathf.Clamp(nowLevel, 1, 11) - 1) * UnitInfoTable.unitUpgradeUnitTable[ownInfo.letter];

                    for(int i = 0; i < attackRangeTargetList.Length; i++) {
                        if(attackRangeTargetList[i].transform.CompareTag("Enemy")) {
                            if(attackRangeTargetList[i].transform.GetComponent<Unit>()) {
                                attackRangeTargetList[i].transform.GetComponent<Unit>().CurHP -= Util.GetRand(ownInfo.minAttack + attackAdd, ownInfo.maxAttack + 1);

                                // Only units still above zero HP after the roll get the effect and
                                // the stop, so a unit killed here is not stunned.
                                if(attackRangeTargetList[i].transform.GetComponent<Unit>().CurHP > 0) {
                                    EffectManager.Instance.Activate(attackRangeTargetList[i].transform, 'H');

                                    attackRangeTargetList[i].transform.GetComponent<Unit>().StopControl(2f, Color.red + Color.blue, true);
                                }
                            }
                        } else if (attackRangeTargetList[i].transform.CompareTag("Rescue")) {
                            if(attackRangeTargetList[i].transform.GetComponent<RescueUnit>()) {
                                // Rescue targets get the 'H' effect before their damage and are
                                // never stopped.
                                EffectManager.Instance.Activate(attackRangeTargetList[i].transform, 'H');

                                attackRangeTargetList[i].transform.GetComponent<RescueUnit>().CurHP -= Util.GetRand(ownInfo.minAttack + attackAdd, ownInfo.maxAttack + 1);
                            }
                        }
                    }
                }

                break;
            }

            ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni];
        }

        ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
    }
}
