/*
 * Checks the loading and main scenes through the same Play helpers: fading loading images, the
 * main view and music, roaming walkers, pressed-button feedback, the money text, shop, dictionary,
 * unit panels, the start sequence, popups and the word table. Saves reach Play.Scene as key and
 * value pairs built by Save, and achievement reports are read back through Social.LoadAchievements
 * in Reported. Press fires an object's EventTrigger entries for pointer down or up directly, and
 * Popup assembles a CommonPopup by hand with its text and button fields filled in. Reload checks
 * call Play.Fresh and then restore the old prefs path, so DataManager reads the save written
 * earlier.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Percent.View;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    /// <summary>
    /// Turns the pairs into a save dictionary; a repeated key makes ToDictionary throw.
    /// </summary>
    static Dictionary<string, int> Save(params (string key, int value)[] entries)
    {
        return entries.ToDictionary(e => e.key, e => e.value);
    }

    static bool Reported(string id)
    {
        // Relies on LoadAchievements calling back before it returns; otherwise achievements stays
        // null and Any throws. An entry counts only at exactly 100 percent.
        IAchievement[] achievements = null;
        Social.LoadAchievements(a => achievements = a);
        return achievements.Any(a => a.id == id && a.percentCompleted == 100);
    }

    static void Press(string name, bool down)
    {
        // Invokes every PointerDown or PointerUp entry on the named object's EventTrigger with
        // null event data, so a callback that reads that data would throw.
        foreach (var entry in Play.Named(name).GetComponent<UnityEngine.EventSystems.EventTrigger>().triggers)
            if (entry.eventID == (down ? UnityEngine.EventSystems.EventTriggerType.PointerDown : UnityEngine.EventSystems.EventTriggerType.PointerUp))
                entry.callback.Invoke(null);
    }

    [Fact]
    public void LoadingFadesInItsImagesInTurnThenOpensMain()
    {
        Play.Scene("loading");
        List<Image> images = Play.Find<Loading>().loadingTextList;

        // At 0.15 s the first image must be more opaque than the second and the seventh still
        // clear, so the images fade in one after another; by 0.75 s all are opaque with loading
        // still active, and by 1.35 s main has opened.
        Play.Wait(0.15f);
        Assert.True(images[0].color.a > images[1].color.a);
        Assert.Equal(0f, images[6].color.a);

        Play.Wait(0.6f);
        Assert.All(images, image => Assert.Equal(1f, image.color.a, 3));
        Assert.Equal("loading", SceneManager.GetActiveScene().name);

        Play.Wait(0.6f);
        Assert.Equal("main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MainOpensOnTheMainViewAndPlaysTheMusic()
    {
        // The main UI and background must show, the prepare background and black cover stay
        // hidden, and bgm plays, reaching volume 1 within 3 s.
        Play.Scene("main");
        MainManager mainManager = Play.Find<MainManager>();

        Assert.True(mainManager.mainUI.gameObject.activeSelf);
        Assert.True(mainManager.mainBackground.gameObject.activeSelf);
        Assert.False(mainManager.prepareBackground.gameObject.activeSelf);
        Assert.False(mainManager.foreBlack.gameObject.activeSelf);
        Assert.Equal("bgm", AudioManager.Instance.bgmChannel.clip.name);
        Assert.True(AudioManager.Instance.bgmChannel.isPlaying);

        Play.Wait(3f);
        Assert.Equal(1f, AudioManager.Instance.bgmChannel.volume, 3);
    }

    [Fact]
    public void AWalkerRoamsForEachOwnedLetter()
    {
        // The two saved letters plus A, which the save does not list, give three walkers.
        Play.Scene("main", Save(("Have_C", 1), ("Have_Z", 1)));
        MainUnit[] walkers = Object.FindObjectsOfType<MainUnit>();

        Assert.Equal(new[] { 'A', 'C', 'Z' }, walkers.Select(w => w.letter).OrderBy(c => c));
        // Letters with no unit data stand in shadow.
        Assert.True(walkers.Single(w => w.letter == 'C').ownShadowSpriteObject.ownTransform.gameObject.activeSelf);
        Assert.False(walkers.Single(w => w.letter == 'A').ownShadowSpriteObject.ownTransform.gameObject.activeSelf);

        Vector3[] before = walkers.Select(w => w.transform.position).ToArray();
        // A walker walks to each target before it picks the next, so it turns only now and then.
        bool[] facing = walkers.Select(w => w.ownSpriteObject.ownSpriteRenderer.flipX).ToArray();
        // turns counts each frame where a walker's flipX differs from its last recorded value;
        // over 10 s each walker must move, and the total must lie from 1 to four times the walker
        // count, 1 to 12 for three.
        int turns = 0;
        Arena.Ever(10f, () =>
        {
            for (int i = 0; i < walkers.Length; i++)
                if (walkers[i].ownSpriteObject.ownSpriteRenderer.flipX != facing[i]) { facing[i] = !facing[i]; turns++; }
            return false;
        });
        Assert.All(walkers.Select((w, i) => (w, i)), p => Assert.NotEqual(before[p.i], p.w.transform.position));
        Assert.InRange(turns, 1, walkers.Length * 4);
    }

    [Fact]
    public void ButtonUnitRoamsTalksAndStopsWhileHeld()
    {
        Play.Scene("main");
        ButtonUnit buttonUnit = Play.Find<ButtonUnit>();
        bool talked = false;
        // Steps one frame at a time for up to 40 s until the word balloon shows; its text must
        // come from stringArray past its first three entries.
        for (int i = 0; i < 60 * 40 && !talked; i++)
        {
            Engine.Frame(Engine.FrameTime);
            talked = buttonUnit.wordBalloon.gameObject.activeSelf;
        }
        Assert.True(talked);
        Assert.Contains(buttonUnit.wordBalloonText.text, buttonUnit.stringArray.Skip(3));

        // Held down, the unit must not move for 3 s; once released it must move again within 3 s.
        Press("ButtonUnit", true);
        Vector3 held = buttonUnit.transform.position;
        Play.Wait(3f);
        Assert.Equal(held, buttonUnit.transform.position);

        Press("ButtonUnit", false);
        Play.Wait(3f);
        Assert.NotEqual(held, buttonUnit.transform.position);
    }

    [Fact]
    public void ButtonsDimAndGrowWhilePressed()
    {
        Play.Scene("main");
        Play.Click("ShopButton");
        Image buyImage = Play.Named("BuyButton").GetComponent<Image>();
        float alpha = buyImage.color.a;

        // The press lowers BuyButton's alpha by 0.2 and the release restores it, each with no
        // frame run.
        Press("BuyButton", true);
        Assert.Equal(alpha - 0.2f, buyImage.color.a, 3);
        Press("BuyButton", false);
        Assert.Equal(alpha, buyImage.color.a, 3);

        // The scale feedback runs on unscaled time, so it plays while the game is paused.
        Time.timeScale = 0f;
        Transform start = Play.Named("StartButton").transform;
        Press("StartButton", true);
        // With timeScale at 0, 0.2 s of frames must still carry the scale to 1.1 on press and back
        // to 1 on release.
        Play.Wait(0.2f);
        Assert.Equal(1.1f, start.localScale.x, 3);
        Press("StartButton", false);
        Play.Wait(0.2f);
        Assert.Equal(1f, start.localScale.x, 3);
    }

    [Fact]
    public void MoneyTextStepsToTheSavedMoney()
    {
        Play.Scene("main");
        Text moneyText = Play.Named("MoneyText").GetComponent<Text>();

        // Setting 2345 shows 1000 at once and 2000 after one frame, so the text climbs 1000 a
        // frame; within 0.5 s it lands on 2345, and a drop to 2300 is reached too.
        DataManager.Instance.Money = 2345;
        Assert.Equal("1000", moneyText.text);
        Engine.Frame(Engine.FrameTime);
        Assert.Equal("2000", moneyText.text);

        Play.Wait(0.5f);
        Assert.Equal("2345", moneyText.text);

        DataManager.Instance.Money = 2300;
        Play.Wait(0.5f);
        Assert.Equal("2300", moneyText.text);
    }

    [Fact]
    public void ShopSellsAttackersAndKeepsThemInTheSave()
    {
        // With 95 money the first buy costs 40, leaving 55, and moves the count from 3 to 4 and
        // the price to 50; the second leaves 5, too little for another, so the cover appears and a
        // third click changes nothing.
        Play.Scene("main", Save(("Money", 95)));
        Play.Click("ShopButton");
        string Text(string name) => Play.Named(name).GetComponent<Text>().text;

        Assert.Equal("3/150", Text("AttackerCount"));
        Assert.Equal("40", Text("AttackerPrice"));
        Assert.Equal("3 - 5", Text("AttackerDamage"));
        Assert.Equal("40", Text("AttackerHP"));
        Assert.NotEmpty(Text("AttackerRange"));

        Play.Click("BuyButton");
        Assert.Equal(55, DataManager.Instance.Money);
        Assert.Equal("4/150", Text("AttackerCount"));
        Assert.Equal("50", Text("AttackerPrice"));
        // Play.Named returns null when no object has that name, so a null result means the button
        // is uncovered.
        Assert.Null(Play.Named("BuyButtonCover"));
        Assert.True(Reported("ACHIEVEMENT_ID_ATTACKER_BUY"));

        // The next one costs 50: 5 short after a second purchase, so the button is covered.
        Play.Click("BuyButton");
        Assert.Equal("5/150", Text("AttackerCount"));
        Assert.NotNull(Play.Named("BuyButtonCover"));
        Play.Click("BuyButton");
        Assert.Equal(5, DataManager.Instance.AttackerCount);

        // Play.Fresh clears DataManager and points prefs at a new file; putting the old path back
        // before DataManager is next read makes it load the saved 5 attackers and 5 money.
        string prefs = PlayerPrefs.FilePath;
        Play.Fresh();
        PlayerPrefs.FilePath = prefs;
        Assert.Equal(5, DataManager.Instance.AttackerCount);
        Assert.Equal(5, DataManager.Instance.Money);
    }

    [Fact]
    public void ShopStopsAtOneHundredFifty()
    {
        // From 149 one buy reaches 150, where the price reads MAX and the button is covered, and
        // the reload shows 150 was saved.
        Play.Scene("main", Save(("Money", 100000), ("AttackerCount", 149)));
        Play.Click("ShopButton");

        Play.Click("BuyButton");
        Assert.Equal(150, DataManager.Instance.AttackerCount);
        Assert.Equal("MAX", Play.Named("AttackerPrice").GetComponent<Text>().text);
        Assert.NotNull(Play.Named("BuyButtonCover"));
        Assert.True(Reported("ACHIEVEMENT_ID_ATTACKER_MAX"));

        string prefs = PlayerPrefs.FilePath;
        Play.Fresh();
        PlayerPrefs.FilePath = prefs;
        Assert.Equal(150, DataManager.Instance.AttackerCount);
    }

    [Fact]
    public void DictionarySendsAnOwnedLettersWalkerToTheCentre()
    {
        // Owning K and Q, K's cell must be white while the unowned B's alpha is 78/255.
        Play.Scene("main", Save(("Have_K", 1), ("Have_Q", 1)));
        Play.Click("DictionaryButton");
        DictionaryUI dictionaryUI = Play.Find<DictionaryUI>();
        MainUnitManager manager = Play.Find<MainUnitManager>();

        Assert.Equal(Color.white, Play.Named("Dictionary_K").GetComponent<Image>().color);
        Assert.Equal(78f / 255f, Play.Named("Dictionary_B").GetComponent<Image>().color.a, 3);

        // Clicking the unowned B leaves IsDone true; clicking K starts a walk, and clicking Q
        // right after leaves K out of action. Within 12 s Q's walk ends and IsDone is true again.
        Play.Click("Dictionary_B");
        Assert.True(dictionaryUI.IsDone);

        Play.Click("Dictionary_K");
        Assert.False(dictionaryUI.IsDone);
        Play.Click("Dictionary_Q");
        Assert.False(manager.GetCharacter('K').isAction);

        MainUnit queen = manager.GetCharacter('Q');
        Play.Wait(12f);
        Assert.True(dictionaryUI.IsDone);
        Assert.False(queen.isAction);
    }

    [Fact]
    public void UnitPanelsShowStatsAndLocks()
    {
        // Q's panel must show its damage, range and HP and an unlock object instead of a lock, T
        // must show a lock, and the unlock achievement must be reported.
        Play.Scene("main", Save(("Have_Q", 1)));
        Play.Click("UnitButton");

        Assert.Equal("8 - 12", Play.Named("Unit_Q_Damage").GetComponent<Text>().text);
        Assert.Equal("600", Play.Named("Unit_Q_Range").GetComponent<Text>().text);
        Assert.Equal("40", Play.Named("Unit_Q_HP").GetComponent<Text>().text);
        Assert.NotNull(Play.Named("Unit_Q_Unlock"));
        Assert.Null(Play.Named("Unit_Q_Lock"));
        Assert.NotNull(Play.Named("Unit_T_Lock"));
        Assert.True(Reported("ACHIEVEMENT_ID_UNIT_UNLOCK"));
    }

    [Fact]
    public void OwningEveryLetterOwnsTheDictionary()
    {
        Dictionary<string, int> save = new Dictionary<string, int>();
        // Saves Have_A through Have_Z only; '!' is never saved yet must read owned, and exactly 26
        // walkers must appear.
        for (char letter = 'A'; letter <= 'Z'; letter++) save["Have_" + letter] = 1;
        Play.Scene("main", save);

        Assert.True(DataManager.Instance.alphabetHaveTable['!']);
        Assert.True(Reported("ACHIEVEMENT_ID_PLACEHOLDER"));
        Assert.Equal(26, Object.FindObjectsOfType<MainUnit>().Length);
    }

    [Fact]
    public void StartBoardsTheSquadAndOpensTheBattle()
    {
        Play.Scene("main", Save(("Level_K", 1), ("Have_!", 1)));
        MainManager mainManager = Play.Find<MainManager>();
        float balloonY = mainManager.balloon.position.y;

        Play.Click("StartButton");
        // Start must hide the main UI at once; 1.2 s later the camera sits at y 11.73 and the
        // boarded sprites, sorted, are !, K and three A, matching the attacker count of 3 that the
        // shop shows for an empty save.
        Assert.False(mainManager.mainUI.gameObject.activeSelf);
        Play.Wait(1.2f);
        Assert.Equal(11.73f, Camera.main.transform.position.y, 2);
        string[] boarded = Object.FindObjectsOfType<PrepareUnit>().Select(p => p.ownSpriteObject.ownSpriteObject.ownSpriteRenderer.sprite.name).OrderBy(n => n).ToArray();
        Assert.Equal(new[] { "!", "A", "A", "A", "K" }, boarded);

        // A further 3.1 s must lift the balloon 30 above where it started and show the loading
        // cover.
        Play.Wait(3.1f);
        Assert.Equal(balloonY + 30f, mainManager.balloon.position.y, 2);
        Assert.True(mainManager.foreLoadingImage.gameObject.activeSelf);

        // Runs at most 60 frames and stops as soon as the scene changes; the mainManager check
        // uses Unity's destroyed-object test, so frames after main is torn down skip reading it.
        List<string> dots = new List<string>();
        for (int i = 0; i < 60 && SceneManager.GetActiveScene().name == "main"; i++)
        {
            Engine.Frame(Engine.FrameTime);
            if (mainManager && mainManager.loadingTransform.gameObject.activeSelf) dots.Add(mainManager.loadingText.text);
        }
        Assert.Contains("LOADING..", dots);
        Assert.Equal("game", SceneManager.GetActiveScene().name);

        // The battle plays its own music, so the title's music starts again on the way back.
        Engine.Frame(Engine.FrameTime);
        Assert.Equal("bgm_battle", AudioManager.Instance.bgmChannel.clip.name);
        Play.Load("main");
        Assert.Equal("bgm", AudioManager.Instance.bgmChannel.clip.name);
        Assert.True(AudioManager.Instance.bgmChannel.isPlaying);
    }

    [Fact]
    public void MoreGamesShowsTheListFromItsFirstItem()
    {
        Play.Scene("main");
        // The cross-promotion list must open with its ScrollRect at 0, 1, the top of the list.
        Play.Click("MoreGamesButton");

        Assert.NotNull(Play.Named("CrossPromotion"));
        Assert.Equal(new Vector2(0f, 1f), Play.Find<SlideToFirst>().GetComponent<ScrollRect>().normalizedPosition);
    }

    [Fact]
    public void LocaleIsLogged()
    {
        Play.Scene("main");
        // A 0.1 s wait lets the locale line reach Play.Log, which gathers every logged message.
        Play.Wait(0.1f);
        Assert.Contains(Play.Log, line => line.StartsWith("LANGUAGE ID: ") && line.Contains("REGION: ") && line.Contains("CURRENCY CODE: "));
    }

    static CommonPopup Popup()
    {
        // Builds the popup by hand; the three Text fields are set by name through reflection, so a
        // renamed field makes GetField return null and SetValue throw.
        GameObject go = new GameObject("CommonPopup", typeof(RectTransform));
        CommonPopup popup = go.AddComponent<CommonPopup>();
        foreach (string name in new[] { "questionText", "yesText", "noText" })
            popup.GetType().GetField(name).SetValue(popup, new GameObject(name, typeof(RectTransform)).AddComponent<Text>());
        popup.yesButton = new GameObject("Yes", typeof(RectTransform)).AddComponent<Button>();
        popup.noButton = new GameObject("No", typeof(RectTransform)).AddComponent<Button>();
        return popup;
    }

    [Fact]
    public void CommonPopupAsksOrAlertsAndCloses()
    {
        Play.Scene("main");
        CommonPopup popup = Popup();
        List<string> answers = new List<string>();

        // With both answers and a question, both buttons show and Yes sits at 210, -135; with no
        // No action and ok as the yes label, No hides and Yes moves to 0, -135. answers must end
        // as no then yes, so each click runs its own action once and closes the popup.
        popup.Activate(() => answers.Add("yes"), () => answers.Add("no"), "buy?");
        Assert.True(popup.noButton.gameObject.activeSelf);
        Assert.Equal(new Vector2(210f, -135f), popup.yesButton.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal("buy?", popup.questionText.text);
        popup.OnNoButtonClick();
        Assert.False(popup.gameObject.activeSelf);

        // Reactivated by hand because the No click left the popup inactive.
        popup.gameObject.SetActive(true);
        popup.Activate(() => answers.Add("yes"), null, "done", "ok", null);
        Assert.False(popup.noButton.gameObject.activeSelf);
        Assert.Equal(new Vector2(0f, -135f), popup.yesButton.GetComponent<RectTransform>().anchoredPosition);
        popup.OnYesButtonClick();
        Assert.Equal(new[] { "no", "yes" }, answers);
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void CommonPopupButtonsPlayTheirSoundAndScale()
    {
        Play.Scene("main");
        CommonPopup popup = Popup();
        Transform yes = popup.yesButton.transform;

        // The effect channel must be silent until OnButtonDown; the pressed scale reaches 1.1
        // within 0.3 s and OnButtonUp brings it back to 1.
        Assert.False(AudioManager.Instance.effectChannel.isPlaying);
        popup.OnButtonDown(yes);
        Assert.True(AudioManager.Instance.effectChannel.isPlaying);
        Play.Wait(0.3f);
        Assert.Equal(1.1f, yes.localScale.x, 3);

        popup.OnButtonUp(yes);
        Play.Wait(0.3f);
        Assert.Equal(1f, yes.localScale.x, 3);
    }

    [Fact]
    public void WordTableGivesAWordOfItsTables()
    {
        HashSet<string> seen = new HashSet<string>();
        // Nothing seeds Random here, so the 200 draws follow whatever state earlier tests left;
        // every draw must come from wordTable or rareWordTable, and at least one must come from
        // each.
        for (int i = 0; i < 200; i++) seen.Add(WordTable.GetWord);

        Assert.Subset(new HashSet<string>(WordTable.wordTable.Concat(WordTable.rareWordTable)), seen);
        Assert.True(seen.Overlaps(WordTable.wordTable) && seen.Overlaps(WordTable.rareWordTable));
    }
}
