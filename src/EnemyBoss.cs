/*
 * Drives a boss enemy that moves along its controller's move direction, bobs its height while
 * moving, and stomps the area around itself. Attack faces the target and starts a coroutine that
 * shows a range indicator and steps through the attack sprites every 0.1 s, moving and fading a
 * separate shadow sprite along the way. On the last step it plays a sound and an effect and takes
 * random damage off every Friendly-tagged unit inside a circle. When a hit drops its HP below zero
 * it reports an achievement, plays a death sound and detaches and hides the shadow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBoss : Unit
{
    /// <summary>
    /// Separate shadow sprite; its flip follows the boss, and the attack coroutine moves, scales
    /// and fades it.
    /// </summary>
    public SpriteObject shadowObject;

    protected override void OnStandBy()
    {
        if (controller.isMove)
        {
            CurState = eUnitState.Move;
        }
    }

    /// <summary>
    /// While isScaling, y scale grows 0.5 per second until it passes 1.05, then shrinks 0.5 per
    /// second until it is below 1.0. A new rise starts only if moveVector is at least 0.5 long, so
    /// a boss that stops moving settles just under 1.0. Rising from 1.0 to 1.05 takes about 0.1 s.
    /// </summary>
    protected override void MoveAnimation()
    {
        if (isScaling)
        {
            if (ownSpriteObject.ownTransform.localScale.y > 1.05f)
            {
                isScaling = false;
            }
            else
            {
                ownSpriteObject.ownTransform.localScale += new Vector3(0.0f, 0.5f, 0.0f) * Time.deltaTime;
            }
        }
        else
        {
            if (ownSpriteObject.ownTransform.localScale.y < 1.0f)
            {
                if (moveVector.magnitude >= 0.5f)
                {
                    isScaling = true;
                }
            }
            else
            {
                ownSpriteObject.ownTransform.localScale += new Vector3(0.0f, -0.5f, 0.0f) * Time.deltaTime;
            }
        }
    }

    public override void OnLookDirectionChange()
    {
        shadowObject.ownSpriteRenderer.flipX = ownSpriteObject.ownSpriteRenderer.flipX;
    }

    /// <summary>
    /// The state switch does not return, so the frame that leaves Move still applies one step of
    /// movement.
    /// </summary>
    protected override void OnMove()
    {
        if (!controller.isMove)
        {
            CurState = eUnitState.StandBy;
        }

        // 이동벡터 계산
        moveVector = controller.GetMoveDirection(ownSpriteObject.ownTransform.position);

        // 벡터 제한
        moveVector = Limit(moveVector, 3.0f);

        // 이동벡터로 위치 갱신
        ownSpriteObject.ownTransform.position += (Vector3)moveVector * Time.deltaTime;

        // 시야 갱신
        LookDirection = moveVector.normalized;
    }

    protected override void OnChasing(Vector2 _offsetWithTarget)
    {
        // Adds four units of direction on each call, then passes the sum to Limit with 1.125 (1.5
        // × 0.75) as the bound, lower than the 3.0 used in OnMove.
        moveVector += _offsetWithTarget.normalized * 4.0f;
        moveVector = Limit(moveVector, 1.5f * 0.75f);
        LookDirection = moveVector;
        ownSpriteObject.ownTransform.position += (Vector3)moveVector * Time.deltaTime;
    }

    protected override void OnAttack()
    {
        LookDirection = (targetUnit.ownSpriteObject.ownTransform.position - ownSpriteObject.ownTransform.position).normalized;
        Attack();
    }

    public override void Attack()
    {
        StartCoroutine(AttackWithAnimation());
    }

    /// <summary>
    /// Each loop step waits 0.1 s and advances one frame. With four sprites, frames 1 to 3 show at
    /// 0.1, 0.2 and 0.3 s and the stomp lands at 0.4 s.
    /// </summary>
    private IEnumerator AttackWithAnimation()
    {
        var waitSec = new WaitForSeconds(0.1f);
        var nowAni = 0;
        ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[0];

        // The indicator is attached to the boss for attackDelay minus 0.1 s, raised by half the
        // renderer's vertical extent.
        AttackRangeManager.Instance.Activate(ownSpriteObject.ownTransform, ownInfo.attackRange, ownInfo.attackDelay - 0.1f, new Vector2(0.0f, ownSpriteObject.ownSpriteRenderer.bounds.extents.y * 0.5f));
        while (true)
        {
            yield return waitSec;
            nowAni++;
            // 타격
            if (nowAni >= aniSpriteList.Count)
            {
                // 반환하지 않았다면
                if (targetTransform == null) break;
                if (!targetTransform.gameObject.activeSelf) break;

                AudioManager.Instance.PlayEffect("foot_boss");
                // The impact effect sits 10% of the sprite's width toward the facing side
                // (mirrored by flipX) and 10% of its height up.
                EffectManager.Instance.Activate(ownSpriteObject.ownTransform.position + new Vector3(ownSpriteObject.ownSpriteRenderer.sprite.bounds.size.x * 0.1f * (ownSpriteObject.ownSpriteRenderer.flipX ? -1 : 1), ownSpriteObject.ownSpriteRenderer.sprite.bounds.size.y * 0.1f), 'b');
                AttackRange();

                break;
            }
            else if (nowAni == 2)
            {
                // On frame 2 the shadow moves a quarter of the sprite's half width toward the
                // facing side, shrinks to 0.35 and drops to 25% opacity. Every other frame resets
                // it to full size and opacity at height 1.62.
                shadowObject.ownTransform.localPosition = new Vector3(ownSpriteObject.ownSpriteRenderer.sprite.bounds.extents.x * (ownSpriteObject.ownSpriteRenderer.flipX ? -0.25f : 0.25f), 1.62f, 0.0f);
                shadowObject.ownTransform.localScale = Vector3.one * 0.35f;
                shadowObject.ownSpriteRenderer.color = new Color(1, 1, 1, 0.25f);
            }
            else
            {
                shadowObject.ownTransform.localPosition = Vector3.zero + new Vector3(0.0f, 1.62f);
                shadowObject.ownTransform.localScale = Vector3.one;
                shadowObject.ownSpriteRenderer.color = new Color(1, 1, 1, 1f);

            }

            // Reached only when nowAni is below the sprite count, so the index stays in range.
            ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni]; 
        }

        // 반환
        ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
    }

    /// <summary>
    /// The circle is centred on the boss position itself and filtered to the Friendly layer. The
    /// tag check then drops colliders on that layer that lack the Friendly tag, and each unit gets
    /// its own roll between minAttack and the maxAttack + 1 bound.
    /// </summary>
    private void AttackRange()
    {
        // 타격 판정
        Collider2D[] hitUnitColliders = Physics2D.OverlapCircleAll(ownSpriteObject.ownTransform.position, ownInfo.attackRange, 1 << LayerMask.NameToLayer("Friendly"));
        if (hitUnitColliders.Length > 0)
        {
            for (int i = 0; i < hitUnitColliders.Length; ++i)
            {
                // 유닛 판별
                if (!hitUnitColliders[i].transform.CompareTag("Friendly")) continue;

                var unit = hitUnitColliders[i].transform.GetComponent<Unit>();

                if (unit)
                {
                    // 유닛 체력 감소
                    unit.CurHP -= Util.GetRand(ownInfo.minAttack, ownInfo.maxAttack + 1);
                }
            }
        }
    }

    public override void Hit(Color _originColor)
    {
        base.Hit(_originColor);

        // Runs after the base hit handling, and only once HP is strictly below zero, not at
        // exactly zero.
        if(CurHP < 0)
        {
            SocialPlatformManager.Instance.ReportAchievementProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0f);

            AudioManager.Instance.PlayEffect("foot_boss_dead");
            // Moves the shadow under the unit manager's parent before hiding it, so it is no
            // longer a child of this boss.
            shadowObject.ownTransform.SetParent(UnitManager.Instance.unitParentTransform);
            shadowObject.ownTransform.gameObject.SetActive(false);
        }
    }
}
