/*
 * Attacks every active unit in the target's controller list at once. Attack resets the sprite
 * color by tag and tweens it to green and back over the full attack delay. The damage step runs
 * halfway through and first checks that the target is set and both units are still active.
 */
using UnityEngine;
using DG.Tweening;

public class Chain : Unit {
    public override void Attack() {
        if(spriteRendererTween != null) {
            spriteRendererTween.Pause();
        }

        Color originColor = Color.white;
        if(CompareTag("Enemy")) {
            originColor = Color.black;
        } else {
            originColor = Color.white;
        }
        ownSpriteObject.ownSpriteRenderer.color = originColor;

        // The hit is scheduled for half the delay, when the green tween that also lasts half the
        // delay reaches full green.
        Invoke("AttackWithDelay", ownInfo.attackDelay * 0.5f);

        ownSpriteObject.ownSpriteRenderer.DOColor(Color.green, ownInfo.attackDelay * 0.5f).OnComplete(
            () => {
                ownSpriteObject.ownSpriteRenderer.DOColor(originColor, ownInfo.attackDelay * 0.5f);
            }
        );
    }

    private void AttackWithDelay() {
        if(targetUnit == null) {
            return;
        }

        if(!targetUnit.gameObject.activeSelf) {
            return;
        }

        if(!gameObject.activeSelf) {
            return;
        }

        var rangeUnitList = targetUnit.controller.unitList;
        for(int i = 0; i < rangeUnitList.Count; i++) {
            if(rangeUnitList[i].gameObject.activeSelf) {
                rangeUnitList[i].CurHP -= ownInfo.maxAttack;
            }
        }
    }
}
