using DG.Tweening;
using UnityEngine;

/// <summary>
/// The prison: units of both sides see it on the Rescue layer and can break it. When its HP runs out
/// the jail hides and the prisoner walks free.
/// </summary>
public class RescueUnit : MonoBehaviour
{
    public SpriteObject jailObject;
    public PrisonerUnit prisonerUnit;
    public Sprite prisonerSprite;
    public int maxHP = 300;

    private int curHP;
    public int CurHP
    {
        get { return curHP; }
        set
        {
            int old = curHP;
            curHP = Mathf.Clamp(value, 0, maxHP);

            if (old <= 0)
                return;

            if (curHP > 0)
            {
                // 피격 이펙트
                jailObject.ownSpriteRenderer.DOKill();
                jailObject.ownSpriteRenderer.color = Color.white;
                jailObject.ownSpriteRenderer.DOColor(new Color32(198, 20, 75, 255), 0.1f).SetLoops(2, LoopType.Yoyo);
            }
            else
            {
                Release();
            }
        }
    }

    private void OnEnable()
    {
        gameObject.tag = "Rescue";
        gameObject.layer = LayerMask.NameToLayer("Rescue");
        curHP = maxHP;
    }

    private void Release()
    {
        jailObject.ownSpriteRenderer.DOKill();
        jailObject.ownTransform.gameObject.SetActive(false);

        prisonerUnit.gameObject.SetActive(true);
        prisonerUnit.Activate(jailObject.ownTransform.position, prisonerSprite);
    }
}
