/*
 * Holds the pools for every projectile and passes each request to the pooled object's own
 * Activate, returning quietly when Take gives null. Plain, enemy and alphabet missiles share one
 * pool and differ only in the sprite and tint set before activation, so each request sets both.
 * Stun ice has no behaviour of its own: a coroutine on this component flies it to the target and
 * applies the damage and freeze.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Pools of everything units shoot: missiles, queen missiles, tank bombs, stun ice and the dictionary's
/// alphabet missiles.
/// </summary>
public class BulletManager : MonoBehaviour
{
    public static BulletManager Instance;

    public MissileObject prMissile;
    public QueenMissile prQueenMissile;
    public TankBomb prTankBomb;
    public SpriteRenderer prStunIce;

    public Sprite missileSprite;
    public Sprite enemyMissileSprite;
    public Sprite alphabetMissileSprite;

    public Transform bulletTransform;

    private ObjectPool<MissileObject> missilePool;
    private ObjectPool<QueenMissile> queenMissilePool;
    private ObjectPool<TankBomb> tankBombPool;
    private ObjectPool<SpriteRenderer> stunIcePool;

    private void Awake()
    {
        Instance = this;

        // The sizes set how many of each projectile this component hands out. Every method below
        // skips the shot when Take returns null.
        missilePool = new ObjectPool<MissileObject>(prMissile, 60, bulletTransform);
        queenMissilePool = new ObjectPool<QueenMissile>(prQueenMissile, 20, bulletTransform);
        tankBombPool = new ObjectPool<TankBomb>(prTankBomb, 20, bulletTransform);
        stunIcePool = new ObjectPool<SpriteRenderer>(prStunIce, 20, bulletTransform);
    }

    /// <summary>
    /// _activeEffect shows the hit effect on arrival; _isEnemy picks the enemy projectile's sprite.
    /// </summary>
    public void ActivateMissile(Vector2 _startPosition, Transform _targetTransform, int _attack, string _tag, bool _activeEffect, bool _isEnemy)
    {
        MissileObject missile = missilePool.Take();
        if (missile == null)
            return;

        // Sprite and colour are both set on every take, because an alphabet missile leaves its
        // tint and sprite on the shared pooled object.
        missile.ownSpriteObject.ownSpriteRenderer.sprite = _isEnemy ? enemyMissileSprite : missileSprite;
        missile.ownSpriteObject.ownSpriteRenderer.color = Color.white;
        missile.Activate(_startPosition, _targetTransform, _attack, _tag, _activeEffect);
    }

    public void ActivateQueenMissile(Vector2 _startPosition, Transform _targetTransform, int _attack, string _tag)
    {
        QueenMissile missile = queenMissilePool.Take();
        if (missile != null)
            missile.Activate(_startPosition, _targetTransform, _attack, _tag);
    }

    public void ActivateTankBomb(Vector2 _startPosition, Vector2 _targetPosition, int _attack, string _tag)
    {
        TankBomb bomb = tankBombPool.Take();
        if (bomb != null)
            bomb.Activate(_startPosition, _targetPosition, _attack, _tag);
    }

    /// <summary>
    /// The dictionary's letters: a friendly missile in the given colour.
    /// </summary>
    public void ActivateAlphabetMissile(Vector2 _startPosition, Transform _targetTransform, Color _color, int _attack)
    {
        MissileObject missile = missilePool.Take();
        if (missile == null)
            return;

        missile.ownSpriteObject.ownSpriteRenderer.sprite = alphabetMissileSprite;
        missile.ownSpriteObject.ownSpriteRenderer.color = _color;
        // Alphabet missiles always fly with the "Friendly" tag and always show the hit effect.
        missile.Activate(_startPosition, _targetTransform, _attack, "Friendly", true);
    }

    /// <summary>
    /// Ice that flies at the target; on arrival it hurts it, shows the ice on it and freezes a survivor.
    /// </summary>
    public void ActivateStunIce(Vector2 _startPosition, Transform _targetTransform, int _attack)
    {
        SpriteRenderer ice = stunIcePool.Take();
        if (ice == null)
            return;

        // z is set equal to y, the same depth rule the movement loop keeps on every step.
        ice.transform.position = new Vector3(_startPosition.x, _startPosition.y, _startPosition.y);
        StartCoroutine(MoveStunIce(ice, _targetTransform, _attack));
    }

    private IEnumerator MoveStunIce(SpriteRenderer _ice, Transform _targetTransform, int _attack)
    {
        Transform iceTransform = _ice.transform;

        // If the target is deactivated before the ice arrives, the loop ends without damage and
        // the ice is simply deactivated.
        while (_targetTransform.gameObject.activeSelf)
        {
            Vector2 offset = _targetTransform.position - iceTransform.position;
            // Getting within 1 unit of the target counts as a hit. The target's position is read
            // fresh each frame, so the ice homes on a moving target.
            if (offset.magnitude < 1f)
            {
                AudioManager.Instance.PlayEffect("s_sound");
                EffectManager.Instance.Activate(_targetTransform, 'I');

                Unit unit = _targetTransform.GetComponent<Unit>();
                if (unit != null)
                {
                    unit.CurHP -= _attack;
                    // Only a unit that survives the hit is frozen, for 2 seconds with a light-blue
                    // tint. A RescueUnit only loses HP.
                    if (unit.CurHP > 0)
                        unit.StopControl(2f, new Color32(120, 200, 255, 255), true);
                }
                else if (_targetTransform.GetComponent<RescueUnit>() != null)
                {
                    _targetTransform.GetComponent<RescueUnit>().CurHP -= _attack;
                }
                break;
            }

            // 초당 10 이동, z는 y를 따른다.
            Vector2 next = (Vector2)iceTransform.position + offset.normalized * Mathf.Min(10f * Time.deltaTime, offset.magnitude);
            // Each step is the smaller of 10 × deltaTime and the remaining distance. At 60 frames
            // per second that is about 0.17 per frame, so a still target 5 away comes within 1
            // unit after about 24 frames.
            iceTransform.position = new Vector3(next.x, next.y, next.y);
            yield return null;
        }

        // This line runs both after a hit and when the target has gone inactive.
        _ice.gameObject.SetActive(false);
    }
}
