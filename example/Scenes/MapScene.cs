// The Map scene: the acts' buildings, the header, the help arrow, the task window and the shops' doors.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Map scene in one call. The building buttons' lambdas and several Make.Set calls
/// reference objects created earlier in Build, so the order of its blocks matters.
/// </summary>
public static class MapScene
{
    // Acts 1-10 take place in these locations (MapManager's indices after the end: 0 City, 1 Bar, 2 Hay-barn, 3 Club, 4 Park, 5 Port)
    public static readonly string[] ActLocations = { "City", "Bar", "City", "Ambar", "Bar", "Port", "City", "Club", "City", "Park" };
    /// <summary>
    /// Location names in the index order given in the comment above. Build turns an act's name into
    /// its index with Array.IndexOf; for example, act 4's "Ambar" gives 2. A name missing from this
    /// array would give -1.
    /// </summary>
    private static readonly string[] Locations = { "City", "Bar", "Ambar", "Club", "Park", "Port" };

    /// <summary>
    /// The camera, canvas and scroll come first, then the sequence and MapManager. The building
    /// loop's lambdas capture the manager, and the arrow needs the scroll and its content.
    /// </summary>
    public static void Build()
    {
        Camera camera = Make.Add<Camera>("Main Camera");
        camera.tag = "MainCamera";
        Transform canvas = Make.Add<Canvas>("Canvas").transform;
        // Without a GraphicRaycaster on the canvas, its buttons would receive no pointer clicks.
        canvas.gameObject.AddComponent<GraphicRaycaster>();
        ((RectTransform)canvas).sizeDelta = new Vector2(1080, 1920);

        ScrollRect scroll = Make.Add<ScrollRect>("Scroll", canvas);
        // The ScrollRect uses its own rect as the viewport, so the visible area is the same 1080 ×
        // 1920 as the canvas.
        scroll.viewport = scroll.GetComponent<RectTransform>();
        scroll.viewport.sizeDelta = new Vector2(1080, 1920);
        RectTransform content = Make.Obj("Content", scroll.transform).GetComponent<RectTransform>();
        // Content is 3000 wide against a 1080 viewport, which leaves 1920 units of horizontal
        // scroll. The ten buildings sit between x 150 and 2850, inside the content.
        content.sizeDelta = new Vector2(3000, 1920);
        scroll.content = content;
        // Normalized position 0 shows the left end, where act 1's building stands.
        scroll.horizontalNormalizedPosition = 0;

        MapOpenSequence sequence = Make.Add<MapOpenSequence>("MapOpenSequence", canvas);
        GameObject managerObject = Make.Obj("MapManager", canvas);
        MapManager manager = managerObject.AddComponent<MapManager>();
        Button[] buildings = new Button[10];
        for (int act = 0; act < 10; act++)
        {
            Image building = Make.Picture(content, "Act" + (act + 1), "Building." + ActLocations[act]);
            // x steps by 300 per act, and y is +200 for even indices and -200 for odd ones. For
            // example, index 0 is at (150, 200), index 1 at (450, -200) and index 9 at (2850,
            // -200).
            building.transform.localPosition = new Vector3(150 + act * 300, act % 2 == 0 ? 200 : -200, 0);
            // Declared inside the loop body, so each button's lambda captures its own location
            // index rather than one value shared by all iterations.
            int location = System.Array.IndexOf(Locations, ActLocations[act]);
            buildings[act] = Make.Button(building.transform, "OpenTaskStartWindow", () => manager.OpenTaskStartWindow(location));
        }
        // buildings[0] is act 1's button, so array index and act number differ by one.
        Make.Set(sequence, "Buildings", buildings);
        Make.Set(sequence, "CongratWindow", Make.Window<Window>(canvas, yes: false, name: "CongratWindow"));

        HelpArrow_v2 arrow = Make.Picture(canvas, "HelpArrow", "Arrow").gameObject.AddComponent<HelpArrow_v2>();
        Make.Set(arrow, "AttentionText", Make.Label(arrow.transform, "Attention"));
        Make.Set(arrow, "AttentionImgRect", Make.Picture(arrow.transform, "AttentionBubble", "Bubble").GetComponent<RectTransform>());
        Make.Set(arrow, "Scroll", scroll);
        // The arrow gets the same ScrollRect and content that hold the buildings.
        Make.Set(arrow, "targetContentRect", content);
        Make.Set(sequence, "Arrow", arrow);

        UIHeader header = Make.Add<UIHeader>("UIHeader", canvas);
        List<UIHeader.HeaderStruct> headers = new List<UIHeader.HeaderStruct>();
        for (int act = 0; act < 10; act++)
            headers.Add(new UIHeader.HeaderStruct { Name = "Location." + ActLocations[act], Description = "Location.Description." + (act + 1), Icon = Make.Sprite("Location." + ActLocations[act]) });
        Make.Set(header, "LocationsList", headers);
        Make.Set(header, "Icon", Make.Add<Image>("Icon", header.transform));
        Make.Set(header, "Name", Make.Label(header.transform, "Name"));
        Make.Set(header, "Description", Make.Label(header.transform, "Description"));
        GameObject tutorFrame = Make.Picture(header.transform, "TutorFrame", "MapTutorial", false).gameObject;
        tutorFrame.AddComponent<Window>();
        Make.Animator(tutorFrame).StateEvents["Close"] = ("CloseWindow", 0.3f);
        Make.Localized(tutorFrame.transform, "Text", "Map.Enter");
        // The tutorial frame's close button calls the header's CloseFrame rather than a method on
        // the frame's own Window.
        Make.Button(tutorFrame.transform, "CloseFrame", header.CloseFrame);
        Make.Set(header, "TutorFrame", tutorFrame);

        Window startWindow = Make.Window<Window>(canvas, yes: false, name: "StartWindow");
        UITasks tasks = Make.Add<UITasks>("UITasks", startWindow.transform);
        Make.Set(tasks, "View", tasks.GetComponent<RectTransform>());
        Make.Set(tasks, "Content", Make.Obj("Content", tasks.transform).GetComponent<RectTransform>());
        // UITasks receives a prefab built by TaskPanel below, not an object in the scene.
        Make.Set(tasks, "TaskPanelPrefab", Engine.Prefab(TaskPanel));
        Make.Set(manager, "StartWindow", startWindow);
        // The same energy window builder the Start scene uses.
        Make.Set(manager, "EnergyWindow", StartScene.EnergyWindow(canvas));
        Button start = Make.Button(canvas, "OpenGameScene", manager.OpenGameScene);
        Make.Localized(start.transform, "Label", "Map.Start", true);
        Make.Set(manager, "Start", start);
        Make.Button(canvas, "SkinShopScene", manager.SkinShopScene);
        Make.Button(canvas, "PoliceStateScene", manager.PoliceStateScene);
        Make.Button(canvas, "Back", manager.Back);

        GameObject partnerDoor = Make.Obj("OpenPartnerShop", canvas);
        PartnerShopBlockButton block = partnerDoor.AddComponent<PartnerShopBlockButton>();
        // The door's click goes to the PartnerShopBlockButton added just above, which is handed
        // the lock, the partners picture and both windows below; it does not go to MapManager.
        partnerDoor.AddComponent<Button>().onClick.AddListener(block.OpenPartnerShop);
        Make.Localized(partnerDoor.transform, "Label", "Map.Partners");
        Make.Set(block, "Lock", Make.Picture(partnerDoor.transform, "Lock", "Lock").gameObject);
        GameObject partners = Make.Picture(partnerDoor.transform, "Partners", "Partners", false).gameObject;
        Make.Set(block, "Partners", partners);
        Window available = Make.Window<Window>(canvas, yes: false, name: "AvailableWindow");
        Make.Localized(available.transform, "Text", "Shop.FirstEnterInfo.Partners");
        // Only the available window gets a button, leading to
        // MapManager.PartnerShopSceneFromWindow; the info window gets only text here.
        Make.Button(available.transform, "PartnerShopSceneFromWindow", manager.PartnerShopSceneFromWindow);
        Make.Set(block, "AvailableWindow", available);
        Window info = Make.Window<Window>(canvas, yes: false, name: "InfoWindow");
        Make.Localized(info.transform, "Text", "PartnerShop.OpenAfter");
        Make.Set(block, "InfoWindow", info);

        // The coins and energy display, built by the same helper the Start and SkinShop scenes
        // use.
        StartScene.MoneyAndEnergy(canvas);
    }

