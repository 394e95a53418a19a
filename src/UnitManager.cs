using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of every kind of unit, one per eUnitType; a unit taken from its pool gets its letter's sprite
/// and starts through Unit.Activate.
/// </summary>
public class UnitManager : MonoBehaviour
{
    public static UnitManager Instance;

    public Transform unitParentTransform;

    // One prefab and pool size per eUnitType, in the enum's order.
    public List<Unit> prUnitList;
    public List<int> unitCountList;

    public List<SpriteWithTag> unitSpriteList;

    private Dictionary<eUnitType, ObjectPool<Unit>> unitPoolDic;

    private void Awake()
    {
        Instance = this;

        unitPoolDic = new Dictionary<eUnitType, ObjectPool<Unit>>();
        for (int i = 0; i < prUnitList.Count; i++)
            unitPoolDic.Add((eUnitType)i, new ObjectPool<Unit>(prUnitList[i], unitCountList[i], unitParentTransform));
    }

    /// <summary>
    /// Returns the started unit, or null when every unit of that type is in use.
    /// </summary>
    public Unit Activate(UnitInfo _info, Controller _controller, eUnitType _type, Vector2 _position, string _tag, bool _isFirst)
    {
        Unit unit = unitPoolDic[_type].Take();
        if (unit == null)
            return null;

        unit.Activate(_info, _controller, GetSprite(_info.letter), _position, _tag, _isFirst);
        return unit;
    }

    private Sprite GetSprite(char _letter)
    {
        for (int i = 0; i < unitSpriteList.Count; i++)
        {
            if (unitSpriteList[i].tag == _letter)
                return unitSpriteList[i].sprite;
        }
        return null;
    }
}
