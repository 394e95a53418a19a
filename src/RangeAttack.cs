/*
 * Area attacker: when its attack starts it plays an effect chosen by its letter and a sound. It
 * then steps through its sprites every 0.1 s, and on the last step damages every Enemy-tagged unit
 * and Rescue-tagged target in a circle of attackRange around it. Each hit rolls damage with a
 * level bonus on its lower bound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RangeAttack : Unit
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
        // The effect appears 0.35 above the unit.
        EffectManager.Instance.Activate(ownSpriteObject.ownTransform.position + new Vector3(0.0f, 0.35f), ownInfo.letter);
        AudioManager.Instance.PlayEffect("f_sound");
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

                // 타격 판정
                Collider2D[] hitUnitColliders = Physics2D.OverlapCircleAll(ownSpriteObject.ownTransform.position, ownInfo.attackRange, 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("Rescue"));
                // The level bonus is computed once per strike and raises only the lower bound.
                // Example: level 3 with an upgrade step of 5 adds 10.
                var level = DataManager.Instance.unitLevelTable[ownInfo.letter];
                var levelAtk = (Mathf.Clamp(level, 1, 11) - 1) * UnitInfoTable.unitUpgradeUnitTable[ownInfo.letter];
                if (hitUnitColliders.Length > 0)
                {
                    for (int i = 0; i < hitUnitColliders.Length; ++i)
                    {
                        // 유닛 판별
                        if (hitUnitColliders[i].transform.CompareTag("Enemy"))
                        {
                            var unit = hitUnitColliders[i].transform.GetComponent<Unit>();

                            if (unit)
                            {
                                // 유낫 체력 감소
                                unit.CurHP -= Util.GetRand(ownInfo.minAttack + levelAtk, ownInfo.maxAttack + 1);
                            }
                        }
                        // 구출대상 판별
                        else if(hitUnitColliders[i].transform.CompareTag("Rescue"))
                        {
                            // Rescue targets keep their HP on a RescueUnit component rather than
                            // Unit.
                            var rescueUnit = hitUnitColliders[i].transform.GetComponent<RescueUnit>();

                            if (rescueUnit)
                            {
                                // 유닛 체력 감소
                                rescueUnit.CurHP -= Util.GetRand(ownInfo.minAttack + levelAtk, ownInfo.maxAttack + 1);
                            }
                        }
                    }
                }

                break;
            }
            ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni]; 
        }

        // 반환
        ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
    }
}
