/*
 * Drives the game scene through Play and Arena and checks the battle by what it leaves in the
 * scene: the scattered ground and walls, squad and camera movement, enemy waves and their cap,
 * each letter's attack, effects, the key gauge, money bags, the prison and game over. Each test
 * starts from a fresh engine and save through Play.Scene or Arena.Open, and Arena.Open also stops
 * GameManager's coroutines so only the units a test places take part. Time moves only through
 * Play.Wait, Engine.Frame or Arena.Ever, so every assertion reads state at a fixed simulated time.
 * Play turns off test parallelization because all tests share one engine and one save.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BattleTests
{
    [Fact]
    public void FieldIsScatteredAndWalled()
    {
        Play.Scene("game");
        GroundManager ground = Play.Find<GroundManager>();
        // Gathers every grass child's world position: more than 190 distinct ones means the tufts
        // are spread out rather than stacked, and each must lie within 120 by 60 of the origin at
        // z 1.
        Vector3[] grass = Enumerable.Range(0, ground.grassTransform.childCount).Select(i => ground.grassTransform.GetChild(i).position).ToArray();
        Assert.True(grass.Distinct().Count() > 190);
        Assert.All(grass, p => Assert.True(Mathf.Abs(p.x) <= 120f && Mathf.Abs(p.y) <= 60f && p.z == 1f));
        Transform patterns = ground.groundPatternTransform;
        Assert.All(Enumerable.Range(0, patterns.childCount), i => Assert.InRange(patterns.GetChild(i).localScale.x, 1f, 3.5f));

        ObstacleManager obstacles = Play.Find<ObstacleManager>();
        // Wall 0's collider must be 163 by 3 and wall 3 must sit at x 80; the walls are then left
        // out so that locks holds only the scattered obstacles.
        Assert.Equal(new Vector2(163f, 3f), obstacles.wallList[0].GetComponent<BoxCollider2D>().size);
        Assert.Equal(new Vector3(80f, 0f, 0f), obstacles.wallList[3].transform.position);
        Vector2[] locks = Object.FindObjectsOfType<Obstacle>().Where(o => !obstacles.wallList.Contains(o)).Select(o => (Vector2)o.transform.position).ToArray();
        Assert.True(locks.Length > 40);
        // Counting, for each obstacle, the obstacles within 5 units must give exactly 1, the
        // obstacle itself, so no two lie closer than 5.
        Assert.All(locks, a => Assert.Equal(1, locks.Count(b => Vector2.Distance(a, b) < 5f)));
        Assert.All(locks, a => Assert.True(Object.FindObjectsOfType<Obstacle>().Single(o => (Vector2)o.transform.position == a).GetComponent<CapsuleCollider2D>() != null));
    }

    [Fact]
    public void SquadFollowsThePointerAndTheCameraFollowsTheSquad()
    {
        // With five attackers and Level_Q saved, the test expects six units, one of them a Queen,
        // all starting within 2.2 of the origin.
        Play.Scene("game", new Dictionary<string, int> { { "AttackerCount", 5 }, { "Level_Q", 2 } });
        PlayerController squad = Arena.Squad;
        Assert.Equal(6, squad.unitList.Count);
        Assert.All(squad.unitList, u => Assert.True(((Vector2)u.transform.position).magnitude < 2.2f));
        Assert.Contains(squad.unitList, u => u is Queen);

        // Holding the pointer at 1080, 960 for two seconds must set isMove and carry the squad
        // centre past x 4, with the camera's x matching it to zero decimal places.
        Engine.SetPointer(true, new Vector2(1080f, 960f));
        Play.Wait(2f);
        Assert.True(squad.isMove);
        Assert.True(squad.CenterPosition.x > 4f);
        Assert.Equal(squad.CenterPosition.x, Camera.main.transform.position.x, 0);

        // Releasing must stop movement within 0.1 s; the centre may then settle up to 3 away from
        // the squad transform, must move less than 0.2 in the following second, and the
        // orthographic size must read 11.6.
        Engine.SetPointer(false, new Vector2(1080f, 960f));
        Play.Wait(0.1f);
        Assert.False(squad.isMove);
        Vector2 anchor = squad.transform.position;
        Play.Wait(3f);
        Vector2 stood = squad.CenterPosition;
        Assert.True(Vector2.Distance(anchor, stood) < 3f);
        Play.Wait(1f);
        Assert.True(Vector2.Distance(stood, squad.CenterPosition) < 0.2f);
        Assert.Equal(11.6f, Camera.main.orthographicSize, 2);

        // Far up, the camera's top edge stops at the vertical limit.
        Engine.SetPointer(true, new Vector2(540f, 1900f));
        Play.Wait(12f);
        // The world y of the screen's top edge must not exceed 40 plus 5 for every 11 of
        // orthographic size; at size 11 that bound is 40 + 5 = 45.
        Assert.True(Camera.main.ScreenToWorldPoint(new Vector2(0f, Camera.main.pixelHeight)).y <= 40f + 5f * Camera.main.orthographicSize / 11f);
    }

    [Fact]
    public void EnemyGroupsComeAroundTheSquadAndAreCounted()
    {
        Play.Scene("game");
        ControllerManager controllers = GameManager.Instance.controllerManager;

        // After 4.1 s exactly one group must exist, more than 11 from the squad centre, and the
        // 'e' count must equal its unit count.
        Play.Wait(4.1f);
        EnemyController group = controllers.enemyList.Single();
        float distance = Vector2.Distance(group.CenterPosition, Arena.Squad.CenterPosition);
        Assert.True(distance > 11f, "spawned inside the view: " + distance);
        Assert.Equal(group.unitList.Count, GameManager.Instance.enemyCountDic['e']);

        // Five seconds later the group must be nearer the squad than where it spawned.
        Play.Wait(5f);
        Assert.True(Vector2.Distance(group.CenterPosition, Arena.Squad.CenterPosition) < distance);

        // Forty more requests on top of the first group leave exactly 30 groups, and the next
        // request returns null, so 30 is where activation stops.
        for (int i = 0; i < 40; i++) controllers.Activate(Vector2.zero, new List<UnitInfo> { UnitInfoTable.unitTable['e'] });
        Assert.Equal(30, controllers.enemyList.Count);
        Assert.Null(controllers.Activate(Vector2.zero, new List<UnitInfo> { UnitInfoTable.unitTable['e'] }));
    }

    [Fact]
    public void NewLettersJoinTheWavesUntilTheBossesCome()
    {
        Play.Scene("game", new Dictionary<string, int> { { "AttackerCount", 0 } });
        HashSet<char> seen = new HashSet<char>();
        // Runs 180 simulated seconds; the assertion compares the exact sorted set of letters seen,
        // so a letter that never appears, or an extra one, fails it.
        for (int i = 0; i < 180; i++)
        {
            Play.Wait(1f);
            // Every group is struck down as it comes, as a squad would, so the waves go on.
            foreach (EnemyController group in GameManager.Instance.controllerManager.enemyList)
                foreach (Unit unit in group.unitList.ToArray())
                {
                    seen.Add(unit.ownInfo.letter);
                    // Only living units take the 10000, so a unit already at zero or below is not
                    // struck again.
                    if (unit.CurHP > 0) unit.CurHP -= 10000;
                }
        }
        Assert.Equal("123belmt", string.Concat(seen.OrderBy(c => c)));
    }

    [Fact]
    public void MeleeLettersHitTheirTargets()
    {
        // Each friendly stands 0.8 from its own '1' target, with the pairs 20 apart, so each
        // target's HP loss out of 45 can be charged to its own attacker.
        Arena.Open(new Dictionary<string, int> { { "Level_K", 5 }, { "Level_D", 1 } });
        Unit a = Arena.Friendly('A', 0f, 0f), aTarget = Arena.Enemy('1', 0.8f, 0f);
        Unit k = Arena.Friendly('K', 20f, 0f), kTarget = Arena.Enemy('1', 20.8f, 0f);
        Unit d = Arena.Friendly('D', -20f, 0f), dTarget = Arena.Enemy('1', -19.2f, 0f);
        // Level 5 gives K 60 HP, and a hit takes from that, not from the base 50.
        k.CurHP -= 3;
        Assert.Equal(57, k.CurHP);

        // Waits up to 3 s for the first CrackEffect, then fights one more second before the
        // targets' HP is read.
        Assert.True(Arena.Ever(3f, () => Arena.Showing<CrackEffect>()));
        Play.Wait(1f);
        // An HP from 1 to 42 means A dealt at least 3 of the 45 while the target still lives.
        Assert.InRange(aTarget.CurHP, 1, 45 - 3);
        // Level 5 adds 4 to K's low roll of 6, past its high roll of 9: every hit is 10.
        Assert.Contains("-10", Arena.DamageTexts());
        // With every K hit fixed at 10, the loss must be a multiple of 10: two hits take 45 to 25,
        // a loss of 20.
        Assert.Equal(0, (45 - kTarget.CurHP) % 10);
        // D must have taken at least 12 from its target by now.
        Assert.True(45 - dTarget.CurHP >= 12);
    }

    [Fact]
    public void RangedLettersShootTheirTargets()
    {
        Arena.Open(new Dictionary<string, int> { { "Level_Q", 1 }, { "Level_T", 1 }, { "Level_I", 1 }, { "Have_!", 1 } });
        Unit q = Arena.Friendly('Q', 0f, 0f), qTarget = Arena.Enemy('3', 0f, 4f);
        Unit t = Arena.Friendly('T', 30f, 0f), tTarget = Arena.Enemy('3', 30f, 5f);
        Unit i = Arena.Friendly('I', -30f, 0f), iTarget = Arena.Enemy('3', -30f, 4f);
        Unit dictionary = Arena.Friendly('!', 0f, 30f), dTarget = Arena.Enemy('3', 0f, 34f);

        // tinted notes any missile drawn in a colour other than white, frozen any frame where I's
        // target cannot act while an IceEffect shows; the check returns false so all six seconds
        // run.
        bool tinted = false, frozen = false;
        Arena.Ever(6f, () =>
        {
            tinted |= Object.FindObjectsOfType<MissileObject>().Any(m => m.ownSpriteObject.ownSpriteRenderer.color != Color.white);
            frozen |= !iTarget.IsCanControl && Arena.Showing<IceEffect>();
            return false;
        });
        // Each target must end below 300 HP, and each message names the letter whose case failed.
        Assert.True(qTarget.CurHP < 300, "queen");
        Assert.True(tTarget.CurHP < 300, "tank");
        Assert.True(iTarget.CurHP < 300 && frozen, "stun ice");
        Assert.True(dTarget.CurHP < 300 && tinted, "dictionary");
    }

    [Fact]
    public void AreaLettersHitEveryEnemyAround()
    {
        Arena.Open(new Dictionary<string, int> { { "Level_F", 1 }, { "Level_W", 1 } });
        Arena.Friendly('F', 0f, 0f);
        // Two targets flank F at 1.5 on either side, and two flank W the same way 30 units off, so
        // one attack has to reach enemies on both sides.
        Unit[] fTargets = { Arena.Enemy('3', 1.5f, 0f), Arena.Enemy('3', -1.5f, 0f) };
        Arena.Friendly('W', 30f, 0f);
        Unit[] wTargets = { Arena.Enemy('3', 31.5f, 0f), Arena.Enemy('3', 28.5f, 0f) };

        // Ever stops at the first frame where both W targets cannot act while a WizardHitEffect
        // shows.
        bool stunned = Arena.Ever(6f, () => wTargets.All(u => !u.IsCanControl) && Arena.Showing<WizardHitEffect>());
        Assert.True(stunned);
        Assert.All(fTargets, u => Assert.True(u.CurHP < 300));
        Assert.All(wTargets, u => Assert.True(u.CurHP < 300));
    }

    [Fact]
    public void PowerUpRaisesThePowerWhileItLives()
    {
        Arena.Open(new Dictionary<string, int> { { "Level_P", 1 } });
        // IsPowerUp must read true right after P is placed, with no frame run in between.
        Unit p = Arena.Friendly('P', 0f, 0f);
        Arena.Friendly('A', 1f, 0f);
        Assert.True(GameManager.Instance.IsPowerUp);
        Assert.True(Arena.Ever(3f, () => Arena.Showing<PowerupEffect>() && Arena.Showing<PowerUpAuraEffect>()));

        // Taking 100 HP from P must turn IsPowerUp off at once, again with no frame run, so the
        // flag follows P's death.
        p.CurHP -= 100;
        Assert.False(GameManager.Instance.IsPowerUp);
    }

    [Fact]
    public void StunStopsItsTargetButNeverTheBosses()
    {
        Arena.Open(new Dictionary<string, int> { { "Level_S", 1 } });
        Arena.Friendly('S', 0f, 0f);
        Unit target = Arena.Enemy('3', 0.5f, 0f);
        // The target must lose control within 4 s and take damage, then regain control within 3.5
        // s more.
        Assert.True(Arena.Ever(4f, () => !target.IsCanControl));
        Assert.True(target.CurHP < 300);
        Assert.True(Arena.Ever(3.5f, () => target.IsCanControl));

        Unit boss = Arena.Enemy('b', 30f, 30f), finalBoss = Arena.Enemy('t', -30f, 30f);
        // A direct three-second StopControl on the 'b' and 't' bosses must still leave both
        // answering IsCanControl true.
        boss.StopControl(3f, Color.red, true);
        finalBoss.StopControl(3f, Color.red, true);
        Assert.True(boss.IsCanControl && finalBoss.IsCanControl);
    }

    [Fact]
    public void DefenderShakesOffHitsWithItsShield()
    {
        Arena.Open(new Dictionary<string, int> { { "Level_B", 1 } });
        Unit defender = Arena.Friendly('B', 0f, 0f);
        Play.Wait(0.6f);

        // Right after losing 10 the defender still shows frame 0 in white; 0.25 s later it shows
        // frame 2, and HP reads 150 minus 10, so the damage itself stands.
        defender.CurHP -= 10;
        Assert.Equal(defender.aniSpriteList[0], defender.ownSpriteObject.ownSpriteRenderer.sprite);
        Assert.Equal(Color.white, defender.ownSpriteObject.ownSpriteRenderer.color);
        Play.Wait(0.25f);
        Assert.Equal(defender.aniSpriteList[2], defender.ownSpriteObject.ownSpriteRenderer.sprite);
        Assert.Equal(150 - 10, defender.CurHP);
    }

    [Fact]
    public void EnemiesAttackByTheirClass()
    {
        Arena.Open();
        // Five friendly A units each face one enemy letter, the pairs 30 apart, and each must end
        // below 40 HP.
        Unit eTarget = Arena.Friendly('A', 0f, 0f);
        Arena.Enemy('e', 0.8f, 0f);
        Unit lTarget = Arena.Friendly('A', 30f, 0f);
        Arena.Enemy('l', 30f, 4f);
        Unit mTarget = Arena.Friendly('A', -30f, 0f);
        Arena.Enemy('m', -28f, 0f);
        Unit bTarget = Arena.Friendly('A', 0f, 30f);
        Arena.Enemy('b', 2f, 30f);
        Unit tTarget = Arena.Friendly('A', 30f, 30f);
        Arena.Enemy('t', 28f, 31f);

        bool enemyMissile = false;
        float marker = 0f, longestMarker = 0f;
        Arena.Ever(6f, () =>
        {
            // A missile whose sprite is named EnemyMissile shows that at least one enemy fired.
            enemyMissile |= Object.FindObjectsOfType<MissileObject>().Any(m => m.ownSpriteObject.ownSpriteRenderer.sprite.name == "EnemyMissile");
            // marker adds one frame's time while any AttackRange shows and drops to 0 when none
            // does, so longestMarker is the longest unbroken showing.
            marker = Arena.Showing<AttackRange>() ? marker + Engine.FrameTime : 0f;
            longestMarker = System.Math.Max(longestMarker, marker);
            return false;
        });
        // The bosses' markers blink for about the 2.9 s before their attack.
        Assert.True(enemyMissile && longestMarker > 2f, "marker " + longestMarker);
        Assert.All(new[] { eTarget, lTarget, mTarget, bTarget, tTarget }, u => Assert.True(u.CurHP < 40, u.name));
    }

    [Fact]
    public void AnEnemysDeathPaysAndOffScreenOnesLeaveUnpaid()
    {
        Arena.Open();
        // isControl true makes Arena.Enemy add 1 to the 'e' count, so the death can bring it back
        // to 0.
        Unit enemy = Arena.Enemy('e', 0f, 0f, true);
        Play.Wait(0.6f);

        // The kill moves one from enemyCountDic to enemyDieCountDic and gives 5 money and 5 key
        // energy at once; the score of 10 shows only 0.6 s later, when the unit is also inactive.
        enemy.CurHP -= 100;
        Assert.Equal(1, GameManager.Instance.enemyDieCountDic['e']);
        Assert.Equal(0, GameManager.Instance.enemyCountDic['e']);
        Assert.Equal(5, GameManager.Instance.GetMoney);
        Assert.Equal(5, GameManager.Instance.KeyEnergy);
        Assert.True(Arena.Showing<MoneyPlus>() && Arena.Showing<DieEffect>());
        Play.Wait(0.6f);
        Assert.Equal(10, GameManager.Instance.Score);
        Assert.False(enemy.gameObject.activeSelf);

        Unit away = Arena.Enemy('e', 0f, 8f, true);
        Play.Wait(1f);
        // Moved 60 to the right, the unit must still be active 24 s later and gone 1.5 s after
        // that, lowering the live count without counting a death or adding score.
        away.transform.position = new Vector3(60f, 8f, 8f);
        Play.Wait(24f);
        Assert.True(away.gameObject.activeSelf);
        Play.Wait(1.5f);
        Assert.False(away.gameObject.activeSelf);
        Assert.Equal(0, GameManager.Instance.enemyCountDic['e']);
        Assert.Equal(1, GameManager.Instance.enemyDieCountDic['e']);
        Assert.Equal(10, GameManager.Instance.Score);
    }

    [Fact]
    public void EveryEffectShowsAndHides()
    {
        Arena.Open();
        Unit target = Arena.Friendly('A', 0f, 0f);
        List<Transform> shown = new List<Transform>();
        // Shows one effect per key character at the origin, three more on the target's transform
        // and a die effect, and checks each is active before any frame runs.
        foreach (char key in "AKDFWsMQTPpbm") shown.Add(EffectManager.Instance.Activate(Vector2.zero, key));
        foreach (char key in "WHI") EffectManager.Instance.Activate(target.transform, key);
        EffectManager.Instance.ActivateDieEffect(Vector2.zero, 0.5f);

        Assert.All(shown, t => Assert.True(t.gameObject.activeSelf));
        Assert.True(Arena.Showing<WizardRainbowEffect>() && Arena.Showing<WizardHitEffect>() && Arena.Showing<IceEffect>() && Arena.Showing<DieEffect>());
        // After 3 s no active Effect may remain, so each one shown above ends within that time.
        Play.Wait(3f);
        Assert.Empty(Object.FindObjectsOfType<Effect>());
    }

    [Fact]
    public void KeyGaugeFillsAndGivesAKey()
    {
        Arena.Open();
        KeyGauge keyGauge = UIManager.Instance.gameUI.keyGauge;

        // 10 energy fills the bar to 0.5, 10 of 20, once 0.6 s have passed.
        GameManager.Instance.KeyEnergy = 10;
        Play.Wait(0.6f);
        Assert.Equal(0.5f, keyGauge.keyGaugeBar.fillAmount, 3);

        // 23 passes 20: one key shows as x1, 3 energy carries over and KEY_ENERGY_MAX reads 25,
        // while the bar settles at 3/20, a fill of 0.15.
        GameManager.Instance.KeyEnergy = 23;
        Play.Wait(0.6f);
        Assert.Equal("x1", keyGauge.keyCountText.text);
        Assert.Equal(3, GameManager.Instance.KeyEnergy);
        Assert.Equal(25, CustomConstants.KEY_ENERGY_MAX);
        Assert.True(keyGauge.keyImage.gameObject.activeSelf);
        Play.Wait(0.6f);
        Assert.Equal(3f / 20f, keyGauge.keyGaugeBar.fillAmount, 3);

        // Reloading the game scene puts KEY_ENERGY_MAX back at 20.
        Play.Load("game");
        Assert.Equal(20, CustomConstants.KEY_ENERGY_MAX);
    }

    [Fact]
    public void MoneyBagPaysOnceOnScreenAndHidesOffScreen()
    {
        Arena.Open();
        Arena.Friendly('A', 0f, 0f);
        MoneyBagManager bags = GameManager.Instance.moneyBagManager;
        Play.Wait(1.1f);

        // A bag of 40 placed 0.3 from the friendly A must pay 40 within a second with its coins
        // showing, then hide within two more seconds without paying again.
        bags.Activate(new Vector2(0.3f, 0.3f), 40);
        MoneyBag bag = bags.moneyBagList[0];
        Play.Wait(1f);
        Assert.Equal(40, GameManager.Instance.GetMoney);
        Assert.True(bag.coinList.All(c => c.ownTransform.gameObject.activeSelf));
        Play.Wait(2f);
        Assert.False(bag.gameObject.activeSelf);
        Assert.Equal(40, GameManager.Instance.GetMoney);

        // A bag at 60, 30 must still be active after 29 s and gone by 31 s, leaving money at 40.
        bags.Activate(new Vector2(60f, 30f), 40);
        MoneyBag far = bags.moneyBagList.Last();
        Play.Wait(29f);
        Assert.True(far.gameObject.activeSelf);
        Play.Wait(2f);
        Assert.False(far.gameObject.activeSelf);
        Assert.Equal(40, GameManager.Instance.GetMoney);
    }

    [Fact]
    public void PrisonIsPointedAtBrokenAndItsPrisonerWalksOff()
    {
        Arena.Open(new Dictionary<string, int> { { "Level_D", 5 } });
        RescueUnit prison = GameManager.Instance.rescueUnit;
        Text meter = GameManager.Instance.prisonNavigation.meterText;
        Play.Wait(0.1f);
        // The meter shows the integer part of the distance from the camera to a point 1.5 above
        // the prison, then M: a distance of 37.8 reads 37M.
        float distance = ((Vector2)prison.transform.position + new Vector2(0f, 1.5f) - (Vector2)Camera.main.transform.position).magnitude;
        Assert.Equal((int)distance + "M", meter.text);
        Assert.True(meter.gameObject.activeSelf);

        // Moving the prison to 1, 1, close to the origin, must hide the meter within 0.1 s.
        prison.transform.position = new Vector3(1f, 1f, 1f);
        Play.Wait(0.1f);
        Assert.False(meter.gameObject.activeSelf);

        // The squad's level-5 D hits the jail as it hits units: 4 added to its low roll of 4, past
        // its high roll of 6, so every hit is 8.
        Assert.True(Arena.Ever(3f, () => prison.CurHP < 300));
        Assert.Equal(300 - 8, prison.CurHP);

        // At 8 HP one more 8-point hit breaks the prison; once it is inactive its prisoner must be
        // active, say THANK YOU in a balloon and move more than 2 within 2 s.
        prison.CurHP = 8;
        Arena.Friendly('A', -0.5f, 2.5f);
        Arena.Friendly('A', 2.5f, 2.5f);
        Assert.True(Arena.Ever(10f, () => !prison.gameObject.activeSelf));
        PrisonerUnit prisoner = prison.prisonerUnit;
        Assert.True(prisoner.gameObject.activeSelf);
        Assert.Contains(Object.FindObjectsOfType<DialogBalloon>(), b => b.ownText.text == "THANK YOU");
        Vector3 freed = prisoner.transform.position;
        Play.Wait(2f);
        Assert.True(Vector2.Distance(freed, prisoner.transform.position) > 2f);
    }

    [Fact]
    public void GameOverBanksTheMoneyAndReturnsToTheTitle()
    {
        Play.Scene("game", new Dictionary<string, int> { { "AttackerCount", 1 }, { "Money", 100 } });
        // Stopping the coroutines keeps waves away, and GetMoney of 75 stands for what the run
        // earned.
        GameManager.Instance.StopAllCoroutines();
        GameManager.Instance.GetMoney = 75;

        // Killing the only unit must switch the state to GameOver between 0.4 and 0.6 s later, by
        // which time the saved 100 plus the earned 75 are banked as 175.
        Arena.Squad.unitList[0].CurHP -= 100;
        Play.Wait(0.4f);
        Assert.Equal(eGameState.Game, GameManager.Instance.CurState);
        Play.Wait(0.2f);
        Assert.Equal(eGameState.GameOver, GameManager.Instance.CurState);
        Assert.Equal(175, DataManager.Instance.Money);

        // Main must be active 2.5 s later; one short wait after that its MoneyText reads 175, and
        // the prefs file on disk holds the same amount.
        Play.Wait(2.5f);
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        Play.Wait(0.1f);
        Assert.Equal("175", Play.Named("MoneyText").GetComponent<Text>().text);
        Assert.Contains("\"Money\": 175", System.IO.File.ReadAllText(PlayerPrefs.FilePath));
    }
}
