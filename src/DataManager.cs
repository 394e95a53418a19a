using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's save: money, attackers, owned letters and upgrade levels. Read from PlayerPrefs on
/// first use and written back by SaveData.
/// </summary>
public class DataManager
{
    private static DataManager instance;
    public static DataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DataManager();
                instance.LoadData();
            }
            return instance;
        }
    }

    public System.Action<int> onMoneyChange;

    private int money;
    public int Money
    {
        get { return money; }
        set
        {
            money = value;
            if (onMoneyChange != null)
                onMoneyChange(money);
        }
    }

    public int AttackerCount;

    public Dictionary<char, bool> alphabetHaveTable;
    public Dictionary<char, int> unitLevelTable;

    // 광고 제거 구매 여부: only a purchase recorded in the save sets it.
    private bool isNoAds;
    public bool IsNoAds
    {
        get { return isNoAds; }
    }

    /// <summary>
    /// True when every letter A-Z is owned.
    /// </summary>
    public bool IsAllHave
    {
        get
        {
            for (char letter = 'A'; letter <= 'Z'; letter++)
            {
                if (!alphabetHaveTable[letter])
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// A new save starts with three attackers, 'A' owned and no money.
    /// </summary>
    private void LoadData()
    {
        money = PlayerPrefs.GetInt("Money", 0);
        AttackerCount = PlayerPrefs.GetInt("AttackerCount", 3);
        isNoAds = PlayerPrefs.GetInt("NoAds", 0) == 1;

        alphabetHaveTable = new Dictionary<char, bool>();
        for (char letter = 'A'; letter <= 'Z'; letter++)
            alphabetHaveTable.Add(letter, PlayerPrefs.GetInt("Have_" + letter, letter == 'A' ? 1 : 0) == 1);
        alphabetHaveTable.Add('!', PlayerPrefs.GetInt("Have_!", 0) == 1);

        unitLevelTable = new Dictionary<char, int>();
        for (int i = 0; i < UnitInfoTable.alphabetList.Count; i++)
        {
            char letter = UnitInfoTable.alphabetList[i];
            unitLevelTable.Add(letter, PlayerPrefs.GetInt("Level_" + letter, 0));
        }
    }

    public void SaveData()
    {
        PlayerPrefs.SetInt("Money", money);
        PlayerPrefs.SetInt("AttackerCount", AttackerCount);

        foreach (KeyValuePair<char, bool> pair in alphabetHaveTable)
            PlayerPrefs.SetInt("Have_" + pair.Key, pair.Value ? 1 : 0);

        foreach (KeyValuePair<char, int> pair in unitLevelTable)
            PlayerPrefs.SetInt("Level_" + pair.Key, pair.Value);

        PlayerPrefs.Save();
    }
}
