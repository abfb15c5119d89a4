/*
 * Builds UI pieces by hand under the scene root: a colour picker, a sliding upgrade box, upgrade
 * buttons and a socket popup. Each piece is driven by calling its methods and running scene time,
 * then its labels, sprites, positions and flags are checked. The line-renderer and locale checks
 * use bare GameObjects stepped through EngineHost after clearing it, with no battle scene.
 * Helpers.Ready seeds Random and runs the first frames, so pools already exist when a piece is
 * built.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using C = GameManager.BulletColor;

public class PanelTests
{
    /// <summary>The colour picker, built closed: four entries right, left, up, down, then the create
    /// and cure buttons.</summary>
    static ColorGrid Picker(BattleScene scene)
    {
        // The grid starts inactive, so the later SetActive(true) is what fires its activation
        // behaviour, which the opening test relies on.
        GameObject obj = BattleScene.Child(scene.Root, "ColorGrid");
        obj.SetActive(false);
        ColorGrid grid = obj.AddComponent<ColorGrid>();
        grid._ts = obj.AddComponent<TweenScale>();
        grid._background = BattleScene.Child(obj, "Background", new Vector3(50, 50));
        grid.CreateObj = BattleScene.Add<ShakeEvent>(obj, "Create").gameObject;
        grid.CureObj = BattleScene.Child(obj, "Cure");
        grid.CreateBlind = BattleScene.Child(grid.CreateObj, "CreateBlind");
        // This order fixes the indices the assertions use: index 1 is yellow and index 2 is green.
        foreach (C color in new[] { C.red, C.yellow, C.green, C.blue })
        {
            ChoiseColor entry = BattleScene.Add<ChoiseColor>(obj, color.ToString());
            entry.myColor = color;
            entry.gameObject.AddComponent<UISprite>();
            entry.gameObject.AddComponent<BoxCollider>();
            entry.gameObject.AddComponent<TweenScale>();
            entry._childSprite = BattleScene.Add<UISprite>(entry.gameObject, "Icon");
            entry.blind = BattleScene.Add<UISprite>(entry.gameObject, "Blind");
            // Blinds start hidden, so Blinded reports nothing until MaxColorCheck shows some.
            entry.blind.gameObject.SetActive(false);
            grid.Colors.Add(entry);
        }
        return grid;
    }

    /// <summary>
    /// An entry counts only if its blind is shown and isSelect_Suc is set. Results keep list order,
    /// so the expected arrays follow red, yellow, green, blue.
    /// </summary>
    static C[] Blinded(ColorGrid grid) => grid.Colors.Where(c => c.blind.gameObject.activeSelf && c.isSelect_Suc).Select(c => c.myColor).ToArray();

    [Fact]
    public void PickerBlindsMaxColoursAndSetsTheCureIcon()
    {
        ColorGrid grid = Picker(Helpers.Ready());
        grid.gameObject.SetActive(true);
        // The second call replaces the first set instead of adding to it: red and blue lose their
        // blinds and only green is reported.
        grid.MaxColorCheck(new[] { C.red, C.blue }.ToList());
        Assert.Equal(new[] { C.red, C.blue }, Blinded(grid));
        grid.MaxColorCheck(new[] { C.green }.ToList());
        Assert.Equal(new[] { C.green }, Blinded(grid));

        // Choosing yellow as the cure colour gives only the yellow entry the cureIcon sprite,
        // widens it from 70 to 78 and selects it. The other entries keep their own sprite names.
        grid.ColorIconSetting(C.yellow);
        Assert.Equal(new[] { "red", "cureIcon", "green", "blue" }, grid.Colors.Select(c => c._childSprite.spriteName));
        Assert.Equal(new[] { 70, 78, 70, 70 }, grid.Colors.Select(c => c._childSprite.width));
        Assert.Equal(new[] { false, true, false, false }, grid.Colors.Select(c => c.isSelect_Suc));

        // Deactivating the grid undoes the cure setup: every entry gets back its colour sprite,
        // height 70 and a cleared selection.
        grid.gameObject.SetActive(false);
        Assert.Equal(new[] { "red", "yellow", "green", "blue" }, grid.Colors.Select(c => c._childSprite.spriteName));
        Assert.All(grid.Colors, c => Assert.Equal((70, false), (c._childSprite.height, c.isSelect_Suc)));
    }

    [Fact]
    public void PickerLaysOutItsEntriesPerDirection()
    {
        ColorGrid grid = Picker(Helpers.Ready());
        // With a downward direction, the first two entries sit at x 0, y ±80, and the last two at
        // x -80, y ±45. Create goes to (-110, -120) and cure to (-110, 120).
        grid.ColorNodePos(Vector3.down);
        Assert.Equal(new[] { new Vector3(0, 80), new Vector3(0, -80), new Vector3(-80, 45), new Vector3(-80, -45) },
            grid.Colors.Select(c => c.transform.localPosition));
        Assert.Equal((new Vector3(-110, -120), new Vector3(-110, 120)), (grid.CreateObj.transform.localPosition, grid.CureObj.transform.localPosition));

        // A diagonal direction matches no layout, and every entry is left at zero.
        grid.ColorNodePos(new Vector3(1, 1));
        Assert.All(grid.Colors, c => Assert.Equal(Vector3.zero, c.transform.localPosition));
    }

    /// <summary>
    /// With money 0, create is blinded and shaken off its origin. With 100, it is neither.
    /// </summary>
    [Theory]
    [InlineData(0, true)]
    [InlineData(100, false)]
    public void OpeningThePickerShakesAndBlindsCreateWhenMoneyIsShort(int money, bool blinded)
    {
        BattleScene scene = Helpers.Ready();
        ColorGrid grid = Picker(scene);
        // Green is preselected so that opening the grid can be seen to show its blind and disable
        // its collider.
        grid.Colors[2].isSelect_Suc = true;
        scene.Game.money = money;

        grid.gameObject.SetActive(true);
        // One frame is enough for the opening effects, including the grid's z of -0.5.
        scene.Run(BattleScene.FrameTime);

        Assert.Equal(blinded, grid.CreateBlind.activeSelf);
        Assert.Equal(blinded, grid.CreateObj.transform.localPosition != Vector3.zero);
        Assert.Equal(-0.5f, grid.transform.localPosition.z);
        Assert.True(grid.Colors[2].blind.gameObject.activeSelf);
        Assert.False(grid.Colors[2].GetComponent<BoxCollider>().enabled);
        // After half a second any shake has ended, and create is back at zero in both cases.
        scene.Run(0.5f);
        Assert.Equal(Vector3.zero, grid.CreateObj.transform.localPosition);
    }

    /// <summary>
    /// ColorTrans raises UpVec y from 7 to 100 while playing without no-ads, and to 150 when not
    /// playing with no-ads. An object with any other name keeps 7.
    /// </summary>
    [Theory]
    [InlineData("ColorTrans", true, false, 100f)]
    [InlineData("ColorTrans", false, true, 150f)]
    [InlineData("Other", true, true, 7f)]
    public void UpgradeToggleSlidesByPlayState(string name, bool isPlay, bool noAds, float up)
    {
        BattleScene scene = Helpers.Ready(isPlay);
        scene.Game.SL._isNoADS = noAds;
        GameObject obj = BattleScene.Child(scene.Root, name);
        obj.AddComponent<TweenPosition>();
        obj.AddComponent<TweenScale>();
        ColorBoxActive box = obj.AddComponent<ColorBoxActive>();
        box.UpVec = new Vector3(0, 7);
        box.DownVec = new Vector3(0, -300);
        box.ScaleInvec = Vector3.one;
        box.ScaleOutVec = new Vector3(0.5f, 0.5f, 1);

        // The toggle snaps to one end of the slide: UpVec if playing, DownVec otherwise. After 1.1
        // s it has reached the other end with the matching scale, and its position tween is
        // disabled.
        box.UpgradeToggle();
        Assert.Equal(new Vector3(0, up), box.UpVec);
        Assert.Equal(isPlay ? box.UpVec : box.DownVec, obj.transform.localPosition);
        scene.Run(1.1f);

        Assert.Equal(isPlay ? box.DownVec : box.UpVec, obj.transform.localPosition);
        Assert.Equal(isPlay ? box.ScaleOutVec : box.ScaleInvec, obj.transform.localScale);
        Assert.False(box._TweenPos.enabled);
    }

    static ColorUpgrade_Button Button(BattleScene scene, string name)
    {
        ColorUpgrade_Button button = BattleScene.Add<ColorUpgrade_Button>(scene.Root, name);
        button.needCoin = BattleScene.Add<UILabel>(button.gameObject, "NeedCoin");
        button.Lv = BattleScene.Add<UILabel>(button.gameObject, "Lv");
        // The name field gets a UILabel here, and its colour is read later.
        button.name = BattleScene.Add<UILabel>(button.gameObject, "Name");
        button.powerLabel = BattleScene.Add<UILabel>(button.gameObject, "Power");
        button.timeLabel = BattleScene.Add<UILabel>(button.gameObject, "Time");
        return button;
    }

    [Fact]
    public void UpgradeButtonPricesAndLabels()
    {
        BattleScene scene = Helpers.Ready();
        ColorUpgrade_Button button = Button(scene, "RedUpgrade");
        // With red_lv 3 and a price of 1400, the labels read Lv.3, 1,500, 76 and 7.0 after one
        // frame. The price rises by 100 and is shown with a thousands separator.
        scene.Game.PM.red_lv = 3;
        button._buyPrice = 1400;
        button.buyPriceUp();
        scene.Run(BattleScene.FrameTime);

        Assert.Equal(("Lv.3", "1,500", "76", "7.0"), (button.Lv.text, button.needCoin.text, button.powerLabel.text, button.timeLabel.text));
        Assert.Equal(Color.red, button.name.color);

        // UpgradePackBuyPriceUp sets the price from the level alone: 5 gives 150, 15 gives 250, 55
        // gives 600 and 0 gives 100. Each price is shown as a plain number.
        foreach (var (level, price) in new[] { (5, 150), (15, 250), (55, 600), (0, 100) })
        {
            scene.Game.PM.red_lv = level;
            button.UpgradePackBuyPriceUp();
            Assert.Equal(price, button._buyPrice);
            Assert.Equal(price.ToString(), button.needCoin.text);
        }
    }

    [Fact]
    public void UpgradeButtonSavesLoadsAndDeletesItsPrice()
    {
        BattleScene scene = Helpers.Ready();
        ColorUpgrade_Button button = Button(scene, "SavedButton");
        // Deleting first starts with no stored price under this button's name.
        button.DeletePrice();
        button._buyPrice = 1500;
        button.SavePrice();
        button._buyPrice = 10;
        button.LoadPrice();
        Assert.Equal(1500, button._buyPrice);

        // Deleting a stored price also resets _buyPrice to 100. Once nothing is stored, LoadPrice
        // and DeletePrice both leave 40 untouched.
        button.DeletePrice();
        Assert.Equal(100, button._buyPrice);
        button._buyPrice = 40;
        button.LoadPrice();
        button.DeletePrice();
        Assert.Equal(40, button._buyPrice);
    }

    static GetSorketAction Popup(BattleScene scene)
    {
        GameObject obj = BattleScene.Child(scene.Root, "SorketPopup");
        obj.SetActive(false);
        GetSorketAction popup = obj.AddComponent<GetSorketAction>();
        popup.Value = obj.AddComponent<UILabel>();
        popup._ta = obj.AddComponent<TweenAlpha>();
        popup._tr = obj.AddComponent<TweenRotation>();
        popup._ts = obj.AddComponent<TweenScale>();
        popup._tp = obj.AddComponent<TweenPosition>();
        return popup;
    }

    [Fact]
    public void SocketPopupShowsFadesHidesAndPlaysAgain()
    {
        BattleScene scene = Helpers.Ready();
        ColorUpgrade_Button button = Button(scene, "BlueUpgrade");
        // This first call runs before any popup is attached; it only needs to complete.
        button.GetSorketUpgrade(7);
        GetSorketAction popup = button.getSA = Popup(scene);

        // Two rounds check that the popup replays after hiding. It starts opaque at (0, -50), is
        // at (0, -20) rotated 35° by 1.2 s, is about half faded by 2.0 s, and is hidden by 2.6 s.
        for (int time = 0; time < 2; time++)
        {
            button.GetSorketUpgrade(7);
            Assert.Equal("% 7", popup.Value.text);
            Assert.True(popup.gameObject.activeSelf);
            Assert.Equal((1f, new Vector3(0, -50)), (popup.Value.alpha, popup.transform.localPosition));
            scene.Run(1.2f);
            Assert.Equal((1f, new Vector3(0, -20), 35f), (popup.Value.alpha, popup.transform.localPosition, popup.transform.localRotation.eulerAngles.z));
            scene.Run(0.8f);
            Assert.InRange(popup.Value.alpha, 0.4f, 0.6f);
            scene.Run(0.6f);
            Assert.False(popup.gameObject.activeSelf);
        }
    }

    /// <summary>
    /// Both lengths, 3 and 0.5, reach their midpoint after 30 frames, so the growth follows the
    /// distance rather than a fixed speed. The end is reached by 90 frames.
    /// </summary>
    [Theory]
    [InlineData(4f, 2.5f)]
    [InlineData(1.5f, 1.25f)]
    public void DrawLineRendererGrowsTowardTheDestination(float end, float halfway)
    {
        EngineHost.Clear();
        var obj = new GameObject("Line");
        LineRenderer line = obj.AddComponent<LineRenderer>();
        DrawLineRenderer draw = obj.AddComponent<DrawLineRenderer>();
        draw.origin = new GameObject("Origin").transform;
        draw.origin.position = new Vector3(1, 1);
        draw.destination = new GameObject("Destination").transform;
        draw.destination.position = new Vector3(1, end);

        for (int i = 0; i < 30; i++)
            EngineHost.Step(BattleScene.FrameTime);
        Assert.Equal(new Vector3(1, 1), line.positions[0]);
        Assert.Equal(new Vector3(1, halfway), line.positions[1]);
        for (int i = 0; i < 60; i++)
            EngineHost.Step(BattleScene.FrameTime);
        Assert.Equal(new Vector3(1, end), line.positions[1]);
    }

    [Fact]
    public void DottedLineTilesOncePerWholeUnit()
    {
        EngineHost.Clear();
        var obj = new GameObject("Dotted");
        LineRenderer line = obj.AddComponent<LineRenderer>();
        LineRendererDottedLIne dotted = obj.AddComponent<LineRendererDottedLIne>();
        dotted.positions = new[] { new Vector2(0, 1), new Vector2(3.7f, 1) }.ToList();

        EngineHost.Step(BattleScene.FrameTime);

        Assert.Equal(new[] { new Vector3(0, 1), new Vector3(3.7f, 1) }, line.positions);
        Assert.Equal(new Vector2(3, 1), line.material.mainTextureScale);
    }

    [Fact]
    public void LocaleTextShowsTheCurrentCulture()
    {
        EngineHost.Clear();
        // The culture is set explicitly so that the expected text is fixed whatever machine runs
        // it.
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        var obj = new GameObject("Locale");
        Text text = obj.AddComponent<Text>();
        obj.AddComponent<PreciseLocaleText>();

        EngineHost.Step(BattleScene.FrameTime);

        Assert.Equal("LANGUAGE ID: en-US \nLANGUAGE: en \n REGION: US \n CURRENCY CODE: USD \n CURRENCY SYMBOL: $", text.text);
    }
}
