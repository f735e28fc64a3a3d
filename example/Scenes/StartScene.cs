// The Start scene, and the objects kept across scenes that it makes (each guarded by its own instance check).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Start scene, plus the objects it creates through BuildKept.
/// </summary>
public static class StartScene
{
    /// <summary>
    /// The array order gives each sound its index in Sounds.SoundsList. Make.Clip gets 1.5 as its
    /// second argument for "Win" and "Lose" (indices 2 and 3) and 0.4 for the others.
    /// </summary>
    private static readonly string[] SoundNames = { "Click", "Blast", "Win", "Lose", "Swipe", "Step", "Button", "Coin", "Door", "Die", "Evidence", "Soda", "Ambient1", "Ambient2" };

    /// <summary>
    /// Creates each object in turn and fills in its data right after creating it. It is called from
    /// Build before the scene's own objects are made.
    /// </summary>
    public static void BuildKept()
    {
        ScenesKeeper keeper = Make.Add<ScenesKeeper>("ScenesKeeper");
        // Each property holds one of the five scene names as a plain string.
        keeper.Start = "Start";
        keeper.Map = "Map";
        keeper.Game = "Game";
        keeper.SkinShop = "SkinShop";
        keeper.PartnerShop = "PartnerShop";

        Tasks tasks = Make.Add<Tasks>("Tasks");
        // Ten acts with five tasks each, fifty in all. For example, act 3 with i 2 gives Name
        // "Task 3.2", Description "Act 3, case 2" and icon "TaskIcon3". Every task has type
        // Escape.
        for (int act = 1; act <= 10; act++)
        {
            List<Tasks.Task> list = new List<Tasks.Task>();
            for (int i = 1; i <= 5; i++)
                list.Add(new Tasks.Task { Name = "Task " + act + "." + i, Description = "Act " + act + ", case " + i, Icon = Make.Sprite("TaskIcon" + act), Type = Tasks.TaskType.Escape });
            // The field name is built from the act number, "AllTasksInAct1" to "AllTasksInAct10",
            // so each act's list needs a field with exactly that name.
            Make.Set(tasks, "AllTasksInAct" + act, list);
        }

        Energy energy = Make.Add<Energy>("Energy");
        energy.ChargeCoeff = 300;

        Sounds sounds = Make.Add<Sounds>("Sounds");
        // Two AudioSources on one object, so two clips can play at the same time.
        sounds.Audio = sounds.gameObject.AddComponent<AudioSource>();
        sounds.SecondaryAudio = sounds.gameObject.AddComponent<AudioSource>();
        sounds.SoundsList = new AudioClip[SoundNames.Length];
        for (int i = 0; i < SoundNames.Length; i++)
            sounds.SoundsList[i] = Make.Clip(SoundNames[i], i == 2 || i == 3 ? 1.5f : 0.4f);

        Music music = Make.Add<Music>("Music");
        music.Audio = music.gameObject.AddComponent<AudioSource>();
        // The theme gets 120 as Make.Clip's second argument and is set to loop.
        music.Audio.clip = Make.Clip("Theme", 120);
        music.Audio.loop = true;

        Toast toast = Make.Add<Toast>("Toast");
        // The toast prefab's root, "ToastCanvas", carries its own Canvas component. The
        // ToastReplacer sits on its child "Toast", with Delay 2 and Speed 0.02.
        GameObject toastPrefab = Engine.Prefab(() =>
        {
            GameObject canvas = Make.Obj("ToastCanvas");
            canvas.AddComponent<Canvas>();
            ToastReplacer replacer = Make.Add<ToastReplacer>("Toast", canvas.transform);
            Make.Set(replacer, "Background", Make.Picture(replacer.transform, "Background", "ToastBackground"));
            Make.Set(replacer, "Text", Make.Label(replacer.transform, "Message"));
            replacer.Delay = 2;
            replacer.Speed = 0.02f;
            return canvas;
        });
        Make.Set(toast, "ToastReplace", toastPrefab);

        Make.Add<UnityAds>("UnityAds");
        Make.Add<ADS>("ADS");
        Make.Add<ManagerNotify>("ManagerNotify");

        PurchaseManager purchases = Make.Obj("PurchaseManager").AddComponent<PurchaseManager>();
        // Two product id lists of three entries each: the coin ids for 25, 100 and 500, then the
        // no-ads, no-ads-with-coins and unique-skin ids.
        purchases.C_PRODUCTS = new[] { "coins_25", "coins_100", "coins_500" };
        purchases.NC_PRODUCTS = new[] { "no_ads", "no_ads_coins", "unique_skin" };
    }

