/*
 * Builds a whole battle in code and keeps it as one object. Build clears the host, registers each
 * prefab that Prefabs yields and lists it as a pool, then wires GameManager's components, the
 * spawn points, two player slots and the combo line under a single root. The root stays inactive
 * until everything is attached and linked, and is switched on as the last step. Child and Add make
 * every object in the scene. Run then advances the host a fixed 1/60 s per frame.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds what the Unity scene and its prefabs hold, since Unity cannot load them here: a root
/// scaled as NGUI's root scales a 1280-high screen, the GameManager object with its managers, the
/// pools, EnemyManager with seven spawn points, two player slots joined by a combo line, and the
/// prefabs the pools copy.
/// </summary>
public class BattleScene
{
    /// <summary>
    /// One frame at 60 frames a second; Run and the example's main loop both step the host by this
    /// amount.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    public GameObject Root;
    public GameManager Game;
    public EnemyManager Enemies;
    public Color_LineCreate Line;
    /// <summary>
    /// Index 0 is the upper slot and index 1 the lower; Players[i] always sits in Slots[i].
    /// </summary>
    public PlayerSlot[] Slots = new PlayerSlot[2];
    public Player[] Players = new Player[2];

    /// <summary>
    /// A fresh scene whose upper player has the first colour and the lower one the second.
    /// </summary>
    public static BattleScene Build(GameManager.BulletColor upColor = GameManager.BulletColor.red,
        GameManager.BulletColor downColor = GameManager.BulletColor.yellow)
    {
        EngineHost.Clear();
        var scene = new BattleScene();
        scene.Root = new GameObject("UI Root");
        // In Unity, components under an inactive object do not run Awake, so keeping the root off
        // lets every component wake only after the fields below are set.
        scene.Root.SetActive(false);
        // A 1280-unit screen height becomes 2 world units: a local y of 640 ends at world y 1, and
        // the spawn height 600 ends at 0.9375.
        scene.Root.transform.localScale = Vector3.one * (2f / 1280f);

        var pools = new List<T_ReadyPoolInfo>();
        // T_ObjPoolManager.ReadyPool loads each pool by its srcName, so the name passed to
        // RegisterPrefab and the srcName are both the prefab's own name.
        foreach (var (prefab, count) in Prefabs())
        {
            EngineHost.RegisterPrefab(prefab.name, prefab);
            pools.Add(new T_ReadyPoolInfo { srcName = prefab.name, poolnum = count });
        }

        // Every manager goes on this one GameManager child of the root, so GetComponent calls
        // between them find each other.
        GameManager game = scene.Game = Add<GameManager>(scene.Root, "GameManager");
        GameObject gm = game.gameObject;
        game.Battle_Action = gm.AddComponent<BattleAction>();
        game.pool_bundle = gm.AddComponent<T_GameManager>();
        game.pool_bundle.PoolList = pools;
        game.PM = gm.AddComponent<PlayerManager>();
        // The price of a new unit, returned as is by GetCreateNeedMoney.
        game.PM.createNeedMoney = 100;
        game.SL = gm.AddComponent<SaveLoad>();
        // SoundManager.Awake looks up the AudioSource on this same object, and Play plays through
        // it.
        gm.AddComponent<AudioSource>();
        SoundManager sound = game.SoundManager = gm.AddComponent<SoundManager>();
        sound.Red = new AudioClip("Red");
        sound.Yellow = new AudioClip("Yellow");
        sound.Green = new AudioClip("Green");
        sound.Blue = new AudioClip("Blue");
        sound.doubleUnit = new AudioClip("doubleUnit");
        sound.boss_dead = new AudioClip("boss_dead");
        UIManager ui = game._uiRoot = gm.AddComponent<UIManager>();
        ui.enemyCount_label = Add<UILabel>(gm, "EnemyCount");
        ui.bossBanner = Child(gm, "BossBanner");
        // The banner and the bar start hidden; the example prints what it sees from their
        // activeSelf, and BossHpView shows the bar only while hp is above 0.
        ui.bossBanner.SetActive(false);
        ui.bossBar = Add<UISprite>(gm, "BossBar");
        ui.bossBar.gameObject.SetActive(false);
        ui.bossHp_label = Add<UILabel>(ui.bossBar.gameObject, "BossHp");

        // Its Awake sets the static T_ObjPoolManager.Instance once the root is switched on.
        Add<T_ObjPoolManager>(scene.Root, "T_ObjPoolManager");

        scene.Enemies = Add<EnemyManager>(scene.Root, "EnemyManager");
        // Root-local positions: three points along the top at y 600 and four on the sides at x
        // ±340.
        Vector3[] ways =
        {
            new Vector3(-200, 600), new Vector3(0, 600), new Vector3(200, 600), new Vector3(-340, 300),
            new Vector3(340, 300), new Vector3(-340, -100), new Vector3(340, -100),
        };
        for (int i = 0; i < ways.Length; i++)
        {
            CreateEnemy_Way way = Add<CreateEnemy_Way>(scene.Enemies.gameObject, "Way" + i, ways[i]);
            // Each point's warning marker starts hidden; Warning shows it for one second.
            way.WarningObj = Child(way.gameObject, "Warning");
            way.WarningObj.SetActive(false);
        }

        GameManager.BulletColor[] colors = { upColor, downColor };
        for (int i = 0; i < 2; i++)
        {
            // The slot for index i sits at y -350 - 200i, so slot 0 is at -350 and slot 1 at -550.
            PlayerSlot slot = scene.Slots[i] = Add<PlayerSlot>(scene.Root, "PlayerSlot" + i, new Vector3(0, -350 - 200 * i));
            // A plain 100 by 100 collider, not a trigger.
            slot.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
            slot.player = scene.Players[i] = Add<Player>(slot.gameObject, "Player");
            slot.player.myColor = colors[i];
            // Players join PM.Players in slot order; ClosePlayer searches this list.
            game.PM.Players.Add(slot.player);
        }
        // At y -450 the line sits halfway between the two slots.
        scene.Line = BuildLine(scene.Root, new Vector3(0, -450));

        scene.Root.SetActive(true);
        return scene;
    }

    /// <summary>
    /// The combo line: a trigger box reaching both slots, its four line sprites, the spawn circle,
    /// the number label and the grade with its four marks.
    /// </summary>
    static Color_LineCreate BuildLine(GameObject parent, Vector3 position)
    {
        Color_LineCreate line = Add<Color_LineCreate>(parent, "ColorLine", position);
        GameObject obj = line.gameObject;
        BoxCollider2D box = obj.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        // The box is 300 high around the line's y of -450, so it spans -600 to -300 and covers
        // both slots, at -350 and -550.
        box.size = new Vector2(20, 300);
        obj.AddComponent<AudioSource>();
        line.LineUpSprite = Add<UISprite>(obj, "LineUp");
        line.LineDownSprite = Add<UISprite>(obj, "LineDown");
        line.UnPlayLineSprite = Add<UISprite>(obj, "UnPlayLine");
        line.UnNormalLine = Add<UISprite>(obj, "UnNormalLine");
        // These three fills start empty; UnPlayLineSprite keeps the widget default of 1.
        line.LineUpSprite.fillAmount = line.LineDownSprite.fillAmount = line.UnNormalLine.fillAmount = 0;
        line.CircleObj = Child(obj, "Circle");
        line.CircleUp = Add<UISprite>(line.CircleObj, "CircleUp");
        line.CircleDown = Add<UISprite>(line.CircleObj, "CircleDown");
        Add<UILabel>(obj, "Number");
        ColorGrade grade = Add<ColorGrade>(obj, "Grade");
        for (int i = 0; i < 4; i++)
        {
            // Mark1 to Mark4 sit at indexes 0 to 3; ColorOn(index) shows only marks[index - 1].
            grade.marks[i] = Child(grade.gameObject, "Mark" + (i + 1));
        }
        return line;
    }

    /// <summary>
    /// The prefabs, built inactive, and how many copies each pool holds: 0 Enemy, 1 SoldierColor,
    /// 2 Straight, 3 the dead effect, then the pools the skills and effects take from.
    /// </summary>
    static IEnumerable<(GameObject, int)> Prefabs()
    {
        GameObject enemy = Prefab(Shared.Enemy());
        // The tag is the same string as the pool name, so one Shared method serves for both.
        enemy.tag = Shared.Enemy();
        EnemyColor enemyColor = enemy.AddComponent<EnemyColor>();
        enemyColor._childSprite = Add<UISprite>(enemy, "Body");
        enemyColor._childSprite.width = enemyColor._childSprite.height = 50;
        // The body is a trigger of radius 25. The child named Range adds a wider trigger of radius
        // 100, handled by Enemy_col.
        Trigger<CircleCollider2D>(enemy).radius = 25;
        Trigger<CircleCollider2D>(Add<Enemy_col>(enemy, "Range").gameObject).radius = 100;
        // Enemy has the largest pool, with 200 copies.
        yield return (enemy, 200);

        GameObject soldier = Prefab(Shared.SoldierColor());
        soldier.tag = Shared.SoldierColor();
        soldier.AddComponent<SoldierColor>();
        // The soldier's collider is solid, not a trigger.
        soldier.AddComponent<CircleCollider2D>().radius = 20;
        yield return (soldier, 20);
        yield return (Prefab("Straight"), 10);
        yield return (Prefab("DeadEffect"), 30);

        GameObject red = Prefab(Shared.Skill(GameManager.BulletColor.red));
        Red_Explosion redSkill = Sounding<Red_Explosion>(red);
        redSkill._sprite = red.AddComponent<UI2DSprite>();
        Trigger<CircleCollider2D>(red);
        yield return (red, 10);

        GameObject blue = Prefab(Shared.Skill(GameManager.BulletColor.blue));
        Blue_Ice blueSkill = Sounding<Blue_Ice>(blue);
        blueSkill._sprite = blue.AddComponent<UI2DSprite>();
        Trigger<CircleCollider2D>(blue);
        yield return (blue, 10);

        GameObject green = Prefab(Shared.Skill(GameManager.BulletColor.green));
        Green_Poison greenSkill = Sounding<Green_Poison>(green);
        greenSkill._sprite = green.AddComponent<UISprite>();
        greenSkill._anim = Add<UI2DSpriteAnimation>(green, "Anim");
        // Six frames; at the stub's 1/20 s per frame the animation loops every 0.3 s.
        greenSkill._anim.frames = new Sprite[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        greenSkill._2dsprite = greenSkill._anim.gameObject.AddComponent<UI2DSprite>();
        yield return (green, 10);

        GameObject zone = Prefab(Shared.GreenZone());
        GreenZone greenZone = zone.AddComponent<GreenZone>();
        greenZone._sprite = zone.AddComponent<UISprite>();
        greenZone.col = Trigger<CircleCollider2D>(zone);
        yield return (zone, 10);

        GameObject lightning = Prefab(Shared.Lightining());
        Yellow_Lighting yellowSkill = Sounding<Yellow_Lighting>(lightning);
        yellowSkill._sprite = lightning.AddComponent<UISprite>();
        Trigger<BoxCollider2D>(lightning).size = new Vector2(10, 100);
        yield return (lightning, 10);

        GameObject doubleUnit = Prefab(Shared.DoubleUnit());
        doubleUnit.AddComponent<UI2DSprite>();
        yield return (doubleUnit, 30);

        // Each of these names gets a bare inactive object with ten copies.
        foreach (string blank in new[] { Shared.Skill(GameManager.BulletColor.yellow), Shared.EnemySoul(), Shared.RedZone(),
            Shared.Healing(), Shared.PlayerDead(), Shared.bossCreateEffect() })
            yield return (Prefab(blank), 10);
    }

    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        // Because the template is inactive, its components never wake; copies of an inactive
        // object start inactive too.
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>
    /// A skill with its sound source, lasting one second.
    /// </summary>
    static T Sounding<T>(GameObject obj) where T : Skill, new()
    {
        T skill = obj.AddComponent<T>();
        skill._audioSource = obj.AddComponent<AudioSource>();
        skill.lifeTime = 1f;
        return skill;
    }

    static T Trigger<T>(GameObject obj) where T : Collider2D, new()
    {
        T col = obj.AddComponent<T>();
        col.isTrigger = true;
        return col;
    }

    /// <summary>
    /// A new child object of parent, at the given local position and scale 1.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, Vector3 localPosition = default)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent.transform;
        obj.transform.localPosition = localPosition;
        // Scale 1 keeps the root's 2/1280 as the only scaling on the way down.
        obj.transform.localScale = Vector3.one;
        return obj;
    }

    public static T Add<T>(GameObject parent, string name, Vector3 localPosition = default) where T : Component, new()
    {
        return Child(parent, name, localPosition).AddComponent<T>();
    }

    /// <summary>
    /// Runs the player loop for the given seconds at 60 frames a second.
    /// </summary>
    public void Run(float seconds)
    {
        // Runs seconds × 60 frames, compared as floats: Run(2f) steps 120 frames, while Run(0.01f)
        // gives 0.6 and still steps once.
        for (int i = 0; i < seconds * 60; i++)
            EngineHost.Step(FrameTime);
    }
}
