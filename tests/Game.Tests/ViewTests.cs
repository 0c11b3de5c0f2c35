/*
 * Covers LuaBaseView and the UI helpers around it: child lookup, Lua-bound buttons, triggers,
 * inputs, scroll and toggle handlers, gray state, the material pool, atlas bundles and the
 * recycling list views. StartFramework starts the Lua framework with Rec loaded and keeps its
 * state in lua. Each function made by Fn appends tag(args) to a Lua log string, which Calls
 * returns and clears, so every assertion sees only the calls since the previous read. The list
 * tests make their own LuaState instead, stored in own and freed in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ViewTests : TestScene
{
    /// <summary>
    /// rec(tag) returns a vararg function that logs each argument's tostring cut at the first " (",
    /// so a GameObject appears by its bare name, e.g. click(btn).
    /// </summary>
    const string Rec = "log = '' function rec(tag) return function(...) local a = {} for i = 1, select('#', ...) do " +
        "a[i] = (tostring((select(i, ...))):gsub(' %(.*', '')) end log = log .. tag .. '(' .. table.concat(a, ',') .. ')' end end\n";
    /// <summary>
    /// own is set only when a test created its own state, which tells Dispose to free it.
    /// </summary>
    LuaState lua, own;
    GameObject camera;

    void StartFramework()
    {
        WriteLua("Main.lua", Rec + "function Main() end");
        camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        lua = StartLua();
    }

    LuaFunction Fn(string tag) { return (LuaFunction)lua.DoString("return rec('" + tag + "')")[0]; }
    /// <summary>
    /// Reading resets the log to empty, so the next call starts from nothing.
    /// </summary>
    string Calls() { return (string)lua.DoString("local s = log log = '' return s")[0]; }

    static GameObject Child(GameObject parent, string name, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.SetParent(parent.transform);
        return go;
    }

    static PointerEventData Click { get { return new PointerEventData(); } }

    [Fact]
    public void ViewFindsChildrenAndClicksPlayTheSoundThenCallLua()
    {
        StartFramework();
        Directory.CreateDirectory(Path.Combine(dataDir, "Resources/audio"));
        File.WriteAllBytes(Path.Combine(dataDir, "Resources/audio/btn_click.wav"), Wav(0.1f));
        var root = new GameObject("view");
        var panel = Child(root, "panel");
        var btn = Child(panel, "btn");
        var view = root.AddComponent<LuaBaseView>();
        // btn, present when the view was added, is still found under the old path after the panel
        // is renamed, while late, added afterwards, is found under the new one.
        var late = Child(panel, "late");
        panel.name = "renamed";
        Assert.Same(btn, view.GetGameObject("panel/btn"));
        Assert.Same(late, view.GetGameObject("renamed/late"));
        Assert.Null(view.GetGameObject("none"));

        LuaFunction fn = Fn("click");
        // Passing true adds a Button, a ButtonEffect and an Animator with the ClickButton
        // controller. A click plays btn_click under the camera and calls Lua with the button's
        // object.
        Button button = view.GetButton("panel/btn", fn, true);
        Assert.Same(button, btn.GetComponent<Button>());
        Assert.NotNull(btn.GetComponent<ButtonEffect>());
        Assert.Equal("ClickButton", btn.GetComponent<Animator>().runtimeAnimatorController.name);
        button.OnPointerClick(Click);
        Assert.True(camera.transform.Find("Audio:btn_click").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("click(btn)", Calls());
        // A new AddClick on btn replaces its handler (only "again" runs), and a second object also
        // named btn gets its own.
        view.AddClick(btn, Fn("again"));
        var twin = Child(root, "btn", typeof(Button));
        view.AddClick(twin, Fn("twin"));
        button.OnPointerClick(Click);
        twin.GetComponent<Button>().OnPointerClick(Click);
        Assert.Equal("again(btn)twin(btn)", Calls());

        // fn was replaced earlier yet stays alive until RemoveClick disposes it; later clicks
        // reach no Lua code.
        view.RemoveClick(btn);
        Assert.False(fn.IsAlive);
        button.OnPointerClick(Click);
        Assert.Equal("", Calls());
    }

    [Fact]
    public void TriggersAndInputFieldCallLuaUntilCleared()
    {
        StartFramework();
        var root = new GameObject("view");
        var go = Child(root, "go");
        var input = Child(root, "input", typeof(InputField)).GetComponent<InputField>();
        var view = root.AddComponent<LuaBaseView>();
        LuaFunction up = Fn("up");
        view.TriggerClick(go, Fn("click"));
        view.TriggerDownAndUp(go, Fn("down"), up);
        // A second TriggerDownAndUp leaves the first pair in place: the log still shows down and
        // up.
        view.TriggerDownAndUp(go, Fn("down2"), Fn("up2"));
        view.TriggerDrap(go, Fn("drag"), Fn("end"), Fn("enter"));
        Assert.Same(input, view.GetInputField("input", Fn("input")));
        var t = go.GetComponent<EventTriggerListener>();
        t.OnPointerClick(Click); t.OnPointerDown(Click); t.OnPointerUp(Click);
        t.OnDrag(Click); t.OnEndDrag(Click); t.OnPointerEnter(Click);
        input.text = "abc";
        const string ev = "UnityEngine.EventSystems.PointerEventData";
        // Drag and end-drag handlers get the event object, printed by its type name; click, down,
        // up and enter get the GameObject. Setting the text calls the input handler.
        Assert.Equal("click(go)down(go)up(go)drag(" + ev + ")end(" + ev + ")enter(go)input()", Calls());
        // click2 and input2 replace the earlier handlers, but the one-function TriggerDrap leaves
        // drag in place.
        view.TriggerClick(go, Fn("click2"));
        view.TriggerDrap(go, Fn("drag2"));
        view.GetInputField("input", Fn("input2"));
        t.OnPointerClick(Click); t.OnDrag(Click);
        input.text = "x";
        Assert.Equal("click2(go)drag(" + ev + ")input2()", Calls());

        // RemoveClick leaves the up handler alive; only ClearClick disposes it.
        view.RemoveClick(go);
        Assert.True(up.IsAlive);
        view.ClearClick();
        Assert.False(up.IsAlive);
    }

    [Fact]
    public void ScrollValueChangeWaitsTwoTenthsThenATenthAndGivesStartAndEnd()
    {
        StartFramework();
        var root = new GameObject("view");
        var rect = Child(root, "scroll", typeof(ScrollRect)).GetComponent<ScrollRect>();
        rect.content = Child(rect.gameObject, "content", typeof(RectTransform)).GetComponent<RectTransform>();
        rect.viewport = Child(rect.gameObject, "viewport", typeof(RectTransform)).GetComponent<RectTransform>();
        rect.viewport.sizeDelta = new Vector2(0, 800);
        rect.content.localPosition = new Vector3(0, -300, 0);
        var view = root.AddComponent<LuaBaseView>();
        // Lua is given two numbers worked from the content and viewport set above; for these
        // positions they are 300 and -495.
        view.AddScrollValueChange(rect.gameObject, Fn("scroll"));
        string fired = "";
        // A change arrives every 1/16 s. Calls come in frames 5, 8 and 11: frame 5 (0.3125 s) is
        // the first more than 0.2 s after the first change at 0.0625 s, and later calls are three
        // frames (0.1875 s) apart.
        for (int frame = 1; frame <= 12; frame++)
        {
            PlayerLoop.RunFrame(0.0625f);
            rect.onValueChanged.Invoke(Vector2.zero);
            string got = Calls();
            if (got.Length > 0) { Assert.Equal("scroll(300.0,-495.0)", got); fired += frame + " "; }
        }
        Assert.Equal("5 8 11 ", fired);
        // Adding again replaces the handler, and five more frames give exactly one call, to
        // "again".
        view.AddScrollValueChange(rect.gameObject, Fn("again"));
        for (int i = 0; i < 5; i++) { PlayerLoop.RunFrame(0.0625f); rect.onValueChanged.Invoke(Vector2.zero); }
        Assert.Equal("again(300.0,-495.0)", Calls());
    }

    [Fact]
    public void HTogglesKeepOneOnAndGiveLuaTheIndexAndObject()
    {
        StartFramework();
        var root = new GameObject("view");
        var tabs = Child(root, "tabs");
        var view = root.AddComponent<LuaBaseView>();
        var toggles = new HToggle[2];
        // t1 is created first, yet clicking it reports 1, so the index does not follow creation
        // order.
        for (int i = 1; i >= 0; i--)
        {
            var t = Child(tabs, "t" + i, typeof(RectTransform));
            t.transform.localPosition = new Vector3(100 * i, 0, 0);
            Child(t, "Checkmark", typeof(Image));
            Child(t, "Label", typeof(Text));
            // t0 takes the default colours: its off label is 186,215,255 and its on label white.
            // t1 passes its own, and the first string "51,102,153" is its off colour, 0.2, 0.4,
            // 0.6 once divided by 255.
            if (i == 0) view.AddHToggle(t, tabs, "Checkmark", "Label");
            else view.AddHToggle(t, tabs, "Checkmark", "Label", "51,102,153", "255,0,51");
            toggles[i] = t.GetComponent<HToggle>();
        }
        HToggleGroup group = view.AddHToggleClick(tabs, Fn("tab"));
        Assert.Same(group, tabs.GetComponent<HToggleGroup>());
        Assert.Equal(new Color(186 / 255f, 215 / 255f, 1f), toggles[0].label.color);
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f), toggles[1].label.color);

        // Clicking t1 then t0 leaves only t0 on, hides t1's Checkmark and sets each label to its
        // on or off colour.
        toggles[1].OnPointerClick(Click);
        toggles[0].OnPointerClick(Click);
        Assert.True(toggles[0].isOn);
        Assert.False(toggles[1].isOn);
        Assert.False(toggles[1].graphic.gameObject.activeSelf);
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f), toggles[1].label.color);
        Assert.Equal(Color.white, toggles[0].label.color);
        toggles[0].OnPointerClick(Click);
        group.isTabList = true;
        toggles[0].OnPointerClick(Click);
        // Four clicks give three calls: one of the two repeat clicks on the already-on t0 is not
        // reported.
        Assert.Equal("tab(1,t1)tab(0,t0)tab(0,t0)", Calls());
        // Calling AddHToggleClick again replaces the Lua handler.
        view.AddHToggleClick(tabs, Fn("tab2"));
        toggles[1].OnPointerClick(Click);
        Assert.Equal("tab2(1,t1)", Calls());

        // A toggle with no group and no label still turns on when clicked.
        var solo = Child(root, "solo", typeof(RectTransform));
        Child(solo, "Checkmark", typeof(Image));
        view.AddHToggle(solo);
        solo.GetComponent<HToggle>().OnPointerClick(Click);
        Assert.True(solo.GetComponent<HToggle>().isOn);
    }

    [Fact]
    public void InlineTextKeepsTheSixSettingsAndGettersAddComponents()
    {
        var root = new GameObject("view");
        var text = Child(root, "text", typeof(Text)).GetComponent<Text>();
        var font = new Font("f");
        text.alignment = TextAnchor.MiddleRight; text.horizontalOverflow = HorizontalWrapMode.Overflow;
        text.verticalOverflow = VerticalWrapMode.Overflow; text.font = font; text.fontSize = 31; text.color = new Color(1, 0, 0, 0.5f);
        var view = root.AddComponent<LuaBaseView>();
        // After GetInlineText the object's Text component is the InlineText, carrying over
        // alignment, both overflow modes, font, size and colour. The two later getters return the
        // components found on the same object.
        InlineText inline = view.GetInlineText("text");
        Assert.Same(inline, text.gameObject.GetComponent<Text>());
        Assert.Equal(new object[] { TextAnchor.MiddleRight, HorizontalWrapMode.Overflow, VerticalWrapMode.Overflow, font, 31, new Color(1, 0, 0, 0.5f) },
            new object[] { inline.alignment, inline.horizontalOverflow, inline.verticalOverflow, inline.font, inline.fontSize, inline.color });
        Assert.Same(view.GetSpriteGraphic("text"), text.gameObject.GetComponent<SpriteGraphic>());
        Assert.Same(view.GetInlineManager("text"), text.gameObject.GetComponent<InlineManager>());
    }

    [Fact]
    public void DelayedClickFiresOnceUntilButtonEventRunsOutOfDelay()
    {
        var go = new GameObject("go");
        int clicks = 0;
        // With a 0.5 s delay, a repeat click right away is ignored, one after five 0.1 s frames is
        // still ignored, and one after seven frames goes through.
        var listener = EventTriggerListener.Get(go, "sys/a", 0.5f);
        listener.onClick = g => clicks++;
        listener.OnPointerClick(Click);
        listener.OnPointerClick(Click);
        Assert.Equal(1, clicks);
        PlayerLoop.RunFrames(5, 0.1f);
        listener.OnPointerClick(Click);
        Assert.Equal(1, clicks);
        PlayerLoop.RunFrames(2, 0.1f);
        listener.OnPointerClick(Click);
        Assert.Equal(2, clicks);
    }

    [Fact]
    public void UGUIButtonEventFormsAndDragListenerCallBack()
    {
        var go = new GameObject("go");
        string got = "";
        EventTriggerListener.Get(go).onClick = g => got += "trigger,";
        // One Button click runs the trigger listener and all three OnClick forms in registration
        // order, each with its own argument. After RemoveClickEvents a click adds nothing, the
        // trigger's handler included.
        UGUIButtonEvent.OnClick(go, () => got += "plain,");
        UGUIButtonEvent.OnClick(go, o => got += o + ",", (object)"data");
        UGUIButtonEvent.OnClick<int>(go, n => got += n + ",", 7);
        Button button = go.GetComponent<Button>();
        button.OnPointerClick(Click);
        Assert.Equal("trigger,plain,data,7,", got);
        UGUIButtonEvent.RemoveClickEvents(go);
        button.OnPointerClick(Click);
        Assert.Equal("trigger,plain,data,7,", got);

        // Begin, drag and end reach their three delegates in turn; begin resets the string.
        var drag = EventDragListener.Get(go);
        drag.onBeginDrag = e => got = "begin,";
        drag.onDrag = e => got += "drag,";
        drag.onEndDrag = e => got += "end";
        drag.OnBeginDrag(Click); drag.OnDrag(Click); drag.OnEndDrag(Click);
        Assert.Equal("begin,drag,end", got);
    }

    UIListBase MakeList(bool vertical, bool initAll = false)
    {
        // The list runs on its own LuaState without the framework; own keeps it for Dispose.
        lua = own = new LuaState();
        lua.DoString(Rec);
        var scroll = new GameObject("scroll", typeof(ScrollRect));
        var rect = scroll.GetComponent<ScrollRect>();
        rect.content = Child(scroll, "content", typeof(RectTransform)).GetComponent<RectTransform>();
        rect.viewport = Child(scroll, "viewport", typeof(RectTransform)).GetComponent<RectTransform>();
        // Items are 80 wide and 40 high. Vertical lists get 3 then 2 as the two counts passed to
        // SetInitState, horizontal lists the reverse, and ten data items are set.
        var item = Child(scroll, "item", typeof(LayoutElement));
        item.GetComponent<LayoutElement>().preferredWidth = 80;
        item.GetComponent<LayoutElement>().preferredHeight = 40;
        var go = new GameObject("list");
        UIListBase list = vertical ? go.AddComponent<UIListVertical>() : (UIListBase)go.AddComponent<UIListHorizontal>();
        list.SetInitState(Fn("set"), item, scroll, vertical ? 3 : 2, vertical ? 2 : 3, initAll);
        list.onListItemClick = Fn("click");
        list.SetData(10);
        return list;
    }

    static UIListItemBase View(UIListBase list, int index)
    {
        foreach (var v in list.itemList.Values) if (v.index == index && v.gameObject.activeSelf) return v;
        return null;
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ListCreatesAViewPerFrameAndRebindsOnScroll(bool vertical)
    {
        UIListBase list = MakeList(vertical);
        // Lua receives the view's number and the data index. One view is created per frame, 1 to 8
        // for indices 0 to 7, and creation stops at 8 views.
        PlayerLoop.RunFrame();
        Assert.Equal("set(1,0)", Calls());
        PlayerLoop.RunFrames(10);
        Assert.Equal(8, list.itemList.Count);
        Assert.Equal("set(2,1)set(3,2)set(4,3)set(5,4)set(6,5)set(7,6)set(8,7)", Calls());
        Vector3 at = View(list, 7).transform.localPosition;
        // Index 7 = 3*2+1. The vertical list, two per row, puts it at column 1, row 3: (80, -120).
        // The horizontal list, two per column, puts it at column 3, row 1: (240, -40).
        Assert.Equal(vertical ? new Vector3(80, -120, 0) : new Vector3(240, -40, 0), at);

        // Scrolling past two rows (85 px against 40 px rows, or 165 px against 80 px columns)
        // leaves indices 4 to 9 in the window. The views of 0 and 1 are rebound to 8 and 9, index
        // 9 lands at row or column 4, and six views stay active.
        list.content.localPosition = vertical ? new Vector3(0, 85, 0) : new Vector3(-165, 0, 0);
        list.scrollRect.onValueChanged.Invoke(Vector2.zero);
        Assert.Equal("set(1,8)set(2,9)", Calls());
        Assert.Equal(vertical ? new Vector3(80, -160, 0) : new Vector3(320, -40, 0), View(list, 9).transform.localPosition);
        Assert.Null(View(list, 0));
        Assert.Equal(6, list.itemList.Values.Count(v => v.gameObject.activeSelf));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SelectAndItemClickRaiseTheIndexAndModifyRefreshesBoundViews(bool vertical)
    {
        UIListBase list = MakeList(vertical);
        PlayerLoop.RunFrames(10);
        Calls();
        // Selecting 5 moves the content by three item sizes (120 px vertically, -240 px
        // horizontally), reports click(5) and rebinds views 1 and 2 to 8 and 9.
        list.SelectTargetItem(5);
        Assert.Equal(vertical ? new Vector3(0, 120, 0) : new Vector3(-240, 0, 0), list.content.localPosition);
        Assert.Equal("click(5)set(1,8)set(2,9)", Calls());
        // Clicking the view of 7 reports its index. ModifyListData then rebinds only indices held
        // by an active view: 7 is reset through view 8, and 1, now outside the window, is skipped.
        View(list, 7).GetComponent<Button>().OnPointerClick(Click);
        list.ModifyListData(new System.Collections.Generic.List<UIListItemData> { new UIListItemData { index = 7 }, new UIListItemData { index = 1 } });
        Assert.Equal("click(7)set(8,7)", Calls());
        // Index 10 is past the last item (9), and nothing is reported.
        list.SelectTargetItem(10);
        Assert.Equal("", Calls());
    }

    [Fact]
    public void InitAllBindsEveryItemOnceAndShowsOnlyTheWindow()
    {
        // With initAll, each of the ten items is bound exactly once over the frames, and itemList
        // ends with 11 entries. Scrolling then only changes which views are active, with no
        // rebinding.
        UIListBase list = MakeList(true, true);
        PlayerLoop.RunFrames(12);
        Assert.Equal(11, list.itemList.Count);
        Assert.Equal("set(1,0)set(2,1)set(3,2)set(4,3)set(5,4)set(6,5)set(7,6)set(8,7)set(9,8)set(10,9)", Calls());
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, list.itemList.Values.Where(v => v.gameObject.activeSelf).Select(v => v.index));
        list.content.localPosition = new Vector3(0, 85, 0);
        list.scrollRect.onValueChanged.Invoke(Vector2.zero);
        Assert.Equal("", Calls());
        Assert.Equal(new[] { 4, 5, 6, 7, 8, 9 }, list.itemList.Values.Where(v => v.gameObject.activeSelf).Select(v => v.index));
    }

    static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }

    [Fact]
    public void GrayStateGraysImagesTextsAndShadowsOnceAndRestoresThem()
    {
        var root = new GameObject("view", typeof(Image));
        var image = root.GetComponent<Image>();
        image.sprite = new Sprite(Tex("bg_etc"));
        var icon = Child(root, "icon", typeof(Image)).GetComponent<Image>();
        icon.sprite = new Sprite(Tex("icon"));
        var text = Child(root, "label", typeof(Text), typeof(Shadow)).GetComponent<Text>();
        text.color = new Color(0.75f, 0.5f, 0.25f, 0.5f);
        var shadow = text.GetComponent<Shadow>();
        shadow.effectColor = new Color(1f, 0.5f, 0f, 0.25f);
        var view = root.AddComponent<LuaBaseView>();

        // With the third argument false, only the root image, whose texture name ends in _etc,
        // gets the half gray material; the icon and the text colour stay as they were.
        view.SetGrayState(root, true, false);
        Assert.StartsWith("MyHalfShaderGray", image.material.name);
        Assert.Same(Graphic.defaultGraphicMaterial, icon.material);
        Assert.Equal(0.75f, text.color.r);
        // Graying twice keeps the first saved colours: text and shadow become 0.5 gray with their
        // alpha kept, and turning gray off restores the originals and UI-Default materials.
        view.SetGrayState(root, true);
        view.SetGrayState(root, true);
        Assert.StartsWith("MyShaderGray", icon.material.name);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), text.color);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.25f), shadow.effectColor);

        view.SetGrayState(root, false);
        Assert.Equal(new Color(0.75f, 0.5f, 0.25f, 0.5f), text.color);
        Assert.Equal(new Color(1f, 0.5f, 0f, 0.25f), shadow.effectColor);
        Assert.Equal("UI-Default", image.material.shader.name);
        Assert.Equal("UI-Default", icon.material.shader.name);
    }

    [Fact]
    public void GamePoolCachesMaterialsPerTextureAndRecyclesAndDestroysThem()
    {
        Texture2D etc = Tex("a_etc"), half = Tex("b_etc");
        // The ETC material carries the texture as _AlphaTex, and each getter returns a material
        // whose name starts with its family.
        Material m = GamePool.GetETCMaterial(etc);
        Assert.Same(etc, m.GetTexture("_AlphaTex"));
        Assert.StartsWith("ColorUIETC", GamePool.GetColorETCMaterial(etc).name);
        Assert.StartsWith("HALF", GamePool.GetBaShader(etc).name);
        Assert.StartsWith("MyHalfShaderGray", GamePool.GetHalfGrayMaterial(etc).name);
        Assert.StartsWith("MyShaderGray", GamePool.GetGrayMaterial(etc).name);
        // The same HALF material comes back from GetHalfMaterial for b_etc; a texture without _etc
        // gets Sprites-Default.
        Material h = GamePool.GetBaShader(half);
        Assert.StartsWith("HALF", h.name);
        Assert.Same(h, GamePool.GetHalfMaterial(half));
        Assert.Equal("Sprites-Default", GamePool.GetBaShader(Tex("png")).name);

        // A copy of the ETC material is accepted for recycling and handed back by the next
        // GetETCMaterial, but the HALF material is refused. DestroyMaterial returns false here yet
        // destroys the recycled copy, and new materials are made afterwards.
        var copy = new Material(m);
        Assert.True(GamePool.RecycleMaterial(copy));
        Assert.Same(copy, GamePool.GetETCMaterial(etc));
        Assert.False(GamePool.RecycleMaterial(h));
        Assert.False(GamePool.DestroyMaterial(etc));
        Assert.True(copy == null);
        Assert.True(GamePool.GetETCMaterial(etc) != null && GamePool.GetGrayMaterial(etc) != null);
    }

    [Fact]
    public void AtlasBundleGivesSpritesFoldersAndTextureInfo()
    {
        string path = Path.Combine(streaming, "ui.assetbundle");
        // imagePath tex/ui.png gives atlas name ui. The entry "3__icon" is found as icon, with 3
        // as its package, and its missing frame and rotation attributes read as 0 and false.
        WriteBundle(path, "atlas.xml", "<TextureAtlas imagePath=\"tex/ui.png\" width=\"256\">" +
            "<SubTexture name=\"run_01\" x=\"1\" y=\"2\" width=\"3\" height=\"4\" frameX=\"-5\" frameY=\"-6\" frameWidth=\"7\" frameHeigh=\"8\" rotated=\"true\"/>" +
            "<SubTexture name=\"3__icon\" x=\"9\" y=\"10\" width=\"11\" height=\"12\"/></TextureAtlas>",
            "run_01.png", "", "run_02.png", "", "run_a_01.png", "", "icon.png", "");
        var info = new UIABInfo(AssetBundle.LoadFromFile(path), "atlas");
        Sprite icon = info.GetSprite("icon");
        Assert.Equal("icon", icon.name);
        // The folder for run holds run_ plus digits in order, and the alpha folder holds run_a_
        // entries; icon has no numbered frames, so its folder is null.
        Assert.Equal(new[] { "run_01", "run_02" }, info.GetFolder("run").Select(x => x.name));
        Assert.Equal("run_a_01", info.GetAlphaFolder("run").Single().name);
        Assert.Null(info.GetFolder("icon"));
        TextureInfo run = info.GetTextureInfo("run_01");
        Assert.Equal(new object[] { "ui", 1, 2, 3, 4, -5, -6, 7, 8, true, 0 },
            new object[] { run.atlasName, run.x, run.y, run.width, run.height, run.frameX, run.frameY, run.frameWidth, run.frameHeigh, run.isRotate, run.package });
        TextureInfo packed = info.GetTextureInfo("icon");
        Assert.Equal(new object[] { 3, 9, 10, 11, 12, 0, 0, false }, new object[] { packed.package, packed.x, packed.y, packed.width, packed.height, packed.frameX, packed.frameWidth, packed.isRotate });

        // After Dispose, sprite and folder lookups return null.
        info.Dispose();
        Assert.True(info.isDispose);
        Assert.Null(info.GetSprite("icon"));
        Assert.Null(info.GetFolder("run"));
    }

    public override void Dispose()
    {
        // The list tests' own state is freed before the base class resets the loop and deletes the
        // data folder.
        if (own != null) own.Dispose();
        base.Dispose();
    }
}
