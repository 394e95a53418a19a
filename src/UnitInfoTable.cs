using System.Collections.Generic;

/// <summary>
/// The unit data: stats of every friendly letter, the dictionary '!' and every enemy letter, with the
/// shop, upgrade and score tables.
/// </summary>
public static class UnitInfoTable
{
    // 아군 글자: the order of the boarding and of the unit panels.
    public static List<char> alphabetList = new List<char> { 'A', 'K', 'D', 'F', 'Q', 'T', 'P', 'S', 'I', 'W', 'B' };

    public static Dictionary<char, UnitInfo> unitTable = new Dictionary<char, UnitInfo>
    {
        //                      id letter  hp  min max buff speed size range sight buffR atkDelay buffDelay attack buff  once   chasing
        { 'A', new UnitInfo(0,  'A', 40,   3,  5,  0, 3f, 1f,   0.3f, 6f,  0f, 1.0f, 0f, true,  false, false, true) },
        { 'K', new UnitInfo(1,  'K', 50,   6,  9,  0, 3f, 1f,   0.3f, 6f,  0f, 1.0f, 0f, true,  false, false, true) },
        { 'D', new UnitInfo(2,  'D', 60,   4,  6,  0, 3f, 1.2f, 0.5f, 6f,  0f, 1.5f, 0f, true,  false, false, true) },
        { 'F', Ranged(new UnitInfo(3, 'F', 50, 4, 7, 0, 3f, 1.2f, 2.5f, 6f, 0f, 2.0f, 0f, true, false, false, false)) },
        { 'Q', Ranged(new UnitInfo(4, 'Q', 40, 8, 12, 0, 3f, 1f, 6f, 8f, 0f, 2.0f, 0f, true, false, false, false)) },
        { 'T', Ranged(new UnitInfo(5, 'T', 60, 10, 15, 0, 3f, 1.5f, 8f, 9f, 0f, 3.0f, 0f, true, false, false, false)) },
        { 'P', new UnitInfo(6,  'P', 50,   0,  0,  0, 3f, 1f,   0f,   0f,  0f, 0f,   0f, false, false, true,  false) },
        { 'S', new UnitInfo(7,  'S', 50,   3,  5,  0, 3f, 1f,   0.5f, 6f,  0f, 2.0f, 0f, true,  false, false, true) },
        { 'I', Ranged(new UnitInfo(8, 'I', 40, 4, 6, 0, 3f, 1f, 6f, 8f, 0f, 2.5f, 0f, true, false, false, false)) },
        { 'W', Ranged(new UnitInfo(9, 'W', 50, 5, 8, 0, 3f, 1.2f, 3f, 6f, 0f, 3.0f, 0f, true, false, false, false)) },
        { 'B', new UnitInfo(10, 'B', 150,  0,  0,  0, 3f, 1.5f, 0.5f, 5f,  0f, 1.0f, 0f, true,  false, false, true) },
        { '!', Ranged(new UnitInfo(11, '!', 100, 5, 10, 0, 3f, 1.5f, 5f, 7f, 0f, 3.0f, 0f, true, false, false, false)) },

        // 적 글자: isChasing enemies hit when their attack box meets the target, the others from range.
        { 'e', Enemy(new UnitInfo(20, 'e', 12,   1,  3, 0, 3f, 1f,   0.3f, 7f,  0f, 2.0f, 0f, true, false, false, true), 5) },
        { '1', Enemy(new UnitInfo(21, '1', 45,   4,  7, 0, 3f, 1.2f, 0.3f, 7f,  0f, 1.5f, 0f, true, false, false, true), 10) },
        { 'l', Enemy(new UnitInfo(22, 'l', 12,   2,  3, 0, 3f, 1f,   5f,   8f,  0f, 3.0f, 0f, true, false, false, false), 8) },
        { '2', Enemy(new UnitInfo(23, '2', 40,   5,  8, 0, 3f, 1.2f, 6f,   8f,  0f, 2.5f, 0f, true, false, false, false), 15) },
        { 'm', Enemy(new UnitInfo(24, 'm', 150,  8, 12, 0, 2f, 2f,   2.5f, 8f,  0f, 3.0f, 0f, true, false, false, false), 50) },
        { '3', Enemy(new UnitInfo(25, '3', 300, 12, 18, 0, 2f, 2.5f, 3f,   8f,  0f, 3.0f, 0f, true, false, false, false), 100) },
        { 'b', Enemy(new UnitInfo(26, 'b', 800, 15, 25, 0, 2f, 3f,   4f,   10f, 0f, 3.0f, 0f, true, false, false, false), 300) },
        { 't', Enemy(new UnitInfo(27, 't', 1500, 20, 30, 0, 2f, 4f,  4f,   10f, 0f, 3.0f, 0f, true, false, false, false), 500) },
    };

    // Highest upgrade level of each letter that can be upgraded; 'A' is bought, not upgraded.
    public static Dictionary<char, int> unitMaxLevelTable = new Dictionary<char, int>
    {
        { 'K', 10 }, { 'D', 10 }, { 'F', 10 }, { 'Q', 10 }, { 'T', 10 }, { 'P', 10 }, { 'S', 10 }, { 'I', 10 }, { 'W', 10 }, { 'B', 10 },
    };

    // Shop price per unit; the n-th attacker costs n times this.
    public static Dictionary<char, int> unitMoneyTable = new Dictionary<char, int>
    {
        { 'A', 10 },
    };

    // Attack added to the low roll for each upgrade level above 1.
    public static Dictionary<char, int> unitUpgradeUnitTable = new Dictionary<char, int>
    {
        { 'A', 0 }, { 'K', 1 }, { 'D', 1 }, { 'F', 1 }, { 'Q', 2 }, { 'T', 2 }, { 'P', 0 }, { 'S', 1 }, { 'I', 1 }, { 'W', 1 }, { 'B', 0 }, { '!', 0 },
    };

    public static Dictionary<char, int> enemyScoreTable = new Dictionary<char, int>
    {
        { 'e', 10 }, { '1', 20 }, { 'l', 15 }, { '2', 30 }, { 'm', 100 }, { '3', 200 }, { 'b', 500 }, { 't', 1000 },
    };

    /// <summary>
    /// Index of the letter in alphabetList; '!' comes just after the list, any other letter is -1.
    /// </summary>
    public static int GetIndex(char _letter)
    {
        if (_letter == '!')
            return alphabetList.Count;

        return alphabetList.IndexOf(_letter);
    }

    static UnitInfo Ranged(UnitInfo _info)
    {
        _info.isRange = true;
        return _info;
    }

    static UnitInfo Enemy(UnitInfo _info, int _money)
    {
        _info.money = _money;
        return _info;
    }
}
