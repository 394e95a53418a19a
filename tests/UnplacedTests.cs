/*
 * Builds small game scenes and checks the behaviour of unit, projectile, effect and UI components
 * that no scene places. Each test first calls Arena.Open, then adds units and components at fixed
 * positions. It then advances game time with Play.Wait or polls with Arena.Ever until a deadline,
 * and asserts on hit points, colours, positions and active state. The expected numbers assume that
 * enemy unit '3' starts at 300 HP and friendly unit 'A' at 40.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Classes no scene places: each test places them in the game scene the start builds.
/// </summary>
public class UnplacedTests
{
    /// <summary>
    /// Builds an enemy group of count identical '3' units at (x, y) through the game's controller
    /// manager. The tests use it for a real target group or a far-away owner.
    /// </summary>
    static EnemyController Group(int count, float x, float y)
    {
        List<UnitInfo> infos = Enumerable.Repeat(UnitInfoTable.unitTable['3'], count).ToList();
        return GameManager.Instance.controllerManager.Activate(new Vector2(x, y), infos, false);
    }

    [Fact]
    public void MissileLauncherFiresAPairAtHalfDamageEach()
    {
        Arena.Open();
        Unit target = Arena.Enemy('3', 0f, 4f);
        Arena.Place<MissileLauncher>(Arena.Info('Q', 50, 10, 10, 6f, 3f, true), Arena.Squad, 0f, 0f, "Friendly");

        // Polls for up to 5 s until exactly two missiles exist at once, so a single shot must
        // spawn them as a pair.
        Assert.True(Arena.Ever(5f, () => Object.FindObjectsOfType<MissileObject>().Length == 2));
        Assert.All(Object.FindObjectsOfType<MissileObject>(), m => Assert.Equal(5, m.attack));
        // Two missiles at 5 each take the 300 HP target to 290.
        Assert.True(Arena.Ever(2f, () => target.CurHP == 290));
    }

    [Fact]
    public void HealerHealsItsGroupButNotItself()
    {
        Arena.Open();
        Unit other = Arena.Friendly('A', 0f, 0f);
        UnitInfo info = new UnitInfo(0, 'Q', 50, 0, 0, 5, 3f, 1f, 0f, 0f, 0f, 1f, 1f, false, true, false, false);
        Healer healer = Arena.Place<Healer>(info, other.controller, 1f, 0f, "Friendly");
        // Both lose 20. Within 1.1 s the other unit goes from 20 to 25 while the healer stays 20
        // below its start, at 30.
        other.CurHP -= 20;
        healer.CurHP -= 20;

        Play.Wait(1.1f);
        Assert.Equal(25, other.CurHP);
        Assert.Equal(30, healer.CurHP);
    }

    [Fact]
    public void ChainHitsTheTargetsWholeGroup()
    {
        Arena.Open();
        EnemyController group = Group(3, 0f, 3f);
        Arena.Place<Chain>(Arena.Info('Q', 50, 4, 7, 6f, 1f, true), Arena.Squad, 0f, 0f, "Friendly");

        // Every unit of the three-unit group must lose exactly 7 once (300 - 7), not just the unit
        // targeted first.
        Assert.True(Arena.Ever(3f, () => group.unitList.All(u => u.CurHP == 300 - 7)));
    }

    [Theory]
    [InlineData(typeof(Gun), "Friendly")]
    [InlineData(typeof(Poison), "Enemy")]
    [InlineData(typeof(Zombie), "Friendly")]
    [InlineData(typeof(KnockBackRange), "Enemy")]
    [InlineData(typeof(KnockBackSolo), "Friendly")]
    public void TintingAttackersTurnGreenAndBack(System.Type type, string tag)
    {
        Arena.Open();
        Controller controller = tag == "Friendly" ? Arena.Squad : Group(1, 50f, 50f);
        // Place is generic, so reflection binds it to the runtime type from the theory data. Enemy
        // units get their own distant group as owner instead of the squad.
        Unit unit = (Unit)typeof(Arena).GetMethod("Place").MakeGenericMethod(type)
            .Invoke(null, new object[] { Arena.Info(tag == "Friendly" ? 'Q' : 'e', 50, 1, 1, 1f, 1f, false), controller, 0f, 0f, tag });
        // The colour the sprite returns to after the tint: white for friendly units, black for
        // enemy units.
        Color rest = tag == "Friendly" ? Color.white : Color.black;

        unit.Attack();
        Play.Wait(0.5f);
        // The green tint must still show 0.5 s after the attack and be gone by 1.05 s.
        Assert.Equal(Color.green, unit.ownSpriteObject.ownSpriteRenderer.color);
        Play.Wait(0.55f);
        Assert.Equal(rest, unit.ownSpriteObject.ownSpriteRenderer.color);
    }

    static GunBullet Bullet()
    {
        // Gives the bullet a sprite and its sprite pair, which Activate is expected to use.
        SpriteRenderer renderer = Build.SpriteObj("GunBullet", null, Build.Art("GunBullet", 0.3f, 0.3f, 0.5f));
        GunBullet bullet = renderer.gameObject.AddComponent<GunBullet>();
        bullet.ownSpriteObject = Build.Pair(renderer);
        return bullet;
    }

    [Fact]
    public void GunBulletHitsCloseTargetsAndGivesUpAfterFiveSeconds()
    {
        Arena.Open();
        Unit target = Arena.Enemy('3', 5f, 0f);
        GunBullet bullet = Bullet();
        bullet.Activate(Vector2.zero, Vector2.right, target.transform, 12, "Friendly");
        Play.Wait(0.6f);
        // The bullet flies right toward the target 5 units away and must hit within 0.6 s: 300 -
        // 12 = 288. It is then switched off.
        Assert.Equal(288, target.CurHP);
        Assert.False(bullet.gameObject.activeSelf);

        GunBullet miss = Bullet();
        miss.Activate(Vector2.zero, Vector2.left, target.transform, 12, "Friendly");
        Play.Wait(4.9f);
        // Fired away from the target, it is still active at 4.9 s and inactive by 5.1 s, and the
        // target's HP stays 288.
        Assert.True(miss.gameObject.activeSelf);
        Play.Wait(0.2f);
        Assert.False(miss.gameObject.activeSelf);
        Assert.Equal(288, target.CurHP);
    }

    [Fact]
    public void PoisonBottleArcsThenHurtsTheOtherSideFourTimes()
    {
        Arena.Open();
        Unit enemy = Arena.Enemy('3', 10f, 0f);
        Unit friend = Arena.Friendly('A', 11f, 0f);
        // Switches off both units' attacks so that only the bottle can change their HP.
        enemy.ownInfo.hasAttack = friend.ownInfo.hasAttack = false;
        SpriteRenderer renderer = Build.SpriteObj("PoisonBottle", null, Build.Art("PoisonBottle", 0.5f, 0.5f, 0.5f));
        PoisonBottle bottle = renderer.gameObject.AddComponent<PoisonBottle>();
        bottle.ownSpriteObject = Build.Pair(renderer);
        bottle.sprite_poisonBottle = renderer.sprite;
        bottle.sprite_cloud = Build.Art("Cloud", 1f, 1f, 0.5f);

        bottle.Activate(Vector2.zero, new Vector2(10f, 0f), 5, "Friendly");
        Play.Wait(0.5f);
        // Halfway through the flight the bottle is above y = 1, which shows an arc rather than a
        // straight path along y = 0.
        Assert.True(bottle.transform.position.y > 1f);
        Play.Wait(0.55f);
        Assert.Equal(bottle.sprite_cloud, renderer.sprite);

        Play.Wait(6f);
        // Four ticks of 5 hit the enemy (300 - 20). The friendly unit, 1 unit away, stays at its
        // full 40.
        Assert.Equal(300 - 4 * 5, enemy.CurHP);
        Assert.Equal(40, friend.CurHP);
        Assert.False(bottle.gameObject.activeSelf);
    }

    [Fact]
    public void KeyEnergyFliesToTheKeyIcon()
    {
        Arena.Open();
        GameObject go = Build.SpriteObj("KeyEnergyMass", null, Build.Art("KeyEnergyMass", 0.5f, 0.5f, 0.5f)).gameObject;
        KeyEnergyMassEffect effect = go.AddComponent<KeyEnergyMassEffect>();
        effect.ownParticleSystem = go.AddComponent<ParticleSystem>();
        // Target point: the key gauge icon position offset by the camera position.
        Vector3 icon = Camera.main.transform.position + UIManager.Instance.gameUI.keyGauge.iconTransform.position;

        effect.Activate(new Vector2(3f, -4f), null);
        Assert.True(effect.ownParticleSystem.isPlaying);
        Play.Wait(0.45f);
        Assert.True(go.activeSelf);
        Play.Wait(0.1f);
        Assert.False(go.activeSelf);
        // The effect starts at (3, -4), is still active at 0.45 s, and is off by 0.55 s, resting
        // on the icon's x and y.
        Assert.Equal((Vector2)icon, (Vector2)go.transform.position);
    }

    [Fact]
    public void UIMoneyPlusRisesAndFadesIn()
    {
        Arena.Open();
        Image image = Build.Img("UIMoneyPlus", UIManager.Instance.transform);
        UIMoneyPlus money = image.gameObject.AddComponent<UIMoneyPlus>();
        money.ownImageObject = new ImageObject { ownRectTransform = image.rectTransform, ownImage = image };
        money.ownText = Build.Label("UIMoneyPlusText", image.transform, "+10");

        money.Activate(Vector2.zero);
        float start = image.rectTransform.anchoredPosition.y;
        // Starts fully transparent. At 1 s the text is partly faded in (alpha 0.5 to 0.99).
        Assert.Equal(0f, image.color.a);
        Play.Wait(1f);
        Assert.InRange(money.ownText.color.a, 0.5f, 0.99f);
        Play.Wait(1.1f);
        // After 2.1 s the image has risen 300 units, is fully opaque and has deactivated itself.
        Assert.Equal(start + 300f, image.rectTransform.anchoredPosition.y, 2);
        Assert.Equal(1f, image.color.a, 3);
        Assert.False(money.gameObject.activeSelf);
    }
}
