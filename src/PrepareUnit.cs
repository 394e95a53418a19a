/*
 * Plays a unit's entry animation: the sprite appears at the top-left or top-right, at x = ±14 and
 * y = 11. Over 1.5 s it jumps to (0, 9.5) while spinning two full turns, then hides. Update keeps
 * z equal to y, and Stop kills the running tweens.
 */
using DG.Tweening;
using UnityEngine;

public class PrepareUnit : MonoBehaviour
{
    #region 변수
    public SpriteObjectWithTag ownSpriteObject;
    private Tween tween;// 이동 트윈
    private Tween aniTween;// 이동 애니메이션 트윈

    private Vector2 direction;
    #endregion

    #region property
    private Vector2 LookDirection
    {
        set
        {
            if (value.x > 0)
            {
                ownSpriteObject.ownSpriteObject.ownSpriteRenderer.flipX = false;
            }
            else
            {
                ownSpriteObject.ownSpriteObject.ownSpriteRenderer.flipX = true;
            }
        }
    }
    #endregion
    /// <summary>
    /// 유닛 활성화
    /// </summary>
    /// <param name="_sprite"> 유닛의 스프라이트</param>
    /// <param name="_letter"> 유닛의 글자</param>
    public void Activate(Sprite _sprite, char _letter)
    {
        ownSpriteObject.ownSpriteObject.ownSpriteRenderer.sprite = _sprite;//스프라이트 설정

        // A true result puts the start at x = 14; false puts it at x = -14.
        bool isLeft = Util.GetRandomBool();//왼쪽
        if (isLeft)
        {
            ownSpriteObject.ownSpriteObject.ownTransform.position = new Vector2(14, 11);
        }
        else
        {
            ownSpriteObject.ownSpriteObject.ownTransform.position = new Vector2(-14, 11);
        }
        // The jump height is random, between 7 and 9 units, with a single bounce.
        ownSpriteObject.ownSpriteObject.ownTransform.DOJump(new Vector3( 0, 9.5f, 0), Util.GetRand(7f, 9f), 1, 1.5f).SetEase(Ease.InOutQuad);//이동
        // The rotation and the jump share the same 1.5 s length and ease, so hiding on the
        // rotation's completion happens when the sprite lands.
        ownSpriteObject.ownSpriteObject.ownTransform.DORotate(new Vector3(0, 0, 720f), 1.5f, RotateMode.LocalAxisAdd).SetEase(Ease.InOutQuad).OnComplete(delegate
        {
            ownSpriteObject.ownSpriteObject.ownTransform.gameObject.SetActive(false);
        });
    }

    public void Stop()
    {
        // DOKill without completion stops both the jump and the spin without running the hide
        // callback, so the sprite stays visible where it stopped.
        ownSpriteObject.ownSpriteObject.ownTransform.DOKill();
    }

    private void Update()
    {
        ownSpriteObject.ownSpriteObject.ownTransform.position = new Vector3(ownSpriteObject.ownSpriteObject.ownTransform.position.x, ownSpriteObject.ownSpriteObject.ownTransform.position.y, ownSpriteObject.ownSpriteObject.ownTransform.position.y);
    }

}
