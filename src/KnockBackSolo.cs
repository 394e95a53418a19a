/*
 * Gives this unit an attack flash. The sprite turns green over half the attack delay and back over
 * the other half. AttackWithDelay is invoked by name at the midpoint.
 */
using UnityEngine;
using DG.Tweening;

public class KnockBackSolo : Unit
{ 
    public override void Attack ()
    {
        // Killing earlier colour tweens lets a new attack restart the flash from the base colour.
        ownSpriteObject.ownSpriteRenderer.DOKill ();

        Color originColor = Color.white;

        if (CompareTag ("Enemy"))
            originColor = Color.black;
        else
            originColor = Color.white;

        ownSpriteObject.ownSpriteRenderer.color = originColor;

        // Invoke looks the method up by name, so renaming AttackWithDelay breaks this call without
        // a compile error.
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
