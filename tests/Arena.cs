using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Test helper: the game scene as the start builds it, with an empty squad and no enemy waves, so a
/// test places the units it needs through the scene's own UnitManager and ControllerManager.
/// </summary>
public static class Arena
{
    static readonly Dictionary<char, eUnitType> friendlyTypes = new Dictionary<char, eUnitType>
    {
        { 'A', eUnitType.Short }, { 'K', eUnitType.Short }, { 'D', eUnitType.Devil }, { 'F', eUnitType.ShortRange }, { 'Q', eUnitType.Long },
        { 'T', eUnitType.LongRange }, { 'P', eUnitType.AttackUp }, { 'S', eUnitType.ShortStun }, { 'I', eUnitType.LongStun },
        { 'W', eUnitType.ShortRangeStun }, { 'B', eUnitType.Defender }, { '!', eUnitType.Dictionary },
    };

    public static void Open(Dictionary<string, int> save = null)
    {
        save = save ?? new Dictionary<string, int>();
        if (!save.ContainsKey("AttackerCount")) save["AttackerCount"] = 0;
        Play.Scene("game", save);
        GameManager.Instance.StopAllCoroutines();
    }

    public static PlayerController Squad { get { return GameManager.Instance.controllerManager.playerController; } }

    /// <summary>A friendly unit in a squad of its own, so units placed apart stay apart.</summary>
    public static Unit Friendly(char letter, float x, float y)
    {
        PlayerController squad = new GameObject("Squad").AddComponent<PlayerController>();
        squad.ownTransform = squad.transform;
        squad.transform.position = new Vector3(x, y, 0f);
        UnitInfo info = new UnitInfo(UnitInfoTable.unitTable[letter]);
        Unit unit = UnitManager.Instance.Activate(info, squad, friendlyTypes[letter], new Vector2(x, y), "Friendly", false);
        squad.unitList.Add(unit);
        squad.totalSize += info.size;
        return unit;
    }

    /// <summary>An enemy group that stands where it is put (no controller movement).</summary>
    public static Unit Enemy(char letter, float x, float y, bool isControl = false)
    {
        EnemyController controller = GameManager.Instance.controllerManager.Activate(new Vector2(x, y), new List<UnitInfo> { UnitInfoTable.unitTable[letter] }, isControl);
        if (isControl) GameManager.Instance.enemyCountDic[letter]++;
        return controller.unitList[0];
    }

    /// <summary>Runs frame by frame, noting whether the check ever held.</summary>
    public static bool Ever(float seconds, System.Func<bool> check)
    {
        for (int i = 0; i < seconds * 60; i++)
        {
            Engine.Frame(Engine.FrameTime);
            if (check()) return true;
        }
        return false;
    }

    public static bool Showing<T>() where T : Component { return Object.FindObjectsOfType<T>().Length > 0; }

    public static IEnumerable<string> DamageTexts()
    {
        return Object.FindObjectsOfType<DamageText>().Select(d => d.damageText.text);
    }

    /// <summary>A unit of a class no scene places, built as the scene builders build unit prefabs.</summary>
    public static T Place<T>(UnitInfo info, Controller controller, float x, float y, string tag) where T : Unit
    {
        GameObject go = new GameObject(typeof(T).Name);
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = Build.Art(typeof(T).Name);
        T unit = go.AddComponent<T>();
        unit.ownCapsuleCollider = go.AddComponent<CapsuleCollider2D>();
        unit.ownRigidBody = go.AddComponent<Rigidbody2D>();
        unit.ownSpriteObject = Build.Pair(renderer);
        unit.aniSpriteList = Build.Frames(typeof(T).Name, 4);
        unit.Activate(info, controller, renderer.sprite, new Vector2(x, y), tag);
        controller.unitList.Add(unit);
        return unit;
    }

    public static UnitInfo Info(char letter, int hp, int minAttack, int maxAttack, float range, float delay, bool isRange)
    {
        UnitInfo info = new UnitInfo(0, letter, hp, minAttack, maxAttack, 0, 3f, 1f, range, 8f, 0f, delay, 1f, true, false, false, !isRange);
        info.isRange = isRange;
        return info;
    }
}
