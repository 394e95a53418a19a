/*
 * Gives this unit a green flash over its attack delay and invokes AttackWithDelay by name halfway
 * through. That method returns early unless the target exists and both units are still active.
 */
using UnityEngine;
using DG.Tweening;

public class Poison : Unit
{ 
    public override void Attack ()
    {
        ownSpriteObject.ownSpriteRenderer.DOKill ();

        Color originColor = Color.white;

        if (CompareTag ("Enemy"))
            originColor = Color.black;
        else
            originColor = Color.white;

        ownSpriteObject.ownSpriteRenderer.color = originColor;

        // For example, an attackDelay of 1 calls AttackWithDelay after 0.5 s, when the sprite is
        // fully green.
        Invoke ("AttackWithDelay", ownInfo.attackDelay * 0.5f);

        ownSpriteObject.ownSpriteRenderer.DOColor (Color.green, ownInfo.attackDelay * 0.5f).OnComplete (delegate
        {
            ownSpriteObject.ownSpriteRenderer.DOColor (originColor, ownInfo.attackDelay * 0.5f);
        });
    }

    /// <summary>
    /// Each guard returns early if the target is null, the target has been deactivated, or this
    /// unit has been deactivated since the attack began.
    /// </summary>
    void AttackWithDelay ()
    {
        if (targetUnit == null)
            return;

        if (!targetUnit.gameObject.activeSelf)
            return;

        if (!gameObject.activeSelf)
            return;
    }
}
