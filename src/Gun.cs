/*
 * Tints the sprite green and back over the attack delay and schedules a delayed step for halfway
 * through. That step returns early unless the target is set and both units are active, then takes
 * the offset from its own position to the target's.
 */
using UnityEngine;
using DG.Tweening;

public class Gun : Unit {
    public override void Attack() {
        // Killing without completing drops any running color tween, so the reset color below is
        // not overwritten.
        ownSpriteObject.ownSpriteRenderer.DOKill(false);
        Color originColor = Color.white;
        if(CompareTag("Enemy")) {
            originColor = Color.black;
        } else {
            originColor = Color.white;
        }
        ownSpriteObject.ownSpriteRenderer.color = originColor;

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

        var enemyPos = (Vector2)targetUnit.ownSpriteObject.ownTransform.position;
        var targetPos = (Vector2)ownSpriteObject.ownTransform.position;
        var direction = enemyPos - targetPos;
    }
}
