/*
 * Holds one unit's stats: health, an attack range given as minAttack and maxAttack, buff values,
 * speeds, ranges, delays, size and behaviour flags. Serializable lets Unity save it and edit it in
 * the inspector. One constructor copies another instance field by field. The other builds from
 * explicit values but takes no money or isRange argument. ToString builds a one-line summary for
 * logging.
 */
using UnityEngine;

[System.Serializable]
public class UnitInfo 
{
	public int id;
	public int hp;
	public int minAttack;
	public int maxAttack;
	public int buff;
    public int money;

	public char letter;
    
	public float speed;
    public float attackRange;
    public float sightRange;
    public float buffRange;

	public float attackDelay;
    public float buffDelay;

    public float size;

	public bool hasAttack;
	public bool hasBuff;
    public bool hasBuffOnce;
    public bool isChasing;
    public bool isRange;

    /// <summary>
    /// Every field is a value type, so the new instance shares no state with the source; changing
    /// its hp leaves the original unchanged. This constructor also carries over money and isRange.
    /// </summary>
    public UnitInfo(UnitInfo _unitInfo)
    {
        id = _unitInfo.id;
        hp = _unitInfo.hp;
        minAttack = _unitInfo.minAttack;
        maxAttack = _unitInfo.maxAttack;
        buff = _unitInfo.buff;
        letter = _unitInfo.letter;
        speed = _unitInfo.speed;
        sightRange = _unitInfo.sightRange;
        attackRange = _unitInfo.attackRange;
        buffRange = _unitInfo.buffRange;
        attackDelay = _unitInfo.attackDelay;
        buffDelay = _unitInfo.buffDelay;
        size = _unitInfo.size;
        hasAttack = _unitInfo.hasAttack;
        hasBuff = _unitInfo.hasBuff;
        hasBuffOnce = _unitInfo.hasBuffOnce;
        isChasing = _unitInfo.isChasing;
        money = _unitInfo.money;
        isRange = _unitInfo.isRange;
    }

    public UnitInfo(int _id, char _letter, int _hp, int _minAttack, int _maxAttack, int _buff, float _speed, float _size, 
		float _attackRange, float _sightRange, float _buffRange, float _attackDelay, float _buffDelay, bool _hasAttack, bool _hasBuff, bool _hasBuffOnce, bool _isChasing)
	{
		id = _id;
		letter = _letter;
		hp = _hp;
		minAttack = _minAttack;
		maxAttack = _maxAttack;
		buff = _buff;
		speed = _speed;
		size = _size;
        sightRange = _sightRange;
		attackRange = _attackRange;
		buffRange = _buffRange;
		attackDelay = _attackDelay;
		buffDelay = _buffDelay;
		hasAttack = _hasAttack;
		hasBuff = _hasBuff;
        hasBuffOnce = _hasBuffOnce;
        isChasing = _isChasing;
        // No parameter supplies money or isRange, so money is set to 0 here and isRange keeps its
        // default of false.
        money = 0;
    }
    public override string ToString()
    {
        // Only maxAttack is shown, not minAttack, and money, letter, sightRange, hasBuffOnce,
        // isChasing and isRange are left out of the text.
        return "ID : " + id.ToString() 
            + " HP : " + hp.ToString() + " ATTACK : " + maxAttack.ToString() + " BUFF : " + buff.ToString()
            + " SPEED : " + speed.ToString() + " SIZE : " + size.ToString() + " attackRange : " + attackRange.ToString()
            + " buffRange: " + buffRange.ToString()
            + "ATTACKDELAY : " + attackDelay.ToString()
            + " BuffDelay : " + buffDelay.ToString()
            + " HasAttack : " + hasAttack.ToString() + " hasBuff : " + hasBuff.ToString()
            ;
    }
}
