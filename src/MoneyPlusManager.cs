using UnityEngine;

/// <summary>
/// Pool of the coin that rises over a dying enemy.
/// </summary>
public class MoneyPlusManager : MonoBehaviour
{
    public static MoneyPlusManager Instance;

    public MoneyPlus prMoneyPlus;
    public Transform moneyPlusTransform;

    private ObjectPool<MoneyPlus> moneyPlusPool;

    private void Awake()
    {
        Instance = this;
        moneyPlusPool = new ObjectPool<MoneyPlus>(prMoneyPlus, 30, moneyPlusTransform);
    }

    public void Activate(Vector3 _position)
    {
        MoneyPlus moneyPlus = moneyPlusPool.Take();
        if (moneyPlus != null)
            moneyPlus.Activate(_position);
    }
}
