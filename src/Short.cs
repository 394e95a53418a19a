/*
 * A melee unit whose attack plays its frame list with a shrinking frame time and hits its single
 * target on the last frame. Damage is a roll between min and max attack, plus a level bonus only
 * for letter 'K'. The damage lands on targetUnit, or on the target transform's RescueUnit when
 * targetUnit is unset. An effect and sound play at the sprite's facing edge, and the original
 * sprite returns whether or not the hit happens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Short : Unit {
    public override void Attack() {
        StartCoroutine(AttackWithAnimation());
    }

    private IEnumerator AttackWithAnimation() {
        // Frame time starts at 0.5 s and halves after each wait, giving 0.5, 0.25 and 0.125 s for
        // three frames, so the swing speeds up.
        float frameRate = 0.5f;
        int nowAni = 0;
        ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni];

        while (true) {
            yield return new WaitForSeconds(frameRate);

            frameRate *= 0.5f;

            nowAni++;

            if(nowAni >= aniSpriteList.Count) {
                // Reaching the last frame with no target or an inactive one ends the loop without
                // any effect, sound or damage.
                if(targetTransform == null) {
                    break;
                }

                if(!targetTransform.gameObject.activeSelf) {
                    break;
                }

                if(targetUnit) {
                    var targetRange = ownInfo.attackRange + targetUnit.ownInfo.size * 0.5f;
                } else {
                    var targetRange = ownInfo.attackRange + targetTransform.GetComponent<RescueUnit>().jailObject.ownSpriteRenderer.sprite.bounds.extents.y;
                }

                // The effect sits on the horizontal edge of the sprite on the side LookDirection.x
                // points to.
                EffectManager.Instance.Activate((Vector2)(ownSpriteObject.ownTransform.position + new Vector3(ownSpriteObject.ownSpriteRenderer.sprite.bounds.extents.x * (LookDirection.x > 0 ? 1 : -1), 0)), ownInfo.letter);

                // Sound
                if(ownInfo.letter.Equals('K')) {
                    AudioManager.Instance.PlayEffect("k_sound");
                    AudioManager.Instance.PlayEffect("k_sound_voice");
                } else {
                    AudioManager.Instance.PlayEffect("a_sound");
                }

                if(targetUnit) {
                    if(ownInfo.letter.Equals('K')) {
                        var nowLevel = DataManager.Instance.unitLevelTable[ownInfo.letter];
                        // The level is clamped to 1..11, so the bonus runs from 0 to 10 upgrade
                        // steps; level 4 with a step of 2 adds 6 to the minimum roll.
                        var attackAdd = (Mathf.Clamp(nowLevel, 1, 11) - 1) * UnitInfoTable.unitUpgradeUnitTable[ownInfo.letter];
                        targetUnit.CurHP -= Util.GetRand(ownInfo.minAttack + attackAdd, ownInfo.maxAttack + 1);
                    } else {
                        targetUnit.CurHP -= Util.GetRand(ownInfo.minAttack, ownInfo.maxAttack + 1);
                    }

                } else {
                    if(ownInfo.letter.Equals('K')) {
                        var nowLevel = DataManager.Instance.unitLevelTable[ownInfo.letter];
                        var attackAdd = (Mathf.Clamp(nowLevel, 1, 11) - 1) * UnitInfoTable.unitUpgradeUnitTable[ownInfo.letter];
                        targetTransform.GetComponent<RescueUnit>().CurHP -= Util.GetRand(ownInfo.minAttack + attackAdd, ownInfo.maxAttack + 1);
                    } else {
                        targetTransform.GetComponent<RescueUnit>().CurHP -= Util.GetRand(ownInfo.minAttack, ownInfo.maxAttack + 1);
                    }
                }

                ownSpriteObject.ownSpriteRenderer.sprite = originSprite;

                break;
            }

            ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni];
        }

        ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
    }

    public override void Hit(Color _originColor) {
        base.Hit(_originColor);
    }
}