    public static void Build()
    {
        // BuildKept comes first, so its objects exist before the scene's buttons and windows are
        // created.
        BuildKept();

        Camera camera = Make.Add<Camera>("Main Camera");
        camera.tag = "MainCamera";
        Transform canvas = Make.Add<Canvas>("Canvas").transform;
        canvas.gameObject.AddComponent<GraphicRaycaster>();

        GameObject managerObject = Make.Obj("StartscreenManager", canvas);
        StartscreenManager manager = managerObject.AddComponent<StartscreenManager>();
        AnimationController animations = managerObject.AddComponent<AnimationController>();

        Image logo = Make.Picture(canvas, "Logo", "Logo.EN");
        // The logo starts with the English sprite; LocalizedImage receives the Image and both
        // language sprites.
        LocalizedImage localizedLogo = logo.gameObject.AddComponent<LocalizedImage>();
        Make.Set(localizedLogo, "_Image", logo);
        Make.Set(localizedLogo, "ImageRU", Make.Sprite("Logo.RU"));
        Make.Set(localizedLogo, "ImageENG", Make.Sprite("Logo.EN"));

        Button play = Make.Button(canvas, "Play", manager.Play);
        // Play's label is the only one here that passes true as Make.Localized's last argument.
        Make.Localized(play.transform, "Label", "Startscreen.Start", true);
        Button settings = Make.Button(canvas, "Settings", manager.Settings);
        Make.Localized(settings.transform, "Label", "Startscreen.Settings");
        Button rate = Make.Button(canvas, "Rate", manager.Rate);
        Make.Localized(rate.transform, "Label", "Startscreen.Rate");
        Button more = Make.Button(canvas, "More", manager.More);
        Make.Localized(more.transform, "Label", "Startscreen.MoreGames");
        Button skinShop = Make.Button(canvas, "SkinShop", manager.SkinShop);
        Make.Localized(skinShop.transform, "Label", "Startscreen.SkinShop");
        Button partnerShop = Make.Button(canvas, "PartnerShop", manager.PartnerShop);
        Make.Localized(partnerShop.transform, "Label", "Location.Police");
        Button tv = Make.Button(canvas, "AdsTV", manager.AdsTV);
        Make.Button(canvas, "EnergyAds", manager.EnergyAds);
        // AnimationController gets the animators of four buttons; Play, Settings and Rate are not
        // among them.
        Make.Set(animations, "MoreGames", Make.Animator(more.gameObject));
        Make.Set(animations, "SkinShop", Make.Animator(skinShop.gameObject));
        Make.Set(animations, "PartnerShop", Make.Animator(partnerShop.gameObject));
        Make.Set(animations, "ADS", Make.Animator(tv.gameObject));

        MoneyAndEnergy(canvas);

        // The daily reward button starts non-interactable with its gift image disabled.
        // DailyReward on the same object is handed the gift, the timer label and the NotGrab
        // object with its label.
        GameObject rewardObject = Make.Obj("OnClick_GrabReward", canvas);
        Button rewardButton = rewardObject.AddComponent<Button>();
        rewardButton.interactable = false;
        DailyReward reward = rewardObject.AddComponent<DailyReward>();
        // The listener is added after DailyReward is created because the handler belongs to it.
        rewardButton.onClick.AddListener(reward.OnClick_GrabReward);
        Make.Localized(rewardObject.transform, "Label", "Startscreen.DailyReward");
        Image gift = Make.Picture(rewardObject.transform, "Gift", "DailyRewardGift");
        gift.enabled = false;
        Make.Set(reward, "TargetImg", gift);
        Make.Set(reward, "timer", Make.Label(rewardObject.transform, "Timer"));
        GameObject notGrab = Make.Obj("NotGrab", rewardObject.transform);
        Make.Set(reward, "notGrabBtn", notGrab);
        Make.Set(reward, "notGrabTxt", Make.Label(notGrab.transform, "Opened"));
        Make.Set(animations, "DailyRewardAnimator", Make.Animator(rewardObject));

        PlayerSkinActivator skins = Make.Add<PlayerSkinActivator>("PlayerSkinActivator", canvas);
        List<GameObject> skinObjects = new List<GameObject>();
        // Ten skin pictures using the same sprite keys as the skin shop, "Carrot.Skin0" to
        // "Carrot.Skin9".
        for (int i = 0; i < 10; i++) skinObjects.Add(Make.Picture(skins.transform, "Skin" + i, "Carrot.Skin" + i).gameObject);
        Make.Set(skins, "Skins", skinObjects);

        Make.Set(manager, "AdWindow", Make.Window<AdsIconWindow>(canvas, yes: false));
        Make.Set(manager, "SettingWindow", Make.Window<SettingsWindow>(canvas, yes: false));
        Make.Set(manager, "RateWindow", Make.Window<RateWindow>(canvas, yes: false));
        // The energy window and comics come from the builders below; the Map scene uses the energy
        // window builder too.
        Make.Set(manager, "EnergyCoffeWindow", EnergyWindow(canvas));
        Make.Set(manager, "Comics", Comics(canvas));
    }

