// The Game scene: the field (TerrainMatrix with its block and person prefabs), camera and background,
// the systems that move and judge the level, the tutorial panels, the boost bar and the windows.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every object of the Game scene in one pass. It makes the camera, background and field
/// bounds handled by CameraScale, and a TerrainMatrix whose terrain prefabs are keyed by grid code
/// and whose person prefabs are indexed by code. It adds the turn systems, then a 1080×1920 canvas
/// holding the money label, GameSystem, the level timer, the boost bar, the hint, the result, quit,
/// pause, buy and ads windows, the tutorial highlight and the speech and dialog panels. Each
/// component is wired through Make.Set to objects made for it, so order matters where one part
/// reads another: the lose window's boost copies read the boost bar's children. Prefabs come from
/// the private builders at the end, passed to Engine.Prefab.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// The order fixes which index means which partner in both the partner skin list and the
    /// outline list.
    /// </summary>
    public static readonly string[] Partners = { "Czukini", "Strawberry", "Pepper", "Broccoli" };
    /// <summary>
    /// BoostNames and BoostCosts run in parallel: bar button i gets BoostNames[i]'s sprites and
    /// costs BoostCosts[i], so button 1 is Hint at 150. Buttons 2 to 4 are the partner boosts.
    /// </summary>
    private static readonly string[] BoostNames = { "Backstep", "Hint", "Strawberry", "Pepper", "Broccoli" };
    private static readonly int[] BoostCosts = { 100, 150, 200, 200, 200 };

    // Levels (1-based) with a 30 s timer
    public static readonly int[] TimerLevels = { 11, 22, 33, 44 };

    // The speech shown at a level's start (1-based), and 302, Carrot's speech when level 30's informant is met
    public static readonly Dictionary<int, string> Speeches = new Dictionary<int, string>
    {
        { 1, "CarrotsMonolog.1" }, { 2, "CarrotsMonolog.2" }, { 3, "CarrotsMonolog.3" }, { 5, "CarrotsMonolog.4" },
        { 6, "Extra.Fall" }, { 7, "CarrotsMonolog.5" }, { 8, "CarrotsMonolog.6" }, { 9, "Extra.Exit" },
        { 10, "CarrotsMonolog.7" }, { 11, "CarrotsMonolog.8" }, { 12, "Extra.PartnerShopAvailable" }, { 16, "CarrotsMonolog.9" },
        { 19, "CarrotsMonolog.10" }, { 21, "CarrotsMonolog.11" }, { 26, "CarrotsMonolog.12" }, { 30, "CarrotsMonolog.13" },
        { 302, "CarrotsMonolog.16" }, { 35, "CarrotsMonolog.14" }, { 48, "CarrotsMonolog.15" }
    };

    // The dialogs (Dialogs.N.line keys): at the informant of levels 8, 25 and 40, and at the start of level 50
    private static readonly (int level, string speaker, int lines)[] Dialogs = { (8, "Merry", 6), (25, "Merry", 2), (40, "Merry", 5), (50, "PigMax", 2) };

    public static void Build()
    {
        Camera camera = Make.Add<Camera>("Main Camera");
        // The MainCamera tag is what Camera.main finds, and Host's tap command projects through
        // Camera.main.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        SpriteRenderer background = Make.Add<SpriteRenderer>("Background");
        background.sprite = Make.Sprite("Background", 9, 16);
        background.gameObject.AddComponent<Background>();
        // Background is handed its own SpriteRenderer right after it is added.
        Make.Set(background.GetComponent<Background>(), "BackgroundRenderer", background);
        GameObject bounds = Make.Obj("FieldBounds");
        // Ignore Raycast is a built-in Unity layer, not one of Host's user layers.
        bounds.layer = LayerMask.NameToLayer("Ignore Raycast");
        EdgeCollider2D edge = bounds.AddComponent<EdgeCollider2D>();
        // As a trigger, the edge reports contacts without blocking movement.
        edge.isTrigger = true;
        bounds.AddComponent<FieldBounds>();
        CameraScale cameraScale = Make.Add<CameraScale>("CameraScale");
        Make.Set(cameraScale, "MainCamera", camera);
        Make.Set(cameraScale, "Background", background);
        Make.Set(cameraScale, "CameraPosition", new Vector3(0, 0, -10));
        Make.Set(cameraScale, "ColliderEdge", edge);
        cameraScale.Delta = 1;

        GameScreenSpriteStruct sprites = Make.Add<GameScreenSpriteStruct>("GameScreenSpriteStruct");
        sprites.Sprites = new List<GameScreenSpriteStruct.SpriteStruct>();
        // One sprite set per name Enum.GetNames returns for GameScreenSpriteStruct.Level, with
        // sprite names prefixed by that name: a value X gets X.Background, X.Floor, X.Barrier,
        // X.Pit and X.Box.
        foreach (string location in System.Enum.GetNames(typeof(GameScreenSpriteStruct.Level)))
            sprites.Sprites.Add(new GameScreenSpriteStruct.SpriteStruct
            {
                LocationName = location,
                Background = Make.Sprite(location + ".Background", 9, 16),
                Floor = new List<Sprite> { Make.Sprite(location + ".Floor") },
                BarrierObjects = new List<Sprite> { Make.Sprite(location + ".Barrier") },
                KillObjects = new List<Sprite> { Make.Sprite(location + ".Pit") },
                MovableObjects = new List<Sprite> { Make.Sprite(location + ".Box") }
            });

        TerrainMatrix matrix = Make.Add<TerrainMatrix>("TerrainMatrix");
        matrix.CameraScale = cameraScale;
        // Exit sprites go in the order up, down, left, right; the hint's pass sprites use the same
        // order.
        matrix.Directions = new List<Sprite> { Make.Sprite("Exit.Up"), Make.Sprite("Exit.Down"), Make.Sprite("Exit.Left"), Make.Sprite("Exit.Right") };
        // The Floor prefab is built once and shared by all ten floor codes below.
        GameObject floor = Engine.Prefab(() => Block("Floor", "Floor", TerrainSpriteSetter.TerrainKind.Floor));
        matrix.TerrainBlocks = new List<TerrainMatrix.TerrainBlock>();
        foreach (int index in new[] { 0, 1, 2, 3, 4, 8, 9, 10, 11, 12 })
            matrix.TerrainBlocks.Add(new TerrainMatrix.TerrainBlock { index = index, terrainPrefab = floor });
        // Wall gets no kind, so it has no TerrainSpriteSetter and keeps its plain Wall sprite.
        matrix.TerrainBlocks.Add(new TerrainMatrix.TerrainBlock { index = 5, terrainPrefab = Engine.Prefab(() => Block("Wall", "Wall", null)) });
        matrix.TerrainBlocks.Add(new TerrainMatrix.TerrainBlock { index = 6, terrainPrefab = Engine.Prefab(() => Block("Barrier", "Terrain", TerrainSpriteSetter.TerrainKind.Barrier)) });
        matrix.TerrainBlocks.Add(new TerrainMatrix.TerrainBlock { index = 7, terrainPrefab = Engine.Prefab(Pit) });
        // Code 13 uses the Barrier kind, so like code 6 it gets an explosion animator, but it sits
        // on the Killable Barrier layer.
        matrix.TerrainBlocks.Add(new TerrainMatrix.TerrainBlock { index = 13, terrainPrefab = Engine.Prefab(() => Block("KillableBarrier", "Killable Barrier", TerrainSpriteSetter.TerrainKind.Barrier)) });
        // Thirteen slots indexed by person code; slots 0 and 5 to 8 stay null.
        matrix.PersonsPrefabs = new List<GameObject>(new GameObject[13]);
        matrix.PersonsPrefabs[1] = Engine.Prefab(PlayerPrefab);
        matrix.PersonsPrefabs[2] = Engine.Prefab(PartnerPrefab);
        // The HotDog enemy gets two skins, HotDog and FrenchFry; the Donut strong enemy gets one.
        matrix.PersonsPrefabs[3] = Engine.Prefab(() => EnemyPrefab<Enemy>("HotDog", "Enemy", "HotDog", "FrenchFry"));
        matrix.PersonsPrefabs[4] = Engine.Prefab(() => EnemyPrefab<StrongEnemy>("Donut", "Strong Enemy", "Donut"));
        matrix.PersonsPrefabs[9] = Engine.Prefab(BoxPrefab);
        matrix.PersonsPrefabs[10] = Engine.Prefab(CoinPrefab);
        matrix.PersonsPrefabs[11] = Engine.Prefab(QuestPrefab);
        matrix.PersonsPrefabs[12] = Engine.Prefab(InformantPrefab);

        Make.Add<TurnsChronicles>("TurnsChronicles");
        Make.Add<TurnBack>("TurnBack");
        Make.Add<MoveOrderControl>("MoveOrderControl");
        Make.Add<SoundConnector>("SoundConnector");
        Make.Add<EvidenceMode>("EvidenceMode");

        Transform canvas = Make.Add<Canvas>("Canvas").transform;
        ((RectTransform)canvas).sizeDelta = new Vector2(1080, 1920);
        Make.Add<SwipeManager>("SwipeManager", canvas);

        UIMoney money = Make.Add<UIMoney>("UIMoney", canvas);
        Make.Set(money, "Money", Make.Label(money.transform, "Money"));

        GameSystem system = Make.Add<GameSystem>("GameSystem", canvas);
        // Other windows also have buttons named Map and Home, so a click command for those needs
        // the parent path or a number.
        Make.Button(canvas, "Back", system.Back);
        LevelTimer timer = Make.Add<LevelTimer>("LevelTimer", canvas);
        GameObject timerPanel = Make.Picture(timer.transform, "TimerPanel", "Timer").gameObject;
        Make.Set(timer, "TimerPanel", timerPanel);
        Make.Set(timer, "TimerText", Make.Label(timerPanel.transform, "Time"));
        Make.Set(timer, "TimerAnimator", Make.Animator(timerPanel));
        foreach (int level in TimerLevels)
            timer.TimerInfo.Add(new LevelTimer.TimerForLevel { LevelIndex = level - 1, MaxTime = 30 });
        // The bar is built before the lose window because LoseBoost reads the bar's children.
        Boosts boosts = BoostBar(canvas, out List<GameObject> boostButtons);
        Hint hint = Make.Add<Hint>("Hint", canvas);
        GameObject hintWindow = Make.Picture(hint.transform, "HintWindow", "HintPanel", false).gameObject;
        Image[] passes = new Image[3];
        // Three pass images, filled by Hint from PassesSprites.
        for (int i = 0; i < 3; i++) passes[i] = Make.Add<Image>("Pass" + (i + 1), hintWindow.transform);
        Make.Set(hint, "HintWindow", hintWindow);
        Make.Set(hint, "Passes", passes);
        // The order up, down, left, right matches the exit sprites.
        Make.Set(hint, "PassesSprites", new[] { Make.Sprite("Hint.Up"), Make.Sprite("Hint.Down"), Make.Sprite("Hint.Left"), Make.Sprite("Hint.Right") });

        CompleteWindow complete = Make.Window<CompleteWindow>(canvas, yes: false, no: false);
        complete.TimeFill = 1;
        Make.Set(complete, "TextCash", Make.Label(complete.transform, "Cash"));
        Make.Set(complete, "Particle", Make.Add<ParticleSystem>("Coins", complete.transform));
        Make.Set(complete, "X2Button", Make.Button(complete.transform, "X2", complete.X2));
        Button next = Make.Button(complete.transform, "Next", complete.Next);
        Make.Set(complete, "NextButton", next);
        // The localized text is read once, at build time, and upper-cased.
        Make.Set(complete, "NextText", Make.Label(next.transform, "Label", Localizator.GetTextValue("CongratWindow.Next").ToUpper()));
        Make.Button(complete.transform, "Map", complete.Map);
        Make.Button(complete.transform, "Home", complete.Home);
        Make.Set(complete, "Comics", StartScene.Comics(complete.transform, "EndComics", endComic: true, count: 1));

        LoseWindow lose = Make.Window<LoseWindow>(canvas, yes: false, no: false);
        lose.CloseTime = 3;
        Make.Set(lose, "TimerImage", Make.Picture(lose.transform, "TimerImage", "LoseTimer"));
        Make.Set(lose, "Timer", Make.Label(lose.transform, "Timer"));
        // Step1 holds the two boost offers and Step2 the Repeat, Map and Home buttons.
        GameObject step1 = Make.Obj("Step1", lose.transform);
        GameObject step2 = Make.Obj("Step2", lose.transform, false);
        Make.Set(lose, "Step1", step1);
        Make.Set(lose, "Step2", step2);
        Make.Set(lose, "RepeatButton", Make.Button(step2.transform, "Repeat", lose.Repeat));
        Make.Button(step2.transform, "Map", lose.Map);
        Make.Button(step2.transform, "Home", lose.Home);
        UIBoostButton[] copies = new UIBoostButton[2];
        // The lose window offers copies of boosts 0 and 1, Backstep and Hint.
        Make.Set(lose, "Boost1", LoseBoost(step1.transform, boosts, 0, out copies[0]));
        Make.Set(lose, "Boost2", LoseBoost(step1.transform, boosts, 1, out copies[1]));
        // The copies filled by the out parameters go to Boosts, which then knows the lose window's
        // versions of its buttons.
        Make.Set(boosts, "Duplicates", copies);
        Make.Set(boosts, "LoseWindow", lose);

        QuitWindow quit = Make.Window<QuitWindow>(canvas);
        Make.Set(quit, "RepeatButton", Make.Button(quit.transform, "Restart", quit.Restart));
        Window pause = Make.Window<Window>(canvas, yes: false, name: "PauseWindow");
        Make.Button(Make.Obj("PauseButton", canvas).transform, "OpenWindow", pause.OpenWindow);
        // GameSystem gets the windows in this order: complete, lose, quit, pause.
        Make.Set(system, "Windows", new Window[] { complete, lose, quit, pause });
        Make.Set(system, "WindowEnergy", StartScene.EnergyWindow(canvas));
        // The cause panel lives inside the lose window but is wired to GameSystem.
        GameObject cause = Make.Obj("CausePanel", lose.transform, false);
        Make.Set(system, "CausePanel", cause);
        Make.Set(system, "CauseText", Make.Label(cause.transform, "Cause"));

        BuyBoostWindow buy = Make.Window<BuyBoostWindow>(canvas);
        // The Yes button is found by its child name under the window.
        Make.Set(buy, "YesBtn", buy.transform.Find("Yes").GetComponent<Button>());
        Make.Localized(buy.transform, "Text", "Boosts.BuyBoost");
        Make.Set(boosts, "WindowBuyBoost", buy);
        AdsMoneyWindow adsMoney = Make.Window<AdsMoneyWindow>(canvas);
        Make.Set(adsMoney, "TextUI", Make.Label(adsMoney.transform, "Text"));
        Make.Set(boosts, "WindowAdsMoney", adsMoney);

        ObjectsHighlight highlight = Make.Add<ObjectsHighlight>("ObjectsHighlight", canvas);
        GameObject direction = Make.Picture(canvas, "DirectionPanel", "SwipeHint", false).gameObject;
        Make.Localized(direction.transform, "Text", "Swipe");
        Make.Set(highlight, "DirectionPanel", direction);
        Window boostPanel = Make.Window<Window>(canvas, yes: false, name: "BoostPanel");
        Make.Localized(boostPanel.transform, "Text", "Boosts.StepBack.Description");
        HelpArrow arrow = Make.Picture(boostPanel.transform, "HelpArrow", "Arrow").gameObject.AddComponent<HelpArrow>();
        // The help arrow points at the first bar button, Backstep, the boost the panel's text
        // describes.
        arrow.Target = boostButtons[0];
        Make.Set(highlight, "BoostPanel", boostPanel.gameObject);
        Make.Set(highlight, "BoostsButtons", boostButtons);

        SpeechControl speech = Make.Add<SpeechControl>("SpeechControl", canvas);
        SpeechPanel speechPanel = Make.Add<SpeechPanel>("SpeechPanel", canvas, false);
        Make.Set(speechPanel, "Highlight", highlight);
        Make.Set(speechPanel, "Description", Make.Label(speechPanel.transform, "Description"));
        Make.Set(speechPanel, "Picture", Make.Picture(speechPanel.transform, "Picture", "Carrot.Speaking"));
        Make.Set(speechPanel, "PanelAnimator", Panel(speechPanel.gameObject));
        Make.Button(speechPanel.transform, "Close", speechPanel.Close);
        speechPanel.SpeechList = new List<SpeechPanel.Speech>();
        foreach (KeyValuePair<int, string> pair in Speeches)
            speechPanel.SpeechList.Add(new SpeechPanel.Speech { Index = pair.Key, DescriptionKey = pair.Value });
        DialogPanel dialogPanel = Make.Add<DialogPanel>("DialogPanel", canvas, false);
        Make.Set(dialogPanel, "Description", Make.Label(dialogPanel.transform, "Description"));
        Make.Set(dialogPanel, "Picture", Make.Add<Image>("Picture", dialogPanel.transform));
        Make.Set(dialogPanel, "PanelAnimator", Panel(dialogPanel.gameObject));
        Make.Button(dialogPanel.transform, "Close", dialogPanel.Close);
        dialogPanel.SpeechList = new List<DialogPanel.Speech>();
        for (int d = 0; d < Dialogs.Length; d++)
            for (int i = 0; i < Dialogs[d].lines; i++)
                dialogPanel.SpeechList.Add(new DialogPanel.Speech { Level = Dialogs[d].level, Index = i, DescriptionKey = "Dialogs." + (d + 1) + "." + (i + 1), Picture = Make.Sprite(i % 2 == 0 ? "Carrot.Speaking" : Dialogs[d].speaker) });
        Make.Set(speech, "speechPanel", speechPanel);
        Make.Set(speech, "dialogPanel", dialogPanel);
    }

    /// <summary>The panels' "Close" clip ends with an event that calls CloseWithAnimation.</summary>
    private static Animator Panel(GameObject panel)
    {
        Animator animator = Make.Animator(panel);
        animator.StateEvents["Close"] = ("CloseWithAnimation", 0.3f);
        return animator;
    }

    private static Boosts BoostBar(Transform canvas, out List<GameObject> buttons)
    {
        Boosts boosts = Make.Add<Boosts>("Boosts", canvas);
        List<Boosts.Boost> list = new List<Boosts.Boost>();
        List<Boosts.BoostSprites> sprites = new List<Boosts.BoostSprites>();
        Image[] images = new Image[5];
        buttons = new List<GameObject>();
        for (int i = 0; i < 5; i++)
        {
            // Each lambda captures its own copy of the index; capturing the loop variable would
            // make every button use 5.
            int index = i;
            Button button = Make.Button(boosts.transform, "UseBoost" + i, () => boosts.UseBoost(index));
            // The Icon, Cost and Count children are found by these names in LoseBoost.
            images[i] = Make.Add<Image>("Icon", button.transform);
            list.Add(new Boosts.Boost
            {
                BoostButton = button,
                CostText = Make.Label(button.transform, "Cost"),
                CountText = Make.Label(button.transform, "Count"),
                Cost = BoostCosts[i]
            });
            sprites.Add(new Boosts.BoostSprites
            {
                Unavailable = Make.Sprite(BoostNames[i] + ".Unavailable"),
                Active = Make.Sprite(BoostNames[i] + ".Active"),
                Inactive = Make.Sprite(BoostNames[i] + ".Inactive")
            });
            // These button objects are returned for the tutorial highlight's BoostsButtons.
            buttons.Add(button.gameObject);
        }
        Make.Set(boosts, "BoostList", list);
        Make.Set(boosts, "BoostSpritesList", sprites);
        Make.Set(boosts, "ButtonImages", images);
        Make.Set(boosts, "NoBoost", Make.Localized(boosts.transform, "NoBoost", "NoBoost").gameObject);
        PartnerBoost partnerBoost = Make.Add<PartnerBoost>("PartnerBoost", boosts.transform);
        // Boost buttons 2, 3 and 4 are the partner boosts.
        Make.Set(partnerBoost, "PartnerBoostButton", new[] { list[2].BoostButton, list[3].BoostButton, list[4].BoostButton });
        Outline outline = Make.Add<Outline>("Outline", partnerBoost.transform);
        outline.Render = outline.gameObject.AddComponent<SpriteRenderer>();
        List<Outline.Outlines> outlines = new List<Outline.Outlines>();
        // One outline per partner, in Partners order.
        foreach (string partner in Partners) outlines.Add(new Outline.Outlines { SpriteList = new List<Sprite> { Make.Sprite(partner + ".Outline") } });
        Make.Set(outline, "OutlinesList", outlines);
        return boosts;
    }

    /// <summary>A copy of a boost button in the lose window (UIBoostButton shows the same cost, count and icon).</summary>
    private static RectTransform LoseBoost(Transform parent, Boosts boosts, int index, out UIBoostButton copy)
    {
        // The bar's first five children are the UseBoost buttons, made in index order before
        // NoBoost and PartnerBoost, so child index equals boost index.
        Transform original = boosts.transform.GetChild(index);
        // The copy calls the same UseBoost as the bar's button.
        Button button = Make.Button(parent, "UseBoost" + index, () => boosts.UseBoost(index));
        copy = button.gameObject.AddComponent<UIBoostButton>();
        Make.Set(copy, "Cost", Make.Label(copy.transform, "Cost"));
        Make.Set(copy, "Count", Make.Label(copy.transform, "Count"));
        Make.Set(copy, "Icon", Make.Add<Image>("Icon", copy.transform));
        // Each copy part is paired with the matching part of the original button.
        Make.Set(copy, "CostDuplicateFrom", original.Find("Cost").GetComponent<Text>());
        Make.Set(copy, "CountDuplicateFrom", original.Find("Count").GetComponent<Text>());
        Make.Set(copy, "IconDuplicateFrom", original.Find("Icon").GetComponent<Image>());
        return button.GetComponent<RectTransform>();
    }

    private static GameObject Block(string name, string layer, TerrainSpriteSetter.TerrainKind? kind)
    {
        GameObject block = new GameObject(name);
        block.layer = LayerMask.NameToLayer(layer);
        SpriteRenderer renderer = block.AddComponent<SpriteRenderer>();
        // The sprite is named after the block, such as Wall or Barrier.
        renderer.sprite = Make.Sprite(name);
        block.AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.9f);
        // A null kind leaves the block without a TerrainSpriteSetter. Only the Barrier kind also
        // gets an explosion animator.
        if (kind != null)
        {
            TerrainSpriteSetter setter = block.AddComponent<TerrainSpriteSetter>();
            Make.Set(setter, "Kind", kind.Value);
            Make.Set(setter, "RenderObject", renderer);
            Make.Set(setter, "OutlineAnimator", Make.Animator(new GameObject("Outline")));
            // Passing false to SetParent keeps the child's local position, so the outline sits on
            // the block.
            setter.GetOutlineAnimator().transform.SetParent(block.transform, false);
            if (kind == TerrainSpriteSetter.TerrainKind.Barrier)
            {
                Make.Set(setter, "ExplodeAnimator", Make.Animator(new GameObject("Explosion")));
                setter.GetExplodeAnimator().transform.SetParent(block.transform, false);
            }
        }
        return block;
    }

    private static GameObject Pit()
    {
        GameObject pit = Block("Pit", "KillTerrain", TerrainSpriteSetter.TerrainKind.Kill);
        // The pit is a trigger, so persons enter it instead of being stopped by it.
        pit.GetComponent<BoxCollider2D>().isTrigger = true;
        Make.Set(pit.AddComponent<KillTerrain>(), "Renderer", pit.GetComponent<SpriteRenderer>());
        return pit;
    }

    private static T Person<T>(string name, string layer, string sprite) where T : Person
    {
        GameObject person = new GameObject(name);
        person.layer = LayerMask.NameToLayer(layer);
        SpriteRenderer renderer = person.AddComponent<SpriteRenderer>();
        renderer.sprite = Make.Sprite(sprite);
        BoxCollider2D collider = person.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(0.9f, 0.9f);
        // Every person starts with a 0.9 trigger collider on the given layer; BoxPrefab turns the
        // trigger off.
        collider.isTrigger = true;
        T script = person.AddComponent<T>();
        Make.Set(script, "ChracterSprite", renderer);
        return script;
    }

    private static List<T> Skins<T>(System.Func<List<Sprite>, T> skin, params string[] names)
    {
        List<T> skins = new List<T>();
        // Each name gives two sprites, the name and name.Blink: "Coin" gives Coin and Coin.Blink.
        foreach (string name in names) skins.Add(skin(new List<Sprite> { Make.Sprite(name), Make.Sprite(name + ".Blink") }));
        return skins;
    }

    private static GameObject PlayerPrefab()
    {
        Player player = Person<Player>("Carrot", "Player", "Carrot.Skin0");
        Animator pivot = Make.Animator(player.gameObject);
        // The ToDie trigger leads to PersonDieAnimation, and DieToDefault leads back to Default.
        pivot.TriggerStates["ToDie"] = "PersonDieAnimation";
        pivot.TriggerStates["DieToDefault"] = "Default";
        Make.Set(player, "PivotAnimator", pivot);
        PersonsSpriteSetter setter = player.gameObject.AddComponent<PersonsSpriteSetter>();
        setter.RenderPerson = player.GetComponent<SpriteRenderer>();
        string[] skins = new string[11];
        for (int i = 0; i < 10; i++) skins[i] = "Carrot.Skin" + i;
        // Skins 0 to 9 are Carrot.Skin0 to Carrot.Skin9, and index 10 is Carrot.Hulk.
        skins[10] = "Carrot.Hulk";
        Make.Set(setter, "SkinListPerson", Skins(s => new PersonsSpriteSetter.Skins { SpriteList = s }, skins));
        Animator explosion = Make.Animator(new GameObject("Explosion"));
        explosion.transform.SetParent(player.transform, false);
        Make.Set(setter, "Explosion", explosion);
        return player.gameObject;
    }

    private static GameObject PartnerPrefab()
    {
        Partner partner = Person<Partner>("Partner", "Partner", "Czukini");
        PartnerSpriteSetter setter = partner.gameObject.AddComponent<PartnerSpriteSetter>();
        setter.RenderPerson = partner.GetComponent<SpriteRenderer>();
        Make.Set(setter, "SkinListPerson", Skins(s => new PartnerSpriteSetter.Skins { SpriteList = s }, Partners));
        return partner.gameObject;
    }

    private static GameObject EnemyPrefab<T>(string name, string layer, params string[] skins) where T : Person
    {
        T enemy = Person<T>(name, layer, skins[0]);
        GameObject stun = new GameObject("Stun");
        stun.AddComponent<SpriteRenderer>().sprite = Make.Sprite("Stunned");
        stun.transform.SetParent(enemy.transform, false);
        stun.SetActive(false);
        Make.Set(enemy, "StunLayer", stun);
        EnemySpriteSetter setter = enemy.gameObject.AddComponent<EnemySpriteSetter>();
        setter.RenderPerson = enemy.GetComponent<SpriteRenderer>();
        Make.Set(setter, "SkinListPerson", Skins(s => new EnemySpriteSetter.Skins { SpriteList = s }, skins));
        return enemy.gameObject;
    }

    private static GameObject BoxPrefab()
    {
        MovableTerrain box = Person<MovableTerrain>("Box", "Movable Terrain", "Box");
        // Unlike the other persons, the box collider is solid.
        box.GetComponent<BoxCollider2D>().isTrigger = false;
        TerrainSpriteSetter setter = box.gameObject.AddComponent<TerrainSpriteSetter>();
        Make.Set(setter, "Kind", TerrainSpriteSetter.TerrainKind.Movable);
        Make.Set(setter, "RenderObject", box.GetComponent<SpriteRenderer>());
        return box.gameObject;
    }

    private static GameObject CoinPrefab()
    {
        Pick coin = Person<Pick>("Coin", "Ignore Raycast", "Coin");
        CoinSpriteSetter setter = coin.gameObject.AddComponent<CoinSpriteSetter>();
        Make.Set(setter, "RenderPerson", coin.GetComponent<SpriteRenderer>());
        Make.Set(setter, "SkinListPerson", Skins(s => new CoinSpriteSetter.Skins { SpriteList = s }, "Coin"));
        return coin.gameObject;
    }

    private static GameObject QuestPrefab()
    {
        QuestObject quest = Person<QuestObject>("QuestObject", "Ignore Raycast", "Evidence");
        // The quest object draws through its child "Sprite", which gets its own renderer and the
        // Evidence and Soda sprites.
        UnityEngine.Object.DestroyImmediate(quest.GetComponent<SpriteRenderer>());
        GameObject look = new GameObject("Sprite");
        look.transform.SetParent(quest.transform, false);
        QuestObjectSpriteSetter setter = look.AddComponent<QuestObjectSpriteSetter>();
        Make.Set(setter, "Renderer", look.AddComponent<SpriteRenderer>());
        Make.Set(setter, "Evidence", Make.Sprite("Evidence"));
        Make.Set(setter, "Soda", Make.Sprite("Soda"));
        return quest.gameObject;
    }

    private static GameObject InformantPrefab()
    {
        Informator informant = Person<Informator>("Informant", "Informator", "Merry");
        Make.Set(informant, "Object", informant.GetComponent<SpriteRenderer>());
        informant.Evidence = Make.Sprite("Merry.Evidence");
        informant.PigMax = Make.Sprite("PigMax");
        // The informant starts with an empty StunLevels list.
        informant.StunLevels = new List<int>();
        return informant.gameObject;
    }
}
