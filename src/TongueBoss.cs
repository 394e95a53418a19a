/*
 * An enemy boss built from body, tongue and tongue-shadow sprites, with its rigidbody frozen while
 * enabled. Attack shows a range marker and animates body and tongue frames at 0.15 s each, moving
 * the tongue through five fixed local offsets. It then damages each Friendly-tagged Unit inside
 * attackRange around the tongue tip. Hit flashes body and tongue while HP stays above zero. At
 * zero HP it fades all three sprites, and when the tongue fade ends it removes the boss from its
 * controller and adds score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TongueBoss : EnemyUnit {
    public SpriteObject lipsSpriteObject;
    public SpriteObject tongueSpriteObject;
    public SpriteObject tongueShadowSpriteObject;
    public List<Sprite> tongueAniSpriteList;
    public List<Sprite> tongueShadowAniSpriteList;

    /// <summary>
    /// nowAni is shared by the attack coroutine and OnLookDirectionChange, so a facing change
    /// mid-attack places the tongue for the current frame.
    /// </summary>
    [SerializeField]
    private int nowAni = 0;

    /// <summary>
    /// Local tongue offsets per frame; the index is clamped to 0..4, so later frames reuse the
    /// fifth entry, which equals the first.
    /// </summary>
    private List<Vector2> tonguePositionList;

    #region Monobehavior
    private void Awake() {
        tonguePositionList = new List<Vector2>();
        tonguePositionList.Add(new Vector2(2.43f, -5.1f));
        tonguePositionList.Add(new Vector2(2.65f, -3.29f));
        tonguePositionList.Add(new Vector2(3.01f, -2.25f));
        tonguePositionList.Add(new Vector2(2.392f, -0.061f));
        tonguePositionList.Add(new Vector2(2.43f, -5.1f));

        tongueShadowSpriteObject.ownSpriteRenderer.sprite = tongueShadowAniSpriteList[0];
        tongueShadowSpriteObject.ownTransform.localPosition = new Vector3(0, 0, 0);

        tongueSpriteObject.ownSpriteRenderer.sprite = tongueAniSpriteList[0];
        // This first placement puts y into z; later placements use -y locally and then reset world
        // z to world y.
        tongueSpriteObject.ownTransform.localPosition = new Vector3(tonguePositionList[0].x, tonguePositionList[0].y, tonguePositionList[0].y);
    }

    public override void OnEnable() {
        base.OnEnable();

        // Freezing every constraint keeps physics from moving the boss; OnDisable releases them
        // again.
        ownRigidBody.constraints = RigidbodyConstraints2D.FreezeAll;

        tongueSpriteObject.ownSpriteRenderer.color = Color.white;

        ownSpriteObject.ownSpriteRenderer.color = Color.white;
    }

    private void OnDisable() {
        ownRigidBody.constraints = RigidbodyConstraints2D.None;
    }
    #endregion

    #region Self State
    protected override void OnStandBy() {
        if(controller.isMove) {
            CurState = eUnitState.Move;
        }
    }

    /// <summary>
    /// While isScaling, the y scale grows by 0.5 per second until it passes 1.05, then shrinks at
    /// the same rate until below 1.0. Growth restarts only if moveVector is at least 0.5 long.
    /// </summary>
    protected override void MoveAnimation() {
        if(isScaling) {
            if(ownSpriteObject.ownTransform.localScale.y > 1.05f) {
                isScaling = false;
            } else {
                ownSpriteObject.ownTransform.localScale += new Vector3(0, 0.5f) * Time.deltaTime;
            }
        } else {
            if(ownSpriteObject.ownTransform.localScale.y < 1.0f) {
                if(moveVector.magnitude >= 0.5f) {
                    isScaling = true;
                }
            } else {
                ownSpriteObject.ownTransform.localScale += new Vector3(0, -0.5f) * Time.deltaTime;
            }
        }
    }

    protected override void OnMove() {
        // The state switches to StandBy when the controller stops, but moveVector and facing are
        // still updated this frame.
        if(!controller.isMove) {
            CurState = eUnitState.StandBy;
        }

        moveVector = controller.GetMoveDirection(ownSpriteObject.ownTransform.position);
        moveVector = Limit(moveVector, 3f);
        LookDirection = moveVector.normalized;
    }

    protected override void OnChasing(Vector2 _offsetWithTarget) {
        // The chase adds a pull of 4 toward the target before limiting, then moves the transform
        // directly because the rigidbody's position is frozen.
        moveVector += _offsetWithTarget.normalized * 4;
        moveVector = Limit(moveVector, 1.125f);
        LookDirection = moveVector;

        ownSpriteObject.ownTransform.position += (Vector3)moveVector * Time.deltaTime;
    }

    public override void OnLookDirectionChange() {
        // The tongue and shadow copy the body's flip, and the tongue's x offset is mirrored so it
        // follows that flip.
        tongueShadowSpriteObject.ownSpriteRenderer.flipX = ownSpriteObject.ownSpriteRenderer.flipX;

        tongueSpriteObject.ownSpriteRenderer.flipX = ownSpriteObject.ownSpriteRenderer.flipX;
        tongueSpriteObject.ownTransform.localPosition = new Vector3(tonguePositionList[Mathf.Clamp(nowAni, 0, 4)].x * (tongueSpriteObject.ownSpriteRenderer.flipX ? -1f : 1f), tonguePositionList[Mathf.Clamp(nowAni, 0, 4)].y, -tonguePositionList[Mathf.Clamp(nowAni, 0, 4)].y);

        // World z is reset to world y after the local placement, as in the attack loop.
        var originPos = tongueSpriteObject.ownTransform.position;
        tongueSpriteObject.ownTransform.position = new Vector3(originPos.x, originPos.y, originPos.y);
    }

    protected override void OnAttack() {
        // Each call faces the target and starts another attack coroutine.
        LookDirection = (targetUnit.ownSpriteObject.ownTransform.position - ownSpriteObject.ownTransform.position).normalized;
        Attack();
    }
    #endregion

    #region Method
    public override void Attack() {
        StartCoroutine(AttackWithAnimation());
    }

    private IEnumerator AttackWithAnimation() {
        nowAni = 0;

        ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni];

        // The marker sits at the tongue-tip point that the effect and damage circle also use, and
        // lasts 0.1 s less than attackDelay.
        AttackRangeManager.Instance.Activate(tongueSpriteObject.ownTransform.position + new Vector3(tongueSpriteObject.ownSpriteRenderer.bounds.extents.x * 0.2f * (tongueSpriteObject.ownSpriteRenderer.flipX ? -1f : 1f), tongueSpriteObject.ownSpriteRenderer.bounds.size.y * 0.5f), ownInfo.attackRange, ownInfo.attackDelay - 0.1f);

        while (true) {
            tongueSpriteObject.ownTransform.localPosition = new Vector3(tonguePositionList[Mathf.Clamp(nowAni, 0, 4)].x * (tongueSpriteObject.ownSpriteRenderer.flipX ? -1f : 1f), tonguePositionList[Mathf.Clamp(nowAni, 0, 4)].y, -tonguePositionList[Mathf.Clamp(nowAni, 0, 4)].y);

            // tongueAniSpriteList is indexed by nowAni up to the last body frame, so it needs at
            // least as many entries as aniSpriteList.
            tongueSpriteObject.ownSpriteRenderer.sprite = tongueAniSpriteList[nowAni];
            var originPos = tongueSpriteObject.ownTransform.position;
            tongueSpriteObject.ownTransform.position = new Vector3(originPos.x, originPos.y, originPos.y);

            yield return new WaitForSeconds(0.15f);

            nowAni++;

            // The shadow shows its second sprite only when nowAni reaches the second-to-last
            // index; with 6 body frames that happens only at 4.
            if(nowAni == aniSpriteList.Count - 2) {
                tongueShadowSpriteObject.ownSpriteRenderer.sprite = tongueShadowAniSpriteList[1];
            } else {
                tongueShadowSpriteObject.ownSpriteRenderer.sprite = tongueShadowAniSpriteList[0];
            }

            if(nowAni >= aniSpriteList.Count) {
                if(targetTransform == null) {
                    break;
                }

                if(!targetTransform.gameObject.activeSelf) {
                    break;
                }

                // The 'b' effect is spawned at twice its normal scale at the tongue tip.
                var effectTransform = EffectManager.Instance.Activate((Vector2)tongueSpriteObject.ownTransform.position + new Vector2(tongueSpriteObject.ownSpriteRenderer.bounds.extents.x * 0.2f * (tongueSpriteObject.ownSpriteRenderer.flipX ? -1f : 1f), tongueSpriteObject.ownSpriteRenderer.bounds.size.y * 0.5f), 'b');
                effectTransform.localScale = Vector3.one * 2f;

                AudioManager.Instance.PlayEffect("tougue_boss_sound");

                AttackRange();

                break;
            }

            ownSpriteObject.ownSpriteRenderer.sprite = aniSpriteList[nowAni];
            tongueSpriteObject.ownSpriteRenderer.sprite = tongueAniSpriteList[nowAni];
        }

        // Body and tongue return to their rest sprites whether or not the strike happened.
        ownSpriteObject.ownSpriteRenderer.sprite = originSprite;
        tongueSpriteObject.ownSpriteRenderer.sprite = tongueAniSpriteList[0];
    }

    private void AttackRange() {
        // Only the Friendly layer is scanned and the tag is checked again; each Unit found loses
        // the full maxAttack, with no random roll.
        Collider2D[] attackRangeTargetList = Physics2D.OverlapCircleAll((Vector2)tongueSpriteObject.ownTransform.position + new Vector2(tongueSpriteObject.ownSpriteRenderer.bounds.extents.x * 0.2f * (tongueSpriteObject.ownSpriteRenderer.flipX ? -1f : 1f), tongueSpriteObject.ownSpriteRenderer.bounds.size.y * 0.5f), ownInfo.attackRange, 1 << LayerMask.NameToLayer("Friendly"));
        if(attackRangeTargetList.Length > 0) {
            for(int i = 0; i < attackRangeTargetList.Length; i++) {
                if(attackRangeTargetList[i].transform.CompareTag("Friendly")) {
                    if(attackRangeTargetList[i].transform.GetComponent<Unit>()) {
                        attackRangeTargetList[i].transform.GetComponent<Unit>().CurHP -= ownInfo.maxAttack;
                    }
                }
            }
        }
    }

    public override void Hit(Color _originColor) {
        // HP is checked first, so the death branch runs on any hit that leaves HP at zero or
        // below.
        if(curHP <= 0) {
            // Stopping coroutines cancels any attack in progress, so no strike lands during the
            // death fade.
            StopAllCoroutines();

            controller.totalSize -= ownInfo.size;

            // Achievement
            SocialPlatformManager.Instance.ReportAchievementProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0f);

            ownSpriteObject.ownSpriteRenderer.DOKill(false);
            ownSpriteObject.ownSpriteRenderer.color = Color.white;
            // Four 0.05 s yoyo loops blink the sprite out and back, and a 0.3 s fade then leaves
            // it invisible.
            ownSpriteObject.ownSpriteRenderer.DOFade(0.0f, 0.05f).SetLoops(4, LoopType.Yoyo).OnComplete(
                () => {
                    ownSpriteObject.ownSpriteRenderer.DOFade(0.0f, 0.3f);
                }
            );

            tongueSpriteObject.ownSpriteRenderer.DOKill(false);
            tongueSpriteObject.ownSpriteRenderer.color = Color.white;
            tongueSpriteObject.ownSpriteRenderer.DOFade(0.0f, 0.05f).SetLoops(4, LoopType.Yoyo).OnComplete(
                () => {
                    // Only the tongue's final fade finishes the death: it removes the boss from
                    // the list, adds score, disables the controller once the list is empty, and
                    // deactivates the body object.
                    tongueSpriteObject.ownSpriteRenderer.DOFade(0.0f, 0.3f).OnComplete(
                        () => {
                            if(controller.unitList.Contains(this)) {
                                controller.unitList.Remove(this);
                            }

                            GameManager.Instance.Score += UnitInfoTable.enemyScoreTable[ownInfo.letter];

                            if(controller.unitList.Count <= 0) {
                                controller.gameObject.SetActive(false);
                            }

                            ownSpriteObject.ownTransform.gameObject.SetActive(false);
                        }
                    );
                }
            );

            tongueShadowSpriteObject.ownSpriteRenderer.DOKill(false);
            tongueShadowSpriteObject.ownSpriteRenderer.color = Color.white;
            tongueShadowSpriteObject.ownSpriteRenderer.DOFade(0.0f, 0.05f).SetLoops(4, LoopType.Yoyo).OnComplete(
                () => {
                    tongueShadowSpriteObject.ownSpriteRenderer.DOFade(0.0f, 0.3f);
                }
            );

            AudioManager.Instance.PlayEffect("tougue_boss_die");
        } else {
            base.Hit(_originColor);

            // Pausing keeps the tongue's tweens rather than killing them. Four 0.1 s yoyo tint
            // steps then end by setting the tongue to the passed original color.
            tongueSpriteObject.ownSpriteRenderer.DOPause();
            tongueSpriteObject.ownSpriteRenderer.color = Color.white;
            tongueSpriteObject.ownSpriteRenderer.DOColor(new Color32(198, 20, 75, 255), 0.1f).SetLoops(4, LoopType.Yoyo).OnComplete(
                () => {
                    tongueSpriteObject.ownSpriteRenderer.color = _originColor;
                }
            );
        }
    }
    #endregion
}
