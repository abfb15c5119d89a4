/*
 * Exercises the line that links two player slots: in idle it fills and shows a grade, in play it
 * spawns soldiers on a timer, and a broken pair or the end of play frees them. Each case builds a
 * scene through BattleScene and Helpers, advances game time with scene.Run, then checks object
 * activity and the line's fields. Cases that need a soldier first go through FirstSoldier, so they
 * all start from the same spawned pair.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using C = GameManager.BulletColor;

public class ComboTests
{
    /// <summary>
    /// Uses the object's own flag, so a mark counts as shown even while its parent grade object is
    /// off.
    /// </summary>
    static bool Active(GameObject obj) => obj.activeSelf;

    /// <summary>A red-yellow scene in play, run until the line's first soldier.</summary>
    static BattleScene FirstSoldier()
    {
        // The three seconds before play let the idle line settle before spawning is allowed.
        BattleScene scene = Helpers.Ready();
        scene.Run(3f);
        scene.Game.isPlay = true;
        // Bounded at 900 frames, so a line that never spawns ends in failed asserts instead of a
        // loop that never stops.
        for (int i = 0; i < 900 && scene.Line.mySoldier.Count == 0; i++)
            scene.Run(BattleScene.FrameTime);
        return scene;
    }

    [Fact]
    public void TwoTouchingSlotsAreKeptUpperFirstAndAThirdIsNotTaken()
    {
        BattleScene scene = BattleScene.Build();
        // The slots sit at y -550 and -350, and the third is added later at -450, between them;
        // the expected order puts Slots[1] at -350 first and leaves the late slot out.
        scene.Slots[0].transform.localPosition = new Vector3(0, -550);
        scene.Slots[1].transform.localPosition = new Vector3(0, -350);
        scene.Run(0.1f);
        BattleScene.Add<PlayerSlot>(scene.Root, "Third", new Vector3(0, -450)).gameObject.AddComponent<BoxCollider2D>();
        scene.Run(0.1f);

        Assert.Equal(new[] { scene.Slots[1], scene.Slots[0] }, scene.Line.ClosePlayerSlot);
    }

    [Theory]
    [InlineData(C.red, C.yellow, "Mark2", true)]
    [InlineData(C.red, C.red, "Mark4", false)]
    public void IdleLineFillsAndShowsTheGrade(C up, C down, string mark, bool colouredHalves)
    {
        BattleScene scene = Helpers.Ready(false, up, down);
        scene.Run(4f);
        Color_LineCreate line = scene.Line;

        Assert.True(line.m_ColorGrade.gameObject.activeSelf);
        // Exactly one mark may be on, and its name gives the grade: Mark2 for red over yellow,
        // Mark4 for red over red.
        Assert.Equal(new[] { mark }, line.m_ColorGrade.marks.Where(Active).Select(m => m.name));
        Assert.Equal(colouredHalves, line.LineUpSprite.gameObject.activeSelf);
        Assert.True(line.UnNormalLine.fillAmount >= 1);
        Assert.Equal(!colouredHalves, line.UnNormalLine.gameObject.activeSelf);
        Assert.Equal(Shared.GetColor(down), line.LineDownSprite.color);
    }

    [Fact]
    public void InPlayAPairSpawnsASoldierAndADoubleUnitEveryCreateTime()
    {
        BattleScene scene = FirstSoldier();
        Color_LineCreate line = scene.Line;
        Assert.Equal(6f, line.CreateTime);
        SoldierColor soldier = Assert.Single(line.mySoldier);
        Assert.True(soldier.gameObject.activeSelf);
        Assert.Equal(new[] { C.red, C.yellow }, soldier.myColors);
        // One count per colour index: the pair's two colours each count once and the other two
        // colours count zero.
        Assert.Equal(new[] { 1, 1, 0, 0 }, soldier.colorCounts);
        Assert.Same(line, soldier.color_Line);
        Assert.Equal(line.transform.position, soldier.transform.position);
        UI2DSprite unit = Assert.Single(Helpers.Active<UI2DSprite>("DoubleUnit"));
        Assert.Equal((50, 50), (unit.width, unit.height));
        Assert.Equal("doubleUnit", line._audiosource.lastClip.name);
        Assert.False(line.m_ColorGrade.gameObject.activeSelf);

        // Counted from the first soldier: after 5.9 s there is still one, and after 6.1 s there
        // are two, so the six-second CreateTime falls between.
        scene.Run(5.9f);
        Assert.Single(line.mySoldier);
        scene.Run(0.2f);
        Assert.Equal(2, line.mySoldier.Count);
    }

    [Fact]
    public void ABrokenPairDrainsTheLineAndFreesTheSoldiers()
    {
        BattleScene scene = FirstSoldier();
        SoldierColor soldier = scene.Line.mySoldier[0];
        scene.Players[1].DragTarget = true;
        // Only two frames pass, so the soldier must be freed at once and not when the line has
        // finished draining.
        scene.Run(FrameTimes(2));

        Assert.Empty(scene.Line.mySoldier);
        Assert.False(soldier.gameObject.activeSelf);
        Assert.False(scene.Line.CircleObj.activeSelf);
        scene.Run(2f);
        Assert.True(scene.Line.LineUpSprite.fillAmount <= 0);
        // A full CreateTime passes with the pair still broken, and no soldier may appear.
        scene.Run(6f);
        Assert.Empty(scene.Line.mySoldier);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheEndOfPlayFreesTheSoldiersAndTheIdleCheckStartsAgain(bool dragWhileDraining)
    {
        BattleScene scene = FirstSoldier();
        SoldierColor soldier = scene.Line.mySoldier[0];
        scene.Game.isPlay = false;
        scene.Run(FrameTimes(2));
        Assert.False(soldier.gameObject.activeSelf);
        Assert.Empty(scene.Line.mySoldier);

        // In one case the slot is dragged during the drain; once released, both halves must fill
        // again within three seconds either way.
        scene.Players[1].DragTarget = dragWhileDraining;
        scene.Run(1f);
        Assert.True(scene.Line.LineUpSprite.fillAmount <= 0);
        scene.Players[1].DragTarget = false;
        scene.Run(3f);
        Assert.True(scene.Line.LineUpSprite.fillAmount >= 1);
        Assert.True(scene.Line.UnNormalLine.fillAmount >= 1);
    }

    [Fact]
    public void ASlotDraggedWhileThePlainLineDrainsAtPlayStartLeavesTheLinkAlive()
    {
        BattleScene scene = Helpers.Ready();
        scene.Run(3f);
        scene.Game.isPlay = true;
        // The drag starts 1.5 s into play and lasts one second, and play ends right after it; the
        // line must still come back full.
        scene.Run(1.5f);
        scene.Players[1].DragTarget = true;
        scene.Run(1f);
        scene.Players[1].DragTarget = false;
        scene.Game.isPlay = false;
        scene.Run(3f);
        Assert.True(scene.Line.LineUpSprite.fillAmount >= 1);
    }

    [Fact]
    public void ASameColourPairSpawnsNothingAndTheIdleCheckResumesAfterPlay()
    {
        BattleScene scene = Helpers.Ready(false, C.red, C.red);
        scene.Run(3f);
        scene.Game.isPlay = true;
        scene.Run(10f);
        Assert.Empty(scene.Line.mySoldier);

        scene.Game.isPlay = false;
        // The lower colour changes only after play, so the lower half turning yellow shows that
        // the idle check runs again.
        scene.Players[1].myColor = C.yellow;
        scene.Run(3f);
        Assert.Equal(Color.yellow, scene.Line.LineDownSprite.color);
    }

    [Fact]
    public void ResetHomeCancleAndDeadSoldierFreeSoldiers()
    {
        BattleScene scene = FirstSoldier();
        SoldierColor first = scene.Line.mySoldier[0];
        // A target is set first so that Reset clearing it can be seen.
        first.TargetTrans = scene.Root.transform;
        scene.Line.Reset();
        Assert.Empty(scene.Line.mySoldier);
        Assert.False(first.gameObject.activeSelf);
        Assert.Null(first.TargetTrans);

        scene.Line.CreateChildColor(new[] { C.red, C.yellow });
        SoldierColor second = scene.Line.mySoldier[0];
        scene.Line.HomeCancle();
        Assert.Empty(scene.Line.mySoldier);
        Assert.False(second.gameObject.activeSelf);

        // The soldier comes straight from the pool and was never in mySoldier, yet DeadSoldier
        // must still turn it off.
        SoldierColor stray = scene.Game.pool_bundle.GetSoldierColor().GetComponent<SoldierColor>();
        scene.Line.DeadSoldier(stray);
        Assert.False(stray.gameObject.activeSelf);
    }

    [Fact]
    public void DoubleDamageGradesEachPairAndADeadPlayerGivesNone()
    {
        BattleScene scene = Helpers.Ready();
        // Indexed [upper, lower] by colour: a same-colour pair gives 0, and the table is
        // symmetric, so [0,1] and [1,0] both give 3 and swapping the slots never changes the
        // grade.
        var grades = new[,] { { 0, 3, 1, 5 }, { 3, 0, 5, 1 }, { 1, 5, 0, 3 }, { 5, 1, 3, 0 } };
        for (int up = 0; up < 4; up++)
            for (int down = 0; down < 4; down++)
            {
                scene.Players[0].myColor = (C)up;
                scene.Players[1].myColor = (C)down;
                Assert.Equal(grades[up, down], scene.Line.DoubleDamageSetting(scene.Line.ClosePlayerSlot));
            }
        scene.Players[1].isLive = false;
        Assert.Equal(0, scene.Line.DoubleDamageSetting(scene.Line.ClosePlayerSlot));
        Assert.False(scene.Line.m_ColorGrade.gameObject.activeSelf);
    }

    [Fact]
    public void ASoldierInAnEnemysRangeLocksOnAndKeepsItsTarget()
    {
        BattleScene scene = Helpers.Ready();
        // Enemies at y 200 and -200: at 500 the soldier is out of range, at 150 it is 50 from the
        // near one, and at -150 it is 50 from the far one but must keep the near target.
        EnemyColor near = Helpers.Enemy(scene, 0, 200), far = Helpers.Enemy(scene, 0, -200);
        SoldierColor soldier = scene.Game.pool_bundle.GetSoldierColor().GetComponent<SoldierColor>();
        soldier.transform.localScale = Vector3.one;
        soldier.transform.localPosition = new Vector3(0, 500);
        scene.Run(0.1f);
        Assert.Null(soldier.TargetTrans);

        soldier.transform.localPosition = new Vector3(0, 150);
        scene.Run(0.1f);
        Assert.Same(near.transform, soldier.TargetTrans);
        soldier.transform.localPosition = new Vector3(0, -150);
        scene.Run(0.1f);
        Assert.Same(near.transform, soldier.TargetTrans);
    }

    /// <summary>
    /// Turns a frame count into seconds at the scene's fixed frame time.
    /// </summary>
    static float FrameTimes(int frames) => frames * BattleScene.FrameTime;
}
