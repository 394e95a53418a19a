/*
 * Drives one battle from Start to game over. Start resets the key gauge maximum, starts the battle
 * music, boards the saved squad around the player controller and places the prison. Two endless
 * coroutines then spawn enemy groups every 4 seconds and money bags every 10 seconds. The money
 * and key properties raise their events on every set so UI can follow them. The first switch of
 * CurState to GameOver stops both coroutines, adds the battle's money to the save, writes it, and
 * loads the title scene two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the battle: boards the saved squad, places the prison, sends enemy groups at the squad (stronger
/// letters as time passes), drops money bags, and at game over banks the money and returns to the title.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public ControllerManager controllerManager;
    public MoneyBagManager moneyBagManager;
    public RescueUnit rescueUnit;
    public PrisonNavigation prisonNavigation;

    public System.Action<int> onGetMoneyChange;
    public System.Action<int> onKeyEnergyChange;
    public System.Action<int> onKeyCountChange;

    // 적 글자, in the order they join the battle: one more every 20 seconds.
    private static readonly char[] enemyLetters = { 'e', 'l', '1', '2', 'm', '3', 'b', 't' };

    public Dictionary<char, int> enemyCountDic;
    public Dictionary<char, int> enemyDieCountDic;

    public int Score;
    public bool IsPowerUp;

    private int getMoney;
    public int GetMoney
    {
        get { return getMoney; }
        set
        {
            getMoney = value;
            if (onGetMoneyChange != null)
                onGetMoneyChange(getMoney);
        }
    }

    private int keyEnergy;
    public int KeyEnergy
    {
        get { return keyEnergy; }
        set
        {
            keyEnergy = value;
            if (onKeyEnergyChange != null)
                onKeyEnergyChange(keyEnergy);
        }
    }

    private int keyCount;
    public int KeyCount
    {
        get { return keyCount; }
        set
        {
            keyCount = value;
            if (onKeyCountChange != null)
                onKeyCountChange(keyCount);
        }
    }

    private eGameState curState;
    public eGameState CurState
    {
        get { return curState; }
        set
        {
            // OnGameOver runs only on a change into GameOver. Setting GameOver again while already
            // in it does nothing, so the money is banked once.
            bool isChanged = curState != value;
            curState = value;

            if (isChanged && curState == eGameState.GameOver)
                OnGameOver();
        }
    }

    private void Awake()
    {
        Instance = this;

        // Both counters start every enemy letter at 0, so UpdateEnemy can index them without
        // checking for a missing key.
        enemyCountDic = new Dictionary<char, int>();
        enemyDieCountDic = new Dictionary<char, int>();
        for (int i = 0; i < enemyLetters.Length; i++)
        {
            enemyCountDic.Add(enemyLetters[i], 0);
            enemyDieCountDic.Add(enemyLetters[i], 0);
        }
    }

    private void Start()
    {
        // Every battle's key gauge starts from the first max; KeyGauge raises it per key.
        CustomConstants.KEY_ENERGY_MAX = 20;
        AudioManager.Instance.SetBGM("bgm_battle");
        AudioManager.Instance.PlayBGM(true, 3f);

        TakeOff();
        PlacePrison();

        StartCoroutine("UpdateEnemy");
        StartCoroutine("UpdateMoneyBag");
    }

    /// <summary>
    /// Boards the squad by MainManager's rule: 'A' once per attacker, every other letter with a level
    /// above 0, and '!' when owned.
    /// </summary>
    private void TakeOff()
    {
        for (int i = 0; i < UnitInfoTable.alphabetList.Count; i++)
        {
            char letter = UnitInfoTable.alphabetList[i];

            // 'A' is checked separately from the max-level table, and it boards AttackerCount
            // times. Other letters board once when their saved level is above 0. For example,
            // AttackerCount 3 with only 'F' at level 2 boards three 'A' units and one 'F'.
            if (UnitInfoTable.unitMaxLevelTable.ContainsKey(letter) || letter == 'A')
            {
                int unitCount = (letter == 'A') ? DataManager.Instance.AttackerCount : ((DataManager.Instance.unitLevelTable[letter]) > 0 ? 1 : 0);

                for (int j = 0; j < unitCount; j++)
                    AddFriendly(letter);
            }
        }

        if (DataManager.Instance.alphabetHaveTable['!'])
            AddFriendly('!');
    }

    private void AddFriendly(char _letter)
    {
        PlayerController playerController = controllerManager.playerController;
        UnitInfo unitInfo = new UnitInfo(UnitInfoTable.unitTable[_letter]);
        // Each unit starts at a random offset of up to 1.5 on each axis from the player
        // controller.
        Vector2 position = (Vector2)playerController.ownTransform.position + new Vector2(Util.GetRand(-1.5f, 1.5f), Util.GetRand(-1.5f, 1.5f));

        Unit unit = UnitManager.Instance.Activate(unitInfo, playerController, GetUnitType(_letter), position, "Friendly", true);
        if (unit == null)
            return;

        // Only a unit that actually spawned joins the list and adds its size to totalSize.
        playerController.unitList.Add(unit);
        playerController.totalSize += unitInfo.size;
    }

    private eUnitType GetUnitType(char _letter)
    {
        switch (_letter)
        {
            case 'D': return eUnitType.Devil;
            case 'F': return eUnitType.ShortRange;
            case 'Q': return eUnitType.Long;
            case 'T': return eUnitType.LongRange;
            case 'P': return eUnitType.AttackUp;
            case 'S': return eUnitType.ShortStun;
            case 'I': return eUnitType.LongStun;
            case 'W': return eUnitType.ShortRangeStun;
            case 'B': return eUnitType.Defender;
            case '!': return eUnitType.Dictionary;
            // 'A' and any letter not listed fight as Short.
            default: return eUnitType.Short;
        }
    }

    /// <summary>
    /// The prison stands somewhere inside the walls, at least 20 away from the start.
    /// </summary>
    private void PlacePrison()
    {
        Vector2 position;
        do
        {
            // Points within 20 of the origin are drawn again, so the prison lands inside the 120 ×
            // 60 box but away from the centre.
            position = new Vector2(Util.GetRand(-60f, 60f), Util.GetRand(-30f, 30f));
        } while (position.magnitude < 20f);

        rescueUnit.transform.position = new Vector3(position.x, position.y, position.y);
        prisonNavigation.Activate(rescueUnit.transform);
    }

    /// <summary>
    /// Every 4 seconds a group comes at the squad from just outside the view. A letter that has just
    /// joined comes first; the bosses come one at a time.
    /// </summary>
    private IEnumerator UpdateEnemy()
    {
        WaitForSeconds waitSec = new WaitForSeconds(4f);
        float startTime = Time.time;

        while (true)
        {
            yield return waitSec;

            // joined is how many letters have entered: 1 for the first 20 seconds, 2 from 20 to 40
            // seconds, capped at 8. At 50 seconds, 50 / 20 = 2.5 truncates to 2, plus 1 gives 3,
            // so the newest letter is '1'.
            int joined = Mathf.Clamp((int)((Time.time - startTime) / 20f) + 1, 1, enemyLetters.Length);
            char letter = enemyLetters[joined - 1];

            // Once the newest letter has a count above 0, a letter is drawn instead with
            // Util.GetRand(0, joined) as the index.
            if (enemyCountDic[letter] > 0)
                letter = enemyLetters[Util.GetRand(0, joined)];

            // isBoss is decided before the swap to 'e', so a boss letter that already has a count
            // spawns a single 'e' instead.
            bool isBoss = letter == 'b' || letter == 't';
            if (isBoss && enemyCountDic[letter] > 0)
                letter = 'e';

            // Groups grow as the battle goes on: two or three at first, up to ten.
            int count = (isBoss || letter == 'm' || letter == '3') ? 1 : Util.GetRand(2, 3 + joined);
            // The group-size bound 3 + joined grows from 4 to 11 as letters join. Bosses, 'm' and
            // '3' always come alone.
            ActivateEnemy(letter, count);
        }
    }

    private void ActivateEnemy(char _letter, int _count)
    {
        List<UnitInfo> unitInfoList = new List<UnitInfo>();
        for (int i = 0; i < _count; i++)
            unitInfoList.Add(UnitInfoTable.unitTable[_letter]);

        float angle = Util.GetRand(0f, 360f) * Mathf.Deg2Rad;
        // The distance is the camera's orthographic half-height plus 3, measured from the squad
        // centre in a random direction.
        float distance = Camera.main.orthographicSize + 3f;
        Vector2 position = SquadPosition + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * distance;
        // Spawn points are clamped to ±75 by ±36, a little past the prison's ±60 by ±30 range.
        position = new Vector2(Mathf.Clamp(position.x, -75f, 75f), Mathf.Clamp(position.y, -36f, 36f));

        EnemyController enemyController = controllerManager.Activate(position, unitInfoList);
        if (enemyController != null)
            enemyCountDic[_letter] += enemyController.unitList.Count;
    }

    private IEnumerator UpdateMoneyBag()
    {
        WaitForSeconds waitSec = new WaitForSeconds(10f);

        while (true)
        {
            yield return waitSec;

            float angle = Util.GetRand(0f, 360f) * Mathf.Deg2Rad;
            // Bags land 4 to 10 units from the squad, each worth Util.GetRand(10, 51).
            Vector2 position = SquadPosition + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * Util.GetRand(4f, 10f);
            moneyBagManager.Activate(position, Util.GetRand(10, 51));
        }
    }

    private Vector2 SquadPosition
    {
        get
        {
            PlayerController playerController = controllerManager.playerController;
            // When no units are left, the controller's own position is used as the squad position.
            return playerController.unitList.Count > 0 ? playerController.CenterPosition : (Vector2)playerController.ownTransform.position;
        }
    }

    private void OnGameOver()
    {
        // Stopping both coroutines means nothing spawns during the two seconds before the scene
        // loads.
        StopAllCoroutines();

        // The Money setter raises onMoneyChange, and SaveData then writes the new total along with
        // the rest of the save.
        DataManager.Instance.Money += GetMoney;
        DataManager.Instance.SaveData();
        Debug.Log("GAME OVER score " + Score + " money +" + GetMoney);

        Invoke("LoadMain", 2f);
    }

    private void LoadMain()
    {
        SceneManager.LoadSceneAsync("main");
    }
}
