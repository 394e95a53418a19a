/*
 * Turns each scene name into a builder that assembles that scene from Build helpers, then wires
 * the game's components together by assigning their public fields, or private ones through
 * SetField. Every scene builder makes its own cameras, canvas and AudioManager, so these exist
 * once per loaded scene. The game scene builds templates with Prefab and hands them to managers,
 * while main builds mostly live objects and menu panels that start hidden and are shown by
 * buttons. Through Art's cache, the same name and size asked for in different places yields one
 * shared Sprite.
 */
using System.Collections.Generic;
using Percent.View;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The three scenes, built in code as their scene files would hold them: objects, components,
/// placeholder art, inspector fields, prefabs for the pools and the UI wiring.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Layer names are set before any builder is registered; the scene names given here are the
        // ones LoadSceneAsync is called with, such as loading at start and any name passed to the
        // scene command.
        ProjectSettings();
        Engine.RegisterScene("loading", BuildLoading);
        Engine.RegisterScene("main", BuildMain);
        Engine.RegisterScene("game", BuildGame);
    }

    static void BuildLoading()
    {
        (Camera main, Camera ui) = Cameras();
        RectTransform canvas = Canvas(ui);
        Audio();

        Loading loading = Obj("Loading").AddComponent<Loading>();
        loading.loadingTextList = new List<Image>();
        string word = "LOADING";
        // One image per letter of LOADING, 100 units apart from L at x -300 to G at x 300, so the
        // word is centred; the seven letters are distinct, so each image and its sprite get their
        // own name.
        for (int i = 0; i < word.Length; i++)
            loading.loadingTextList.Add(Img("Loading_" + word[i], canvas, -300f + 100f * i, 0f));
    }

    #region main
    static void BuildMain()
    {
        (Camera main, Camera ui) = Cameras();
        RectTransform canvas = Canvas(ui);
        Audio();

        Transform mainBackground = Obj("MainBackground").transform;
        // Walkers and ButtonUnit go under MainBackground and the balloon group under
        // PrepareBackground; MainManager is given both roots below.
        Transform prepareBackground = Obj("PrepareBackground").transform;

        // 열기구와 탑승하는 글자들
        Transform balloonParent = Obj("BalloonParent", prepareBackground, 0f, 10f).transform;
        // The 6 by 8 balloon stands on its base at its parent, which sits 10 units up; the shadow
        // is centred 2 below it and the take-off effect stands 1.5 below it.
        Transform balloon = SpriteObj("Balloon", balloonParent, Art("Balloon", 6f, 8f)).transform;
        SpriteRenderer balloonShadow = SpriteObj("BalloonShadow", balloonParent, Art("BalloonShadow", 4f, 1f, 0.5f), 0f, -2f);
        SpriteRenderer takeOffEffect = SpriteObj("TakeOffEffect", balloonParent, Art("TakeOffEffect", 8f, 3f), 0f, -1.5f);

        Transform boarders = Obj("AlphabetCharacters").transform;
        // Eighty boarders start with no sprite and a tag of string.Empty; nothing in this builder
        // gives them art.
        for (int i = 0; i < 80; i++)
        {
            SpriteRenderer renderer = SpriteObj("Boarder", boarders, null);
            renderer.gameObject.AddComponent<PrepareUnit>().ownSpriteObject = new SpriteObjectWithTag(renderer, renderer.transform, string.Empty);
        }

        MainUnitManager mainUnitManager = Obj("MainUnitManager").AddComponent<MainUnitManager>();
        mainUnitManager.alphabetCharactersParentTransform = Obj("Walkers", mainBackground).transform;
        List<Sprite> letterSprites = new List<Sprite>();
        List<MainUnit> walkers = new List<MainUnit>();
        // One walker per letter A to Z, with letterSprites filled in the same order, so index 0 is
        // A and index 25 is Z.
        for (char letter = 'A'; letter <= 'Z'; letter++)
        {
            letterSprites.Add(Art(letter.ToString()));
            // The walker's sprite sits on the walker itself: MainUnit tweens both as one transform.
            SpriteRenderer walkerSprite = SpriteObj("Walker", mainUnitManager.alphabetCharactersParentTransform, null);
            MainUnit walker = walkerSprite.gameObject.AddComponent<MainUnit>();
            walker.ownTransform = walker.transform;
            walker.ownSpriteObject = Pair(walkerSprite);
            walker.ownShadowSpriteObject = Pair(SpriteObj("WalkerShadow", walker.transform, Art("WalkerShadow", 1f, 1.2f)));
            walkers.Add(walker);
        }
        // spriteList is private on MainUnitManager, so it is set by reflection.
        SetField(mainUnitManager, "spriteList", letterSprites);

        ButtonUnit buttonUnit = SpriteObj("ButtonUnit", mainBackground, Art("ButtonUnit", 1.5f, 1.5f), 0f, -5f).gameObject.AddComponent<ButtonUnit>();
        buttonUnit.ownSpriteObject = Pair(buttonUnit.GetComponent<SpriteRenderer>());
        buttonUnit.wordBalloon = UI("WordBalloon", buttonUnit.transform, 0f, 2f);
        // Scaling the word balloon to 0.01 makes 100 UI units span one unit of the button's space.
        buttonUnit.wordBalloon.localScale = Vector3.one * 0.01f;
        buttonUnit.wordBalloonText = Label("WordBalloonText", buttonUnit.wordBalloon, string.Empty);
        // ButtonUnit has no Button component, so Program.Click reaches it only through these two
        // trigger entries, down then up.
        Trigger(buttonUnit.gameObject, buttonUnit.OnDown, buttonUnit.OnRelease);

        MainManager mainManager = Obj("MainManager").AddComponent<MainManager>();
        mainManager.takeOffEffect = Pair(takeOffEffect);
        mainManager.takeoffEffectSpriteList = Frames("TakeOff", 5, 8f, 3f);
        // The loading cover frames are 11 by 20 and centred, while the take-off frames stand on
        // their base.
        mainManager.loadingSpriteList = Frames("LoadingCover", 5, 11f, 20f, 0.5f);
        mainManager.unitSpriteList = new List<Sprite>();
        // Art(letter) asks for the same key as in the walker loop, so letters in both lists share
        // one Sprite; "!" is appended last, making this list one longer than alphabetList.
        foreach (char letter in UnitInfoTable.alphabetList) mainManager.unitSpriteList.Add(Art(letter.ToString()));
        mainManager.unitSpriteList.Add(Art("!"));
        mainManager.balloonParent = balloonParent;
        mainManager.balloon = balloon;
        mainManager.balloonShadow = balloonShadow;
        mainManager.alphabetCharacterTransform = boarders;
        mainManager.mainBackground = mainBackground;
        mainManager.prepareBackground = prepareBackground;

        // 메뉴
        MainUI mainUI = UI("MainUI", canvas).gameObject.AddComponent<MainUI>();
        // MainUI and MainManager point at each other, and both links are set before any button is
        // handed a MainUI method.
        mainUI.mainManager = mainManager;
        mainManager.mainUI = mainUI;

        Button startButton = Btn("StartButton", mainUI.transform, mainUI.OnStartButtonClick, 0f, -600f);
        ButtonScaleAction startScale = startButton.gameObject.AddComponent<ButtonScaleAction>();
        // StartButton carries both a Button and an EventTrigger, so a click runs the scale
        // action's down and up before the start handler.
        Trigger(startButton.gameObject, startScale.OnButtonDown, startScale.OnButtonUp);

        Text moneyText = Label("MoneyText", mainUI.transform, "0", 300f, 850f);
        // MoneyUI sits on the same label it is given.
        moneyText.gameObject.AddComponent<MoneyUI>().moneyText = moneyText;

        GameObject shopPanel = BuildShop(mainUI.transform);
        DictionaryUI dictionaryUI = BuildDictionary(mainUI.transform, mainUnitManager);
        GameObject unitPanel = BuildUnitPanel(mainUI.transform);
        // Walkers get the dictionary only now, because BuildDictionary above is what creates it.
        foreach (MainUnit walker in walkers) walker.dictionaryUI = dictionaryUI;

        CrossPromotion crossPromotion = UI("CrossPromotion", canvas).gameObject.AddComponent<CrossPromotion>();
        RectTransform promotionList = UI("PromotionList", crossPromotion.transform);
        // A ScrollRect normalized position of (0, 0) is the bottom-left end of its scroll range.
        promotionList.gameObject.AddComponent<ScrollRect>().normalizedPosition = new Vector2(0f, 0f);
        promotionList.gameObject.AddComponent<SlideToFirst>().crossPromotion = crossPromotion;
        // Three items stacked 300 units apart from y 0 downward, all named PromotionItem and so
        // sharing one sprite.
        for (int i = 0; i < 3; i++) Img("PromotionItem", promotionList, 0f, -300f * i);
        Btn("CrossPromotionCloseButton", crossPromotion.transform, crossPromotion.Hide, 400f, 800f);
        // Deactivated only after its children and close button exist; while it is inactive,
        // GameObject.Find in Program.Click cannot reach any of them by name.
        crossPromotion.gameObject.SetActive(false);

        // The four menu buttons sit on y -800, 200 units apart from x -300 to 300; the first three
        // activate the panels built above, which their lambdas capture.
        Btn("ShopButton", mainUI.transform, () => shopPanel.SetActive(true), -300f, -800f);
        Btn("DictionaryButton", mainUI.transform, () => dictionaryUI.gameObject.SetActive(true), -100f, -800f);
        Btn("UnitButton", mainUI.transform, () => unitPanel.SetActive(true), 100f, -800f);
        Btn("MoreGamesButton", mainUI.transform, crossPromotion.Show, 300f, -800f);

        mainManager.foreLoadingImage = Img("ForeLoading", canvas);
        mainManager.foreLoadingImage.gameObject.SetActive(false);
        mainManager.loadingTransform = UI("Loading", canvas, 0f, -700f);
        mainManager.loadingText = Label("LoadingText", mainManager.loadingTransform, "LOADING");
        mainManager.loadingTransform.gameObject.SetActive(false);
        // Unlike ForeLoading and the Loading group, which start hidden, ForeBlack stays active and
        // is tinted black.
        mainManager.foreBlack = Img("ForeBlack", canvas);
        mainManager.foreBlack.color = Color.black;

        Obj("PreciseLocaleText").AddComponent<PreciseLocaleText>();
    }

    static GameObject BuildShop(Transform parent)
    {
        GameObject panel = UI("ShopPanel", parent).gameObject;
        // Closing deactivates the panel itself, the same object the ShopButton lambda activates.
        Btn("ShopCloseButton", panel.transform, () => panel.SetActive(false), 400f, 800f);

        AttackerUnitContent content = UI("AttackerUnitContent", panel.transform).gameObject.AddComponent<AttackerUnitContent>();
        // The shop holds a single entry, for letter A.
        content.letter = 'A';
        content.countText = Label("AttackerCount", content.transform, string.Empty, 0f, 200f);
        content.damageText = Label("AttackerDamage", content.transform, string.Empty, -200f, 100f);
        content.rangeText = Label("AttackerRange", content.transform, string.Empty, 0f, 100f);
        content.hpText = Label("AttackerHP", content.transform, string.Empty, 200f, 100f);

        Button buyButton = Btn("BuyButton", content.transform, content.OnIncreaseButtonClick, 0f, -100f);
        content.buttonImage = buyButton.GetComponent<Image>();
        content.moneyText = Label("AttackerPrice", buyButton.transform, string.Empty, 30f, 0f);
        content.moneyIcon = Img("AttackerMoneyIcon", buyButton.transform, -60f, 0f);
        // The cover is a sibling of the buy button at the same spot, (0, -100) in content, not a
        // child of it.
        content.buttonCover = Img("BuyButtonCover", content.transform, 0f, -100f);
        ButtonAlphaAction alphaAction = buyButton.gameObject.AddComponent<ButtonAlphaAction>();
        alphaAction.ownSpriteList = new List<SpriteRenderer>();
        alphaAction.ownImageList = new List<Image> { content.buttonImage, content.moneyIcon };
        alphaAction.ownTextList = new List<Text> { content.moneyText };
        Trigger(buyButton.gameObject, alphaAction.OnButtonDown, alphaAction.OnButtonUp);

        panel.SetActive(false);
        return panel;
    }

    static DictionaryUI BuildDictionary(Transform parent, MainUnitManager mainUnitManager)
    {
        DictionaryUI dictionaryUI = UI("DictionaryPanel", parent).gameObject.AddComponent<DictionaryUI>();
        dictionaryUI.mainUnitManager = mainUnitManager;
        Btn("DictionaryCloseButton", dictionaryUI.transform, () => dictionaryUI.gameObject.SetActive(false), 400f, 800f);

        for (char letter = 'A'; letter <= 'Z'; letter++)
        {
            int index = letter - 'A';
            // Six columns of 160 units, column index % 6 and row index / 6: H (index 7) lands at
            // (-240, 340), and the fifth row holds only Y and Z.
            Image keyImage = Img("Dictionary_" + letter, dictionaryUI.transform, -400f + 160f * (index % 6), 500f - 160f * (index / 6));
            DictionaryContent content = keyImage.gameObject.AddComponent<DictionaryContent>();
            content.dictionaryUI = dictionaryUI;
            content.letter = letter;
            content.keyImage = keyImage;
            // The Button goes on the same image, so a click on Dictionary_H runs that entry's
            // OnClick.
            keyImage.gameObject.AddComponent<Button>().onClick.AddListener(content.OnClick);
        }

        dictionaryUI.gameObject.SetActive(false);
        return dictionaryUI;
    }

    static GameObject BuildUnitPanel(Transform parent)
    {
        GameObject panel = UI("UnitPanel", parent).gameObject;
        Btn("UnitCloseButton", panel.transform, () => panel.SetActive(false), 400f, 800f);

        for (int i = 0; i < UnitInfoTable.alphabetList.Count; i++)
        {
            char letter = UnitInfoTable.alphabetList[i];
            // One row per alphabetList letter, 120 units apart from y 600 downward, so the sixth
            // row (i = 5) sits at y 0.
            InventoryDictionaryContent content = UI("Unit_" + letter, panel.transform, 0f, 600f - 120f * i).gameObject.AddComponent<InventoryDictionaryContent>();
            content.letter = letter;
            content.damageText = Label("Unit_" + letter + "_Damage", content.transform, string.Empty, -200f, 0f);
            content.rangeText = Label("Unit_" + letter + "_Range", content.transform, string.Empty, 0f, 0f);
            content.hpText = Label("Unit_" + letter + "_HP", content.transform, string.Empty, 200f, 0f);
            content.lockTransform = Img("Unit_" + letter + "_Lock", content.transform, 400f, 0f).rectTransform;
            // The lock and unlock images overlap at (400, 0) within the row.
            content.unlockTransform = Img("Unit_" + letter + "_Unlock", content.transform, 400f, 0f).rectTransform;
        }

        panel.SetActive(false);
        return panel;
    }
    #endregion

    #region game
    static void BuildGame()
    {
        GameManager gameManager = Obj("GameManager").AddComponent<GameManager>();
        (Camera main, Camera ui) = Cameras();
        RectTransform canvas = Canvas(ui);
        Audio();

        PlayerController playerController = Obj("PlayerController").AddComponent<PlayerController>();
        playerController.ownTransform = playerController.transform;

        ControllerManager controllerManager = Obj("ControllerManager").AddComponent<ControllerManager>();
        EnemyController enemyController = Obj("EnemyController").AddComponent<EnemyController>();
        enemyController.ownTransform = enemyController.transform;
        // The enemy controller becomes a prefab and goes into ControllerManager's private
        // prEnemyController field.
        SetField(controllerManager, "prEnemyController", Prefab(enemyController));
        controllerManager.playerController = playerController;
        controllerManager.enemyControllerParentTransform = Obj("EnemyControllers").transform;
        gameManager.controllerManager = controllerManager;

        CameraController cameraController = Obj("CameraController").AddComponent<CameraController>();
        cameraController.mainCameraTransform = main.transform;
        cameraController.uiCameraTransform = ui.transform;
        cameraController.playerController = playerController;

        // Units, effects and bullets each create their own manager along with its prefabs.
        BuildUnits();
        BuildEffects();
        BuildBullets();

        AttackRangeManager attackRangeManager = Obj("AttackRangeManager").AddComponent<AttackRangeManager>();
        SpriteRenderer range = SpriteObj("AttackRange", null, Art("AttackRange", 2f, 2f, 0.5f));
        attackRangeManager.prAttackRange = Prefab(range.gameObject.AddComponent<AttackRange>());
        // Prefab returns the component it was given, so fields set after the call, like
        // ownSpriteObject here, still land on the prefab object.
        attackRangeManager.prAttackRange.ownSpriteObject = Pair(range);
        attackRangeManager.attackRangeTransform = attackRangeManager.transform;

        MoneyPlusManager moneyPlusManager = Obj("MoneyPlusManager").AddComponent<MoneyPlusManager>();
        SpriteRenderer coin = SpriteObj("MoneyPlus", null, Art("Coin", 0.6f, 0.6f, 0.5f));
        moneyPlusManager.prMoneyPlus = Prefab(coin.gameObject.AddComponent<MoneyPlus>());
        moneyPlusManager.prMoneyPlus.ownSpriteObject = Pair(coin);
        moneyPlusManager.moneyPlusTransform = moneyPlusManager.transform;

        MoneyBagManager moneyBagManager = Obj("MoneyBagManager").AddComponent<MoneyBagManager>();
        SpriteRenderer bagRenderer = SpriteObj("MoneyBag", null, Art("MoneyBag", 1f, 1f));
        MoneyBag bag = bagRenderer.gameObject.AddComponent<MoneyBag>();
        bag.ownSpriteObject = Pair(bagRenderer);
        bag.coinList = new List<SpriteObject>();
        // Five coin children on the bag; Art("Coin", 0.6f, 0.6f, 0.5f) is the same key as
        // MoneyPlus above, so bag coins and MoneyPlus share one sprite.
        for (int i = 0; i < 5; i++) bag.coinList.Add(Pair(SpriteObj("Coin", bag.transform, Art("Coin", 0.6f, 0.6f, 0.5f))));
        moneyBagManager.prMoneyBag = Prefab(bag);
        moneyBagManager.moneyBagTransform = moneyBagManager.transform;
        gameManager.moneyBagManager = moneyBagManager;

        GroundManager groundManager = Obj("GroundManager").AddComponent<GroundManager>();
        groundManager.grassTransform = Obj("Grasses", groundManager.transform).transform;
        // The 200 grass and 40 pattern sprites are live objects under their parents, not prefabs.
        for (int i = 0; i < 200; i++) SpriteObj("Grass", groundManager.grassTransform, Art("Grass", 0.8f, 0.5f));
        groundManager.groundPatternTransform = Obj("GroundPatterns", groundManager.transform).transform;
        for (int i = 0; i < 40; i++) SpriteObj("GroundPattern", groundManager.groundPatternTransform, Art("GroundPattern", 2f, 1.5f, 0.5f));

        ObstacleManager obstacleManager = Obj("ObstacleManager").AddComponent<ObstacleManager>();
        obstacleManager.obstacleTransform = obstacleManager.transform;
        obstacleManager.lockSpriteList = new List<Sprite> { Art("Lock_0", 1.5f, 1.5f), Art("Lock_1", 1.5f, 1.5f), Art("Lock_2", 2f, 2f) };
        // The lock template starts without a sprite, unlike the three in lockSpriteList.
        Obstacle lockObstacle = SpriteObj("Lock", null, null).gameObject.AddComponent<Obstacle>();
        lockObstacle.ownSpriteObject = Pair(lockObstacle.GetComponent<SpriteRenderer>());
        obstacleManager.prObstacle = Prefab(lockObstacle);
        obstacleManager.wallList = new List<Obstacle>();
        // The four walls are live scene objects with BoxCollider2D, while the lock exists only as
        // a prefab.
        for (int i = 0; i < 4; i++)
        {
            SpriteRenderer wallRenderer = SpriteObj("Wall", obstacleManager.transform, Art("Wall", 3f, 3f, 0.5f));
            wallRenderer.gameObject.AddComponent<BoxCollider2D>();
            Obstacle wall = wallRenderer.gameObject.AddComponent<Obstacle>();
            wall.ownSpriteObject = Pair(wallRenderer);
            obstacleManager.wallList.Add(wall);
        }

        SpriteRenderer jail = SpriteObj("Prison", null, Art("Prison", 3f, 3f));
        jail.gameObject.AddComponent<BoxCollider2D>();
        RescueUnit rescueUnit = jail.gameObject.AddComponent<RescueUnit>();
        rescueUnit.jailObject = Pair(jail);
        // prisonerSprite and the Prisoner object's sprite come from the same Art call and so are
        // one Sprite.
        rescueUnit.prisonerSprite = Art("Prisoner");
        SpriteRenderer prisoner = SpriteObj("Prisoner", null, Art("Prisoner"));
        rescueUnit.prisonerUnit = prisoner.gameObject.AddComponent<PrisonerUnit>();
        rescueUnit.prisonerUnit.ownSpriteObject = Pair(prisoner);
        prisoner.gameObject.SetActive(false);
        gameManager.rescueUnit = rescueUnit;

        // The game UI is built last, after rescueUnit and moneyBagManager are on gameManager, and
        // adds prisonNavigation to it.
        BuildGameUI(canvas, gameManager);
    }

    /// <summary>One unit prefab per eUnitType, in the enum's order, and the sprite of every letter.</summary>
    static void BuildUnits()
    {
        UnitManager unitManager = Obj("UnitManager").AddComponent<UnitManager>();
        unitManager.unitParentTransform = Obj("Units").transform;
        // The name string picks each prefab's sprite and attack frames while the component type
        // sets its behaviour, so Queen is named Long and Tank LongRange.
        unitManager.prUnitList = new List<Unit>
        {
            MakeUnit<Short>("Short", 4), MakeUnit<Queen>("Long", 4), MakeUnit<Devil>("Devil", 8), MakeUnit<RangeAttack>("ShortRange", 4),
            MakeUnit<Tank>("LongRange", 4), MakeUnit<PowerUp>("AttackUp", 4), MakeUnit<Stun>("ShortStun", 4), MakeUnit<LongStun>("LongStun", 4),
            MakeUnit<ShortRangeStun>("ShortRangeStun", 4), MakeUnit<Defender>("Defender", 4), MakeUnit<EnemyUnit>("Enemy", 4),
            MakeUnit<LongEnemyUnit>("LongEnemy", 4), MakeUnit<EnemyMiniBoss>("EnemyMiniBoss", 4, 2f, 2f), MakeUnit<EnemyUnit>("StrongEnemy", 4),
            MakeUnit<LongEnemyUnit>("StrongLongEnemy", 4), MakeUnit<EnemyMiniBoss>("StrongMiniBoss", 4, 2.5f, 2.5f),
            MakeUnit<EnemyBoss>("EnemyBoss", 4, 3f, 3.5f), MakeUnit<Dictionary>("Dictionary", 4, 1.5f, 1.5f), MakeUnit<TongueBoss>("EnemyFinalBoss", 4, 4f, 4f),
        };
        // Nineteen counts for nineteen prefabs, each at the same index as a prefab: 160 sits with
        // Short and 120 with Enemy.
        unitManager.unitCountList = new List<int> { 160, 2, 2, 2, 2, 2, 2, 2, 2, 2, 120, 60, 8, 60, 40, 8, 2, 2, 2 };

        // The index comes from eUnitType, so an entry of another type at that position makes the
        // cast throw InvalidCastException.
        EnemyBoss boss = (EnemyBoss)unitManager.prUnitList[(int)eUnitType.EnemyBoss];
        boss.shadowObject = Pair(SpriteObj("BossShadow", boss.transform, Art("BossShadow", 3f, 1f, 0.5f), 0f, 1.62f));

        TongueBoss tongueBoss = (TongueBoss)unitManager.prUnitList[(int)eUnitType.EnemyFinalBoss];
        tongueBoss.lipsSpriteObject = Pair(SpriteObj("Lips", tongueBoss.transform, Art("Lips", 3f, 2f)));
        // Tongue_0 at 1.5 by 3 is the same key as the first frame of Frames("Tongue", 5, 1.5f,
        // 3f), so the tongue starts on that exact Sprite; TongueShadow_0 matches its frame list
        // the same way.
        tongueBoss.tongueSpriteObject = Pair(SpriteObj("Tongue", tongueBoss.transform, Art("Tongue_0", 1.5f, 3f)));
        tongueBoss.tongueShadowSpriteObject = Pair(SpriteObj("TongueShadow", tongueBoss.transform, Art("TongueShadow_0", 2f, 1f, 0.5f)));
        tongueBoss.tongueAniSpriteList = Frames("Tongue", 5, 1.5f, 3f);
        tongueBoss.tongueShadowAniSpriteList = Frames("TongueShadow", 2, 2f, 1f, 0.5f);

        unitManager.unitSpriteList = new List<SpriteWithTag>();
        // Twenty tags, each looked up in UnitInfoTable; the sprite is info.size wide and 1.2 times
        // as tall, so a size of 2 gives 2 by 2.4.
        foreach (char letter in "AKDFQTPSIWB!e1l2m3bt")
        {
            UnitInfo info = UnitInfoTable.unitTable[letter];
            unitManager.unitSpriteList.Add(new SpriteWithTag { tag = letter, sprite = Art(letter.ToString(), info.size, info.size * 1.2f) });
        }
    }

    static Unit MakeUnit<T>(string name, int frames, float width = 1f, float height = 1.2f) where T : Unit
    {
        SpriteRenderer renderer = SpriteObj(name, null, Art(name, width, height));
        T unit = renderer.gameObject.AddComponent<T>();
        // Each unit prefab gets a CapsuleCollider2D and a Rigidbody2D beside its renderer, both
        // referenced by the unit.
        unit.ownCapsuleCollider = renderer.gameObject.AddComponent<CapsuleCollider2D>();
        unit.ownRigidBody = renderer.gameObject.AddComponent<Rigidbody2D>();
        unit.ownSpriteObject = Pair(renderer);
        // Attack frames are named after the unit, such as Devil_attack_0 to Devil_attack_7 for the
        // eight-frame Devil.
        unit.aniSpriteList = Frames(name + "_attack", frames, width, height);
        return Prefab(unit);
    }

    static void BuildEffects()
    {
        EffectManager effectManager = Obj("EffectManager").AddComponent<EffectManager>();
        effectManager.effectTransform = effectManager.transform;
        // Effect<T> gives each of these a 1.5 by 1.5 centred sprite named after the effect; frame
        // lists are added only where an effect animates.
        effectManager.prScaleEffect = Effect<ScaleEffect>("ScaleEffect");
        effectManager.prFireEffect = Effect<FireEffect>("FireEffect");
        effectManager.prFireEffect.animationSpriteList = Frames("Fire", 5, 3f, 3f, 0.5f);
        effectManager.prWizardEffect = Effect<WizardEffect>("WizardEffect");
        effectManager.prWizardEffect.animationSpriteList = Frames("WizardCloud", 5, 4f, 3f, 0.5f);
        effectManager.prWizardRainbowEffect = Effect<WizardRainbowEffect>("WizardRainbowEffect");
        effectManager.prWizardRainbowEffect.animationSpriteList = Frames("Rainbow", 5, 4f, 2f, 0.5f);
        effectManager.prTankEffect = Effect<TankEffect>("TankEffect");
        effectManager.prTankEffect.animationSpriteList = Frames("Explosion", 4, 3f, 3f, 0.5f);
        effectManager.prPowerupEffect = Effect<PowerupEffect>("PowerupEffect");
        effectManager.prPowerUpAuraEffect = Effect<PowerUpAuraEffect>("PowerUpAuraEffect");
        effectManager.prPowerUpAuraEffect.animationSpriteList = Frames("Aura", 4, 5f, 2f, 0.5f);
        effectManager.prBossEffect = Effect<BossEffect>("BossEffect");
        effectManager.prBossEffect.animationSpriteList = Frames("BossDust", 4, 4f, 2f, 0.5f);
        effectManager.prDieEffect = Effect<DieEffect>("DieEffect");
        effectManager.prDieEffect.animationSpriteList = Frames("Dust", 5, 1.5f, 1.5f, 0.5f);

        effectManager.prCrackEffect = Effect<CrackEffect>("CrackEffect");
        effectManager.prCrackEffect.spriteobject_0 = Pair(SpriteObj("Crack_0", effectManager.prCrackEffect.transform, Art("Crack_0", 1f, 1f, 0.5f)));
        effectManager.prCrackEffect.spriteobject_1 = Pair(SpriteObj("Crack_1", effectManager.prCrackEffect.transform, Art("Crack_1", 1f, 1f, 0.5f)));
        // MiniBossEffect, WizardHitEffect and IceEffect start from a bare object with no renderer
        // of their own; their visuals are child sprites or a particle system.
        effectManager.prMiniBossEffect = Prefab(Obj("MiniBossEffect").AddComponent<MiniBossEffect>());
        effectManager.prMiniBossEffect.spriteobject_0 = Pair(SpriteObj("Quake_0", effectManager.prMiniBossEffect.transform, Art("Quake_0", 4f, 2f, 0.5f)));
        effectManager.prMiniBossEffect.spriteobject_1 = Pair(SpriteObj("Quake_1", effectManager.prMiniBossEffect.transform, Art("Quake_1", 4f, 2f, 0.5f)));
        effectManager.prWizardHitEffect = Prefab(Obj("WizardHitEffect").AddComponent<WizardHitEffect>());
        effectManager.prWizardHitEffect.ownParticleSystem = effectManager.prWizardHitEffect.gameObject.AddComponent<ParticleSystem>();
        effectManager.prIceEffect = Prefab(Obj("IceEffect").AddComponent<IceEffect>());
        effectManager.prIceEffect.iceSpriteObjectList = new List<SpriteObject>();
        for (int i = 0; i < 4; i++)
            effectManager.prIceEffect.iceSpriteObjectList.Add(Pair(SpriteObj("Ice", effectManager.prIceEffect.transform, Art("Ice", 0.5f, 0.5f, 0.5f))));

        effectManager.effectSpriteList = new List<SpriteWithTag>();
        // Tags are case-sensitive chars, so P and p here get separate sprites, Effect_P and
        // Effect_p.
        foreach (char letter in "AKsMQTPpbm")
            effectManager.effectSpriteList.Add(new SpriteWithTag { tag = letter, sprite = Art("Effect_" + letter, 1.5f, 1.5f, 0.5f) });
    }

    static T Effect<T>(string name) where T : Effect
    {
        return Prefab(SpriteObj(name, null, Art(name, 1.5f, 1.5f, 0.5f)).gameObject.AddComponent<T>());
    }

    static void BuildBullets()
    {
        BulletManager bulletManager = Obj("BulletManager").AddComponent<BulletManager>();
        bulletManager.bulletTransform = bulletManager.transform;
        bulletManager.missileSprite = Art("Missile", 0.4f, 0.8f, 0.5f);
        bulletManager.enemyMissileSprite = Art("EnemyMissile", 0.4f, 0.8f, 0.5f);
        bulletManager.alphabetMissileSprite = Art("AlphabetMissile", 0.5f, 0.5f, 0.5f);

        // missileSprite is used both for the field and for the prefab's renderer, so they are the
        // same Sprite.
        SpriteRenderer missile = SpriteObj("Missile", null, bulletManager.missileSprite);
        bulletManager.prMissile = Prefab(missile.gameObject.AddComponent<MissileObject>());
        bulletManager.prMissile.ownSpriteObject = Pair(missile);

        SpriteRenderer queenMissile = SpriteObj("QueenMissile", null, Art("QueenMissile", 0.6f, 0.6f, 0.5f));
        bulletManager.prQueenMissile = Prefab(queenMissile.gameObject.AddComponent<QueenMissile>());
        bulletManager.prQueenMissile.ownSpriteObject = Pair(queenMissile);

        SpriteRenderer bomb = SpriteObj("TankBomb", null, Art("TankBomb", 0.6f, 0.6f, 0.5f));
        bulletManager.prTankBomb = Prefab(bomb.gameObject.AddComponent<TankBomb>());
        bulletManager.prTankBomb.ownSpriteObject = Pair(bomb);
        // sprite_bomb is the renderer's starting sprite, the 0.6 by 0.6 TankBomb art.
        bulletManager.prTankBomb.sprite_bomb = bomb.sprite;

        // StunIce is a bare SpriteRenderer prefab with no script on it.
        bulletManager.prStunIce = Prefab(SpriteObj("StunIce", null, Art("StunIce", 0.5f, 0.5f, 0.5f)));
    }

    static void BuildGameUI(RectTransform canvas, GameManager gameManager)
    {
        // UIManager and GameUI share one object under the canvas.
        UIManager uiManager = UI("UIManager", canvas).gameObject.AddComponent<UIManager>();
        GameUI gameUI = uiManager.gameObject.AddComponent<GameUI>();
        uiManager.gameUI = gameUI;
        gameUI.damageTextTransform = UI("DamageTexts", uiManager.transform);

        // The DamageText and DialogBalloon templates are built without a parent, so unlike the
        // live UI they are not under the canvas.
        Text damage = Label("DamageText", null, string.Empty);
        gameUI.prDamageText = Prefab(damage.gameObject.AddComponent<DamageText>());
        gameUI.prDamageText.damageText = damage;

        Image balloonImage = Img("DialogBalloon", null);
        DialogBalloon balloon = balloonImage.gameObject.AddComponent<DialogBalloon>();
        balloon.ownImageObject = new ImageObject { ownRectTransform = balloonImage.rectTransform, ownImage = balloonImage };
        balloon.ownText = Label("BalloonText", balloonImage.transform, string.Empty);
        gameUI.prDialogBalloon = Prefab(balloon);

        KeyGauge keyGauge = UI("KeyGauge", uiManager.transform, -300f, 850f).gameObject.AddComponent<KeyGauge>();
        keyGauge.iconTransform = Img("KeyIcon", keyGauge.transform, -150f, 0f).rectTransform;
        keyGauge.keyGaugeBar = Img("KeyGaugeBar", keyGauge.transform);
        // The bar starts empty; the icon, key and lock images all share the spot (-150, 0).
        keyGauge.keyGaugeBar.fillAmount = 0f;
        keyGauge.keyFullImage = Img("KeyFull", keyGauge.transform);
        keyGauge.keyImage = Img("KeyImage", keyGauge.transform, -150f, 0f);
        keyGauge.lockImage = Img("KeyLock", keyGauge.transform, -150f, 0f);
        keyGauge.keyCountText = Label("KeyCount", keyGauge.transform, "x0", 150f, 0f);
        gameUI.keyGauge = keyGauge;

        Text moneyText = Label("MoneyText", uiManager.transform, "0", 300f, 850f);
        // This MoneyText belongs to the game scene; main builds its own at the same place.
        moneyText.gameObject.AddComponent<MoneyUI>().moneyText = moneyText;

        PrisonNavigation navigation = UI("PrisonNavigation", uiManager.transform).gameObject.AddComponent<PrisonNavigation>();
        navigation.ownRectTransform = (RectTransform)navigation.transform;
        navigation.navigator = Img("Navigator", navigation.transform).rectTransform;
        navigation.prisonImage = Img("PrisonImage", navigation.transform).rectTransform;
        navigation.meterText = Label("PrisonMeter", navigation.transform, string.Empty, 0f, -80f);
        // The navigation's parent reference is the canvas itself, not the UIManager it is nested
        // under.
        navigation.gameParentTransform = canvas;
        gameManager.prisonNavigation = navigation;
    }
    #endregion

    /// <summary>Sets a private [SerializeField] field, as the inspector does.</summary>
    static void SetField(object target, string field, object value)
    {
        // GetField searches only non-public instance fields of the runtime type, so a private
        // field declared in a base class is not found; a wrong name makes GetField return null and
        // SetValue then throws NullReferenceException.
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }
}
