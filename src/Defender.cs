/*
 * Plays a shake and its frame list when hit, and on attack steers toward its target. Hit stops
 * AniChange by name before starting it again, so a new hit restarts the animation instead of
 * running a second one. While the controller moves, a Friendly defender either falls back to
 * moving or closes the gap to its target, and it always faces the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Defender : Unit {
    public override void Hit(Color _originColor) {
        StopCoroutine("AniChange");

        ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[0];

        StartCoroutine("AniChange");
    }

    protected override void OnAttack() {
        Vector2 direction = (targetTransform.position - ownSpriteObject.ownTransform.position);

        if(CompareTag("Friendly") && controller.isMove) {
            // A negative dot product means the target lies against the controller's move
            // direction, so the unit moves on instead of attacking.
            var diff = Vector2.Dot(direction.normalized, controller.GetMoveDirection(ownSpriteObject.ownTransform.position));
            if(diff < 0) {
                OnMove();
            } else if(targetUnit) {
                // The gap left after attack range plus half the target's size; with distance 3,
                // range 1.5 and size 2 this is 0.5, so the unit keeps closing in.
                var distanceWithTarget = direction.magnitude - (ownInfo.attackRange + targetUnit.ownInfo.size * 0.5f);
                if(distanceWithTarget > 0) {
                    ownSpriteObject.ownTransform.position += (Vector3)direction * Time.deltaTime;
                }
            } else {
                ownSpriteObject.ownTransform.position += (Vector3)direction * Time.deltaTime;
            }
        }

        LookDirection = direction.normalized;
    }

    private IEnumerator AniChange() {
        ownSpriteObject.ownTransform.DOShakePosition(0.3f, 0.1f, 10);

        var delay = new WaitForSeconds(0.1f);
        int nowAni = 0;

        while (true) {
            yield return delay;

            nowAni++;

            if(nowAni >= aniSpriteList.Count) {
                break;
            }

            ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni];
        }

        // Frames change every 0.1 s; the last frame then holds for 1 s before frame 0 returns.
        yield return new WaitForSeconds(1f);

        ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[0];
    }
}
