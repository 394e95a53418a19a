/*
 * Gives this unit a green flash over its attack delay, and invokes AttackWithDelay by name when
 * half the delay has passed.
 */
using UnityEngine;
using DG.Tweening;

public class Zombie : Unit
{ 
    public override void Attack ()
    {
        ownSpriteObject.ownSpriteRenderer.DOKill ();

        Color originColor = Color.white;

        // Enemy units return to black and all others return to white.
        if (CompareTag ("Enemy"))
            originColor = Color.black;
        else
            originColor = Color.white;

        ownSpriteObject.ownSpriteRenderer.color = originColor;

        Invoke ("AttackWithDelay", ownInfo.attackDelay * 0.5f);

        ownSpriteObject.ownSpriteRenderer.DOColor (Color.green, ownInfo.attackDelay * 0.5f).OnComplete (delegate
        {
            ownSpriteObject.ownSpriteRenderer.DOColor (originColor, ownInfo.attackDelay * 0.5f);
        });
    }

    void AttackWithDelay ()
    {
    }
}
