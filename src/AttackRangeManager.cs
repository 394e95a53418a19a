using UnityEngine;

/// <summary>
/// Pool of the markers that show where a boss is about to strike.
/// </summary>
public class AttackRangeManager : MonoBehaviour
{
    public static AttackRangeManager Instance;

    public AttackRange prAttackRange;
    public Transform attackRangeTransform;

    private ObjectPool<AttackRange> attackRangePool;

    private void Awake()
    {
        Instance = this;
        attackRangePool = new ObjectPool<AttackRange>(prAttackRange, 10, attackRangeTransform);
    }

    /// <summary>
    /// A marker that follows a moving target.
    /// </summary>
    public void Activate(Transform _target, float _scale, float _sec, Vector2 _add)
    {
        AttackRange attackRange = Take();
        if (attackRange != null)
            attackRange.Activate(_target, _scale, _sec, _add);
    }

    /// <summary>
    /// A marker at a fixed world position.
    /// </summary>
    public void Activate(Vector3 _position, float _scale, float _sec)
    {
        AttackRange attackRange = Take();
        if (attackRange != null)
            attackRange.Activate(_position, _scale, _sec);
    }

    private AttackRange Take()
    {
        AttackRange attackRange = attackRangePool.Take();
        // A marker left under its last target comes back under the pool first.
        if (attackRange != null)
            attackRange.transform.SetParent(attackRangeTransform);
        return attackRange;
    }
}
