/*
 * Plays a particle system and flies the object toward a point derived from the key gauge icon over
 * 0.5 seconds, then deactivates it. The passed sprite is ignored.
 */
using DG.Tweening;
using UnityEngine;

public class KeyEnergyMassEffect : Effect
{
    public ParticleSystem ownParticleSystem;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Activate(Vector2 _pos, Sprite _sprite)
    {
        ownSpriteObject.ownTransform.position = new Vector3(_pos.x, _pos.y, _pos.y - 0.1f);
        ownParticleSystem.Play();

        // Assigning a Vector2 sets z to 0, which replaces the depth set just above.
        ownSpriteObject.ownTransform.position = _pos;

        // The camera position is added to the icon's world position. The move below keeps the
        // current z.
        Vector3 target = Camera.main.transform.position + UIManager.Instance.gameUI.keyGauge.iconTransform.position;
        Debug.Log("Target : " + target);

        ownSpriteObject.ownTransform.DOMove(new Vector3(target.x, target.y, ownSpriteObject.ownTransform.position.z), 0.5f).
        SetEase(Ease.InOutQuad).OnComplete(()=> 
        {
            gameObject.SetActive(false);
        });
    }
}
