/*
 * Drives a mini boss that moves along its controller's move direction, bobs its height while
 * moving, and in battle chases and strikes a Unit or rescue target. OnBattle drops back to StandBy
 * when the target is gone, inactive or out of HP. Otherwise it tries an attack once per
 * attackDelay and chases while the target is outside its attack box. Attack runs a 0.1 s-per-frame
 * coroutine with a range indicator. On the last frame it plays a sound, damages Friendly-tagged
 * units in a raised circle and spawns an effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMiniBoss : Unit
{
    protected override void OnStandBy()
    {
        if (controller.isMove)
        {
            CurState = eUnitState.Move;
        }
    }

    /// <summary>
    /// Same bob as the big boss: y scale rises 0.5 per second past 1.05, then falls below 1.0. It
    /// only rises again while moveVector is at least 0.5 long.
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

    /// <summary>
    /// Each call runs the target checks first. Any missing, inactive or dead target returns to
    /// StandBy before distances are measured.
    /// </summary>
    protected override void OnBattle()
    {
        if (targetTransform == null)
        {
            CurState = eUnitState.StandBy;
            return;
        }
        if (!targetTransform.gameObject.activeSelf)
        {
            CurState = eUnitState.StandBy;
            return;
        }
        // Without a Unit target, the target's RescueUnit component supplies the HP checked here.
        if (targetUnit != null)
        {
            if (targetUnit.CurHP <= 0)
            {
                CurState = eUnitState.StandBy;
                return;
            }
        }
        else if (targetTransform.GetComponent<RescueUnit>().CurHP <= 0)
        {
            CurState = eUnitState.StandBy;
            return;
        }

        // 오프셋, 거리 계산
        Vector2 offset = targetTransform.position - ownSpriteObject.ownTransform.position;
        if (targetUnit)
        {
            // For Unit targets the offset is taken between centre positions rather than transform
            // positions.
            offset = targetUnit.CenterPosition - CenterPosition;
        }
        var distance = offset.magnitude;
        offset.Normalize();

        // 공격 딜레이보다 오래 지났을 때
        if (Time.time - attackOld > ownInfo.attackDelay)
        {
            var minRange = 0.0f;
            if (ownInfo.isChasing)
            {
                if (targetUnit.ContainBoundingBox(GetAttackBoundingBox))
                {
                    OnAttack();
                }
            }
            else
            {
                // Example: attackRange 1 and target size 0.5 give an attack when the centres are
                // closer than 1.5.
                minRange = ownInfo.attackRange + targetUnit.ownInfo.size;
                if (distance < minRange)
                {
                    OnAttack();
                }
            }

            // The timer resets whenever the delay has passed, even if no attack fired, so the next
            // try waits another full delay.
            attackOld = Time.time;
        }

        // Chasing happens only while the target is outside the attack box, so the mini boss holds
        // position once it is in reach.
        if (!targetUnit.ContainBoundingBox(GetAttackBoundingBox))
        {
            OnChasing(offset);
        }
    }

    protected override void OnMove()
    {
        // No return here, so the frame that leaves Move still moves once.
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
        moveVector += _offsetWithTarget.normalized * 4.0f;
        // Bound 2.25 (1.5 × 1.5), twice the big boss's chase bound of 1.125.
        moveVector = Limit(moveVector, 1.5f * 1.5f);
        LookDirection = moveVector;
        ownSpriteObject.ownTransform.position += (Vector3)moveVector * Time.deltaTime;
    }

    protected override void OnAttack()
    {
        LookDirection = (targetUnit.ownSpriteObject.ownTransform.position - ownSpriteObject.ownTransform.position).normalized;
        Attack();
    }

    protected override void OnCurStateChange(eUnitState _state)
    {
        base.OnCurStateChange(_state);
    }

    public override void Attack()
    {
        StartCoroutine(AttackWithAnimation());
    }

    private IEnumerator AttackWithAnimation()
    {
        // 0.1초당 1씩 증가
        var waitSec = new WaitForSeconds(0.1f);
        var nowAni = 0;
        ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[0];
        // The indicator lasts attackDelay minus one 0.1 s frame step and is raised by half the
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

                AudioManager.Instance.PlayEffect("stoneboss_sound");
                // Damage is applied before the 'm' effect appears at the mini boss position.
                AttackRange();
                EffectManager.Instance.Activate(ownSpriteObject.ownTransform.position, 'm'); 
                break;
            }
            ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni]; 
        }

        // 반환
        ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
    }

    private void AttackRange()
    {
        // 타격 판정
        Collider2D[] hitUnitColliders = Physics2D.OverlapCircleAll(ownSpriteObject.ownTransform.position + new Vector3(0.0f, ownSpriteObject.ownSpriteRenderer.bounds.extents.y * 0.5f), ownInfo.attackRange, 1 << LayerMask.NameToLayer("Friendly"));
        if (hitUnitColliders.Length > 0)
        {
            for (int i = 0; i < hitUnitColliders.Length; ++i)
            {
                // 유닛 판별
                if (!hitUnitColliders[i].transform.CompareTag("Friendly")) continue;

                var unit = hitUnitColliders[i].transform.GetComponent<Unit>();

                if (unit)
                {
                    // 유낫 체력 감소
                    unit.CurHP -= Util.GetRand(ownInfo.minAttack, ownInfo.maxAttack + 1);
                }
            }
        }
    }
}