    /// <summary>Coins and energy with the energy refill countdown.</summary>
    public static void MoneyAndEnergy(Transform canvas)
    {
        // Adds a MoneyAndEnergyUI with Money and Energy labels and an EnergyUI with a timer label
        // and icon, both direct children of the given canvas.
        MoneyAndEnergyUI header = Make.Add<MoneyAndEnergyUI>("MoneyAndEnergyUI", canvas);
        Make.Set(header, "Money", Make.Label(header.transform, "Money"));
        Make.Set(header, "Energy", Make.Label(header.transform, "Energy"));
        EnergyUI energyTimer = Make.Add<EnergyUI>("EnergyUI", canvas);
        Make.Set(energyTimer, "TimeText", Make.Label(energyTimer.transform, "Timer"));
        Make.Set(energyTimer, "TimerIcon", Make.Picture(energyTimer.transform, "TimerIcon", "EnergyTimer"));
    }

    /// <summary>The energy window: free in the first session, else the rewarded video.</summary>
    public static EnergyWindow EnergyWindow(Transform parent)
    {
        // Made without yes: false, unlike the other windows in these scenes. Transform.Find checks
        // only direct children by name and returns null when no "Yes" child exists; GetComponent
        // would then throw.
        EnergyWindow window = Make.Window<EnergyWindow>(parent);
        Make.Set(window, "AdButton", window.transform.Find("Yes").GetComponent<Button>());
        Make.Set(window, "AdsIcon", Make.Picture(window.transform, "AdsIcon", "VideoIcon").gameObject);
        Make.Localized(window.transform, "Message", "AdsWindow.Energy");
        // The label object returned by Make.Localized is stored as a GameObject.
        Make.Set(window, "FreeText", Make.Localized(window.transform, "FreeText", "Free").gameObject);
        return window;
    }

    /// <summary>Two comics of three pages, shown one after another; a tap turns the page.</summary>
    public static GameObject Comics(Transform parent, string name = "Comics", bool endComic = false, int count = 2)
    {
        // The root is made with false as Make.Obj's third argument, as are all pages and end
        // images below; only comic 1 gets true.
        GameObject comics = Make.Obj(name, parent, false);
        ComicsControl control = comics.AddComponent<ComicsControl>();
        Make.Button(comics.transform, "OnClick_NextPageToTrue", control.OnClick_NextPageToTrue);
        ComicsControl_Support.ComicData[] data = new ComicsControl_Support.ComicData[count];
        // Each comic gets three pages keyed by name, comic number and page number; with the
        // defaults, comic 2's third page is "Comics2.Page3" and its end image is "Comics2.End".
        // Each page gets a timer of 3. A count of 0 yields an empty ComicData array.
        for (int c = 0; c < count; c++)
        {
            GameObject comic = Make.Obj("Comic" + (c + 1), comics.transform, c == 0);
            GameObject[] pages = new GameObject[3];
            for (int p = 0; p < 3; p++) pages[p] = Make.Picture(comic.transform, "Page" + (p + 1), name + (c + 1) + ".Page" + (p + 1), false).gameObject;
            data[c] = new ComicsControl_Support.ComicData
            {
                Pages = pages,
                TimersBetweenPages = new float[] { 3, 3, 3 },
                EndImage = Make.Picture(comic.transform, "End", name + (c + 1) + ".End", false).gameObject,
                ComicGO = comic
            };
        }
        // IsEndComic takes endComic, which is false by default.
        Make.Set(control, "IsEndComic", endComic);
        Make.Set(control, "ComicData", data);
        return comics;
    }
}
