using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pays its money once when a Friendly-layer collider comes within 0.6 units while the bag is on
/// screen. It then bursts coins and deactivates.
/// </summary>
public class MoneyBag : MonoBehaviour
{
    public SpriteObject ownSpriteObject;
    public List<SpriteObject> coinList;
    private float activateTime;// 활성화된 시간
    private int money;// 보상 돈

    private bool isVisible;// 화면에 보이는지 여부

    /// <summary>
    /// The mesh has become visible by a camera if a camera is activate
    /// and later than renderers becom visible
    /// </summary>
    void OnBecameVisible()
    {
        // Any change in visibility resets the timer, so only a continuous stretch off camera
        // counts.
        isVisible = true;
        activateTime = 0f;
    }

    /// <summary>
    /// The mesh is no longer visible from any camera
    /// </summary>
    void OnBecameInvisible()
    {
        isVisible = false;
        activateTime = 0f;
    }

    /// <summary>
    /// 활성화된 시간 검사
    /// 돈가방이 화면 밖에 30초 넘게 있으면 숨김
    /// </summary>
    IEnumerator CheckActiveTime()
    {
        WaitForSeconds waitSec = new WaitForSeconds(0.5f);
        while (true)
        {
            yield return waitSec;
            if (!isVisible)
            {
                // The timer counts in 0.5 second ticks. The bag hides on the 61st unseen tick, at
                // about 30.5 seconds.
                activateTime += 0.5f;
                if (activateTime > 30)
                {
                    gameObject.SetActive(false);
                    yield break;
                }
            }
            else
            {
                // Shifting 1 by the layer index makes a mask that selects only the Friendly layer.
                Collider2D target = Physics2D.OverlapCircle(ownSpriteObject.ownTransform.position, 0.6f, 1 << LayerMask.NameToLayer("Friendly"));
                if (target != null)
                {
                    AudioManager.Instance.PlayEffect("coin_bag");
                    GameManager.Instance.GetMoney += money;
                    // This is a plain break, so payment falls through to the coin burst below. The
                    // timeout path uses yield break and skips it.
                    break;
                }
            }
        }

        ownSpriteObject.ownSpriteRenderer.DOFade(0, 1.5f);
        for (int i = 0; i < coinList.Count; i++)
        {
            SpriteObject coin = coinList[i];
            coin.ownTransform.gameObject.SetActive(true);
            coin.ownTransform.localPosition = new Vector2(0, 0);
            coin.ownTransform.DOLocalJump(new Vector3(Util.GetRand(-3f, 3f), 0, 0), Util.GetRand(1f, 3f), Util.GetRand(1, 3), 1).SetEase(Ease.InSine);
            coin.ownSpriteRenderer.color = new Color(1, 1, 1, 1);
            // Each coin waits 1 second, fades over 1 second, then hides itself.
            coin.ownSpriteRenderer.DOFade(0f, 1).OnComplete(delegate
            {
                coin.ownTransform.gameObject.SetActive(false);
            }).SetDelay(1f);
        }

        // This wait matches the 1.5 second fade of the bag.
        yield return new WaitForSeconds(1.5f);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 돈가방 활성화
    /// </summary>
    /// <param name="_position">돈가방이 나타날 포지션</param>
    public void Activate(Vector2 _position, int _money)
    {
        ownSpriteObject.ownSpriteRenderer.color = new Color(1, 1, 1, 1);
        // z copies y, the same depth rule the units use.
        ownSpriteObject.ownTransform.position = new Vector3(_position.x, _position.y, _position.y);
        money = _money;

        for (int i = 0; i < coinList.Count; i++)
        {
            coinList[i].ownTransform.gameObject.SetActive(false);
        }

        StartCoroutine(CheckActiveTime());
    }
}
