/*
 * Plays a particle system above a target and deactivates the object two seconds later. Awake
 * caches only the transform. Only the Transform overload is defined here, so calls with a point
 * and sprite reach the base Activate.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class WizardHitEffect : Effect
{
    public ParticleSystem ownParticleSystem;

    public override void Awake()
    {
        ownSpriteObject = new SpriteObject();
        ownSpriteObject.ownTransform = transform;
    }

    public void Activate(Transform _targetTransform)
    {
        float sizeY = 1;

        // The lift is 80% of the target sprite's own bounds height, which is local and ignores the
        // transform's scale. Without a SpriteRenderer, it stays at 1.
        if (_targetTransform.GetComponent<SpriteRenderer>())
            sizeY = _targetTransform.GetComponent<SpriteRenderer>().sprite.bounds.size.y * 0.8f;

        // The depth uses the target's y minus 0.5, not the raised y.
        ownSpriteObject.ownTransform.position = new Vector3(_targetTransform.position.x, _targetTransform.position.y + sizeY , _targetTransform.position.y - 0.5f);
        ownParticleSystem.Play();

        StartCoroutine(DestroyParticle());
    }

    IEnumerator DestroyParticle()
    {
        yield return new WaitForSeconds(2.0f);

        // The fixed two-second wait is not tied to the particle system's duration.
        ownSpriteObject.ownTransform.gameObject.SetActive(false);
    }
}