    /// <summary>The task panel prefab UITasks fills its list with.</summary>
    private static GameObject TaskPanel()
    {
        // Builds the object UITasks uses as its task panel prefab: a 900 × 200 panel whose icon,
        // name, description, check toggle, completion line and start button are each handed to
        // UITaskPanel.
        GameObject panel = Make.Obj("TaskPanel");
        panel.GetComponent<RectTransform>().sizeDelta = new Vector2(900, 200);
        UITaskPanel script = panel.AddComponent<UITaskPanel>();
        Make.Set(script, "Icon", Make.Add<Image>("Icon", panel.transform));
        Make.Set(script, "TaskName", Make.Label(panel.transform, "Name"));
        Make.Set(script, "Description", Make.Label(panel.transform, "Description"));
        Make.Set(script, "Check", Make.Add<Toggle>("Check", panel.transform));
        Image line = Make.Picture(panel.transform, "CompleteLine", "CompleteLine");
        // fillAmount runs from 0 to 1, so 0 makes the completion line start empty.
        line.fillAmount = 0;
        Make.Set(script, "CompleteLine", line);
        Button start = Make.Button(panel.transform, "StartLevel", script.StartLevel);
        Make.Set(script, "ButtonStart", start);
        // The start button's own label is handed over separately as ButtonStartText.
        Make.Set(script, "ButtonStartText", Make.Label(start.transform, "Label"));
        return panel;
    }
}
