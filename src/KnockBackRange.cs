/*
 * Attack kills running color tweens and resets the sprite to black for Enemy and white otherwise.
 * It then schedules AttackWithDelay for half the attack delay later and tweens to green and back
 * across the full delay.
 */
using UnityEngine;
using DG.Tweening;

public class KnockBackRange : Unit {
    public override void Attack() {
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
        
    }
}
