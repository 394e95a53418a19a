/*
 * Controls a unit that wanders the field and can be called to the centre. Activate shows the
 * shadow only for letters UnitInfoTable does not know (index -1), stores the letter and starts the
 * UpdatePosition coroutine. MoveToCenter sets isAction, stops wandering and walks the unit to the
 * origin, then marks dictionaryUI as done and restarts wandering. StopAction undoes an unfinished
 * MoveToCenter but does not restart wandering. FixedUpdate copies y into z every physics step so
 * depth follows vertical position.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainUnit : MonoBehaviour
{
    #region 변수
    public DictionaryUI dictionaryUI;
    public Transform ownTransform;// 유닛 transform
    public SpriteObject ownSpriteObject;// 캐릭터 SpriteObject
    public SpriteObject ownShadowSpriteObject;
    public char letter;
    private Tween tween;// 이동 트윈
    private Tween aniTween;// 이동 애니메이션 트윈

    public bool isAction;
    #endregion

    #region property
    /// <summary>
    /// Write-only facing: a positive x faces right, and zero or negative x flips the sprite to face
    /// left.
    /// </summary>
    private Vector2 LookDirection
    {
        set
        {
            if (value.x > 0)
            {
                ownSpriteObject.ownSpriteRenderer.flipX = false;
            }
            else
            {
                ownSpriteObject.ownSpriteRenderer.flipX = true;
            }
        }
    }
    #endregion
    /// <summary>
    /// 유닛 활성화
    /// </summary>
    /// <param name="_letter"> 유닛의 글자</param>
    public void Activate(char _letter)
    {
        if (UnitInfoTable.GetIndex(_letter) == -1)
        {
            ownShadowSpriteObject.ownTransform.gameObject.SetActive(true);
        }
        else
        {
            ownShadowSpriteObject.ownTransform.gameObject.SetActive(false);
        }
        letter = _letter;
        StartCoroutine(UpdatePosition());
        isAction = false;
    }

    public void MoveToCenter()
    {
        isAction = true;
        // Halts UpdatePosition so it cannot start a new wander tween during the walk to the
        // centre.
        StopAllCoroutines();
        ownSpriteObject.ownTransform.DOKill();
        ownTransform.DOKill();
        ownSpriteObject.ownTransform.localScale = Vector2.one;
        // A loop count of -1 repeats the squash forever; the OnComplete below kills it.
        ownSpriteObject.ownTransform.DOScaleY(1.1f, 0.1f).SetLoops(-1, LoopType.Yoyo);
        // Example: a unit at (3, 2) gets direction (-0.83, -0.55), so x < 0 and the sprite flips
        // left.
        LookDirection = (Vector3.zero - ownTransform.position).normalized;
        // SetSpeedBased makes 2 a speed in units per second, so a unit 6 units away arrives in 3
        // s.
        ownTransform.DOMove(new Vector3(0, 0, ownTransform.position.z), 2f).SetSpeedBased().OnComplete(delegate
        {
            dictionaryUI.IsDone = true;
            ownTransform.DOKill();
            ownSpriteObject.ownTransform.DOKill();
            ownSpriteObject.ownTransform.localScale = Vector3.one;
            // Wandering resumes, and UpdatePosition waits 3 s before the first step.
            StartCoroutine(UpdatePosition());
            isAction = false;
        });
    }

    public void StopAction()
    {
        // The guard makes repeated calls harmless.
        if (isAction)
        {
            isAction = false;
            ownTransform.DOKill();
            ownSpriteObject.ownTransform.DOKill();
            ownSpriteObject.ownTransform.localScale = Vector3.one;
            StopAllCoroutines();
        }
    }

    private void FixedUpdate()
    {
        ownTransform.position = new Vector3(ownTransform.position.x, ownTransform.position.y, ownTransform.position.y);
    }
    private IEnumerator UpdatePosition()
    {
        WaitForSeconds ws = new WaitForSeconds(0.2f);
        // Wandering starts only after 3 s, then polls every 0.2 s.
        yield return new WaitForSeconds(3f);
        while (true)
        {
            yield return ws;
            // A new destination is picked only while the sprite child has no running tween.
            if (!DOTween.IsTweening(ownSpriteObject.ownTransform))// 트윈하지 않을때만 돌아다님
            {
                Vector3 gotoPosition;
                gotoPosition = new Vector3();
                // The destination x is drawn between -4 and 4 and y between -6 and 6.
                gotoPosition = new Vector3(Util.GetRand(-4f, 4f), Util.GetRand(-6f, 6f));
                gotoPosition = new Vector3(gotoPosition.x, gotoPosition.y, gotoPosition.y);
                LookDirection = (gotoPosition - ownTransform.position).normalized;
                // Speed-based at 2.25 units per second, so longer trips take longer.
                tween = ownTransform.DOMove(gotoPosition, 2.25f).SetSpeedBased();
            }

            // During a move, a hop scales the unit's Y to 1.1 and back: 2 yoyo loops of 0.1 s, or
            // 0.2 s, the same as the poll interval. A new hop starts only once the previous one
            // has stopped playing.
            if (tween != null && tween.IsPlaying())
            {
                if (aniTween != null)
                {
                    if (!aniTween.IsPlaying())
                    {
                        ownSpriteObject.ownTransform.localScale = Vector3.one;
                        aniTween = ownTransform.DOScaleY(1.1f, 0.1f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.InOutQuad);
                    }
                }
                else
                {
                    ownSpriteObject.ownTransform.localScale = Vector3.one;
                    aniTween = ownTransform.DOScaleY(1.1f, 0.1f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.InOutQuad);
                }
            }
        }
    }
}
