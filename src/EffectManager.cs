/*
 * Keeps one pool per effect prefab, keyed by the prefab reference itself, and maps a caller's
 * letter to the pool to draw from and the sprite to start with. Point effects use the position
 * overload, which returns the transform so the caller can move or resize it. Target effects hand
 * the transform to the effect's own Activate. Death effects take a scale and no sprite.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of the hit, skill and death effects, picked by the letter of whoever shows them.
/// </summary>
public class EffectManager : MonoBehaviour
{
    public static EffectManager Instance;

    public ScaleEffect prScaleEffect;
    public CrackEffect prCrackEffect;
    public FireEffect prFireEffect;
    public WizardEffect prWizardEffect;
    public WizardRainbowEffect prWizardRainbowEffect;
    public WizardHitEffect prWizardHitEffect;
    public IceEffect prIceEffect;
    public TankEffect prTankEffect;
    public PowerupEffect prPowerupEffect;
    public PowerUpAuraEffect prPowerUpAuraEffect;
    public BossEffect prBossEffect;
    public MiniBossEffect prMiniBossEffect;
    public DieEffect prDieEffect;

    // The sprite each letter's effect starts from.
    public List<SpriteWithTag> effectSpriteList;

    public Transform effectTransform;

    private Dictionary<Effect, ObjectPool<Effect>> effectPoolDic;

    private void Awake()
    {
        Instance = this;

        effectPoolDic = new Dictionary<Effect, ObjectPool<Effect>>();
        // Pools are keyed by prefab reference. Two fields set to the same prefab make Add throw an
        // ArgumentException, and an unset field makes it throw an ArgumentNullException.
        Effect[] prefabs = { prScaleEffect, prCrackEffect, prFireEffect, prWizardEffect, prWizardRainbowEffect, prWizardHitEffect, prIceEffect,
            prTankEffect, prPowerupEffect, prPowerUpAuraEffect, prBossEffect, prMiniBossEffect, prDieEffect };

        for (int i = 0; i < prefabs.Length; i++)
            effectPoolDic.Add(prefabs[i], new ObjectPool<Effect>(prefabs[i], 30, effectTransform));
    }

    /// <summary>
    /// Shows the letter's effect at a point and returns its transform (null when the pool is used up).
    /// </summary>
    public Transform Activate(Vector2 _position, char _letter)
    {
        Effect prefab = null;
        switch (_letter)
        {
            // Letters are case-sensitive. 'M' gets the scale effect while 'm' gets the mini-boss
            // effect, and 'P' gets the power-up burst while 'p' gets its aura.
            case 'A': case 'K': case 's': case 'M': case 'Q': prefab = prScaleEffect; break;
            case 'D': prefab = prCrackEffect; break;
            case 'F': prefab = prFireEffect; break;
            case 'W': prefab = prWizardEffect; break;
            case 'T': prefab = prTankEffect; break;
            case 'P': prefab = prPowerupEffect; break;
            case 'p': prefab = prPowerUpAuraEffect; break;
            case 'b': prefab = prBossEffect; break;
            case 'm': prefab = prMiniBossEffect; break;
            default:
                Debug.LogWarning("No effect for " + _letter);
                return null;
        }

        // Unknown letters have already returned, so prefab is always set here.
        Effect effect = effectPoolDic[prefab].Take();
        if (effect == null)
            return null;

        // Scale is reset on every take so that a size set by a previous user of this object does
        // not carry over.
        effect.transform.localScale = Vector3.one;
        effect.Activate(_position, GetSprite(_letter));
        return effect.transform;
    }

    /// <summary>
    /// Shows the letter's effect on a target: 'W' the rainbow over it, 'H' the wizard hit, 'I' the ice.
    /// </summary>
    public void Activate(Transform _target, char _letter)
    {
        switch (_letter)
        {
            case 'W':
                Effect rainbow = effectPoolDic[prWizardRainbowEffect].Take();
                // The rainbow gets only the target's position at this moment. The hit and ice
                // effects receive the transform itself.
                if (rainbow != null)
                    rainbow.Activate(_target.position, GetSprite(_letter));
                break;

            case 'H':
                // The cast works because this pool was built from the prWizardHitEffect prefab, so
                // its objects carry that type. The ice cast below relies on the same rule.
                WizardHitEffect hit = (WizardHitEffect)effectPoolDic[prWizardHitEffect].Take();
                if (hit != null)
                    hit.Activate(_target);
                break;

            case 'I':
                IceEffect ice = (IceEffect)effectPoolDic[prIceEffect].Take();
                if (ice != null)
                    ice.Activate(_target);
                break;

            default:
                Debug.LogWarning("No target effect for " + _letter);
                break;
        }
    }

    public void ActivateDieEffect(Vector2 _position, float _scale)
    {
        Effect effect = effectPoolDic[prDieEffect].Take();
        if (effect == null)
            return;

        effect.transform.localScale = Vector3.one * _scale;
        // Scale is set before Activate, and no sprite is passed.
        effect.Activate(_position, null);
    }

    private Sprite GetSprite(char _letter)
    {
        // The first entry whose tag equals the letter wins. With no match, the effect is activated
        // with a null sprite.
        for (int i = 0; i < effectSpriteList.Count; i++)
        {
            if (effectSpriteList[i].tag == _letter)
                return effectSpriteList[i].sprite;
        }
        return null;
    }
}
