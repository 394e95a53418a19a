/*
 * Runs one enemy's behaviour for each state. Standby switches to Move when the controller reports
 * movement, and Move steers along the controller's direction. Battle returns to StandBy once the
 * target is gone, inactive or out of HP. Otherwise it tries an attack each time the attack delay
 * passes and chases while its attack box misses the target. An attack plays a sprite animation in
 * a coroutine and only deals damage after the last frame.
 */
using UnityEngine;
using System.Collections;

public class EnemyUnit : Unit
{
    protected override void OnStandBy()
    {
        if(controller.isMove)
            CurState = eUnitState.Move;
    }

    protected override void OnBattle()
    {
        if(targetTransform == null)
        {
            CurState = eUnitState.StandBy;
            return;
        }

        if(targetTransform.gameObject.activeSelf == false)
        {
            CurState = eUnitState.StandBy;
            return;
        }

        if(targetUnit != null)
        {
            if(targetUnit.CurHP <= 0)
            {
                CurState = eUnitState.StandBy;
                return;
            }
        }
        else
        {
            if(targetTransform.GetComponent<RescueUnit>().CurHP <= 0)
            {
                CurState = eUnitState.StandBy;
                return;
            }
        }

        // When the target has a Unit, centre positions replace the raw transform positions.
        Vector2 offsetWithTarget = targetTransform.position - ownSpriteObject.ownTransform.position;
        if(targetUnit)
            offsetWithTarget = targetUnit.CenterPosition - CenterPosition;
        
        float distance = offsetWithTarget.magnitude;
        offsetWithTarget.Normalize();

        // attackOld resets whenever the delay has elapsed, even if no attack fired, so an
        // out-of-range check still uses up the delay.
        if(Time.time - attackOld > ownInfo.attackDelay)
        {
            float attackRange = 0.0f;
            if(ownInfo.isChasing)
            {
                if(targetUnit.ContainBoundingBox(GetAttackBoundingBox))
                {
                    OnAttack();
                }
            }
            else
            {
                // The target's size extends the reach; for example, attackRange 1.5 against size
                // 0.5 attacks below distance 2.0.
                attackRange = ownInfo.attackRange + targetUnit.ownInfo.size;

                if(distance < attackRange)
                {
                    OnAttack();
                }
            }

            attackOld = Time.time;
        }

        if(!targetUnit.ContainBoundingBox(GetAttackBoundingBox))
        {
            OnChasing(offsetWithTarget);
        }
    }

    protected override void OnMove()
    {
        // There is no return here, so the unit still moves this frame after the state change.
        if(controller.isMove == false)
            CurState = eUnitState.StandBy;

        moveVector = controller.GetMoveDirection(ownSpriteObject.ownTransform.position);
        moveVector = Limit(moveVector, 3.0f);

        ownSpriteObject.ownTransform.position = ownSpriteObject.ownTransform.position + (Vector3)moveVector * Time.deltaTime;
        LookDirection = moveVector.normalized;
    }

    protected override void OnChasing(Vector2 _offsetWithTarget)
    {
        // moveVector keeps its last value, so each frame adds a pull of length 4 toward the target
        // before Limit is applied.
        moveVector += _offsetWithTarget.normalized * 4.0f;
        moveVector = Limit(moveVector, 2.25f);

        LookDirection = moveVector;
        ownSpriteObject.ownTransform.position = ownSpriteObject.ownTransform.position + (Vector3)moveVector * Time.deltaTime;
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
    /// With four sprites, frames 1 to 3 show at 0.1-second steps, and damage lands at 0.4 seconds.
    /// </summary>
    IEnumerator AttackWithAnimation()
    {
        WaitForSeconds waitForSeconds = new WaitForSeconds(0.1f);

        int nowAni = 0;
        ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[0];

        while(true)
        {
            yield return waitForSeconds;
        
            nowAni ++;
            if(nowAni >= aniSpriteList.Count)
            {
                // These checks stop the coroutine without damage if the target vanished during the
                // animation.
                if(targetTransform == null)
                    break;

                if(targetTransform.gameObject.activeSelf == false)
                    break;

                if(targetUnit == null)
                    break;

                AudioManager.Instance.PlayEffect("dustenemy_1");
                targetUnit.CurHP -= Util.GetRand(ownInfo.minAttack, ownInfo.maxAttack + 1);
                break;
            }
            else
                ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni];
        }

        // The original sprite comes back whether or not damage was dealt.
        ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
    }

    public override void Hit(Color _originColor)
    {
        base.Hit(_originColor);

        // curHP is read after base.Hit, so the death sound follows this hit's result.
        if(curHP <= 0)
        {
            AudioManager.Instance.PlayEffect("dust_enemy_die");
        }
    }
}
