/*
 * Animates a wandering menu character until it is pressed. One coroutine ticks every 0.2 s. Every
 * few seconds it may pop up a speech balloon. Whenever the character's transform is idle, it hops
 * nearby or walks to a random point, with a vertical bob while walking. OnEnable and OnRelease
 * start the coroutine by name, and OnDown stops it and kills the character's tweens.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ButtonUnit : MonoBehaviour
{
    public SpriteObject ownSpriteObject;
    public Tween moveTween;
    public Tween moveAniTween;

    public RectTransform wordBalloon;
    public Text wordBalloonText;
    public int index;

    public string[] stringArray = new string[]
    {
        "YOUTUBE",
        "MORE\nGAMES\n",
        "FACEBOOK",

        "TOUCH\nME",
        "CATCH\nME",
        "YOO\nHOO"
    };

    void OnEnable ()
    {
        wordBalloon.gameObject.SetActive (false);   

        // Started by name so the matching StopCoroutine("UpdateMove") in OnDown can stop it.
        StartCoroutine ("UpdateMove");
    }

    public void OnDown ()
    {
        ownSpriteObject.ownTransform.DOKill ();
        StopCoroutine ("UpdateMove");
    }

    public void OnRelease ()
    {
        // Restarting resets the local timer, so the balloon countdown starts over after each
        // release.
        StartCoroutine ("UpdateMove");
    }

    IEnumerator UpdateMove ()
    {
        WaitForSeconds delay = new WaitForSeconds (0.2f);

        float time = 0f;

        while (true)
        {
            yield return delay;

            time += 0.2f;

            // With the timer adding 0.2 per tick, this fires about every 3.2 s.
            if (time > 3f)
            {
                int rand = Util.GetRand (0, 5);
                if (rand < 1)
                {
                    wordBalloonText.text = stringArray [Util.GetRand (3, 6)];
                    wordBalloon.gameObject.SetActive (true);
                    wordBalloon.localScale = Vector3.zero;
                    // The balloon pops to scale 0.01, holds for 0.5 s, then shrinks away.
                    wordBalloon.DOScale (0.01f, 0.2f).SetEase (Ease.OutQuad).OnComplete (delegate
                    {
                        wordBalloon.DOScale (0f, 0.2f).SetEase (Ease.InQuad).SetDelay (0.5f);
                    });
                }
                else
                {
                    wordBalloon.gameObject.SetActive (false);
                }

                time = 0f;

            }

            // The bob scale tweens also target this transform, so they count here too and delay a
            // new move.
            if (!DOTween.IsTweening (ownSpriteObject.ownTransform))
            {
                bool isRand = Util.GetRandomBool ();
                Vector3 pos = new Vector3 ();
                
                if (isRand)
                {
                    pos = new Vector3 (ownSpriteObject.ownTransform.position.x + Util.GetRand (-1f, 1f), ownSpriteObject.ownTransform.position.y + Util.GetRand (-1f, 1f));
                }

                else
                {
                    pos = new Vector3 (Util.GetRand (-6f, 6f), Util.GetRand (-10f, 0f));
                }

                // As elsewhere, z takes the y value so depth follows height.
                pos = new Vector3 (pos.x, pos.y, pos.y);

                // Only the walk is stored in moveTween, so only walks drive the bob below.
                if(isRand)
                ownSpriteObject.ownTransform.DOJump (pos, Util.GetRand (1f, 2f), Util.GetRand (1, 3), 1f, false);
                else
                moveTween = ownSpriteObject.ownTransform.DOMove (pos, 1f, false).SetSpeedBased ();
            }

            if (moveTween != null && moveTween.IsPlaying ())
            {
                if (moveAniTween != null)
                {
                    if (!moveAniTween.IsPlaying ())
                    {
                        ownSpriteObject.ownTransform.localScale = Vector3.one;
                        // Each bob is 0.2 s: two yoyo loops of 0.1 s. A new bob starts only once
                        // the previous one has stopped.
                        moveAniTween = ownSpriteObject.ownTransform.DOScaleY (1.1f, 0.1f).SetLoops (2, LoopType.Yoyo).SetEase (Ease.InOutQuad);
                    }
                }

                else
                {
                    ownSpriteObject.ownTransform.localScale = Vector3.one;
                    moveAniTween = ownSpriteObject.ownTransform.DOScaleY (1.1f, 0.1f).SetLoops (2, LoopType.Yoyo).SetEase (Ease.InOutQuad);
                }
            }
        }    
    }
}
