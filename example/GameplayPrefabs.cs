/*
 * Builds the gameplay prefabs in code and keeps them in static fields and dictionaries that the
 * gameplay scene reads. These are enemies registered by resource path, one unit per PLAYER_TYPE,
 * the build spot, pooled effects, the two skill objects, and a level map for each of 6 worlds × 30
 * levels. Enemies, units and effects are made when RegisterGameplay runs. Each level is only
 * wrapped in a delegate at that point and is built later in Prefab mode through AsPrefab. Level
 * reads the Roads and Spots tables as x, y pairs and derives its wave count, road count and extra
 * enemy type from the world and level numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Make;

/// <summary>The gameplay prefabs: enemies, units, build spot, effects, skills and the level maps.</summary>
public static partial class Prefabs
{
    public static GameObject BuildSpot, ShadowExplosion, CircleDistance, Properties, SmokingBuilding, EffLevelUp,
        HomeExplosion, Light, ExplosionAirplane, SkillHomeDefense, SkillLevelUp;
    /// <summary>
    /// Keyed by Soldier, Canon, Airplane and Rocket; the gameplay scene looks up these exact
    /// strings.
    /// </summary>
    public static readonly Dictionary<string, GameObject> FireBullet = new Dictionary<string, GameObject>();
    public static readonly Dictionary<ThePlayer.PLAYER_TYPE, GameObject> Units = new Dictionary<ThePlayer.PLAYER_TYPE, GameObject>();

    /// <summary>
    /// Index 0 must stay Soldier, because Level picks its extra type only from indexes 1 to 13.
    /// Each name must also parse to an ENEMY_TYPE once Airplane becomes AirPlane.
    /// </summary>
    static readonly string[] EnemyNames =
        { "Soldier", "Car_1", "Car_2", "Car_3", "Car_4", "Tank_1", "Tank_2", "Tank_3", "Tank_4", "Tank_5", "Airplane_1", "Airplane_2", "Airplane_3", "Airplane_4" };

    /// <summary>The waypoints of each road, the last one at the home.</summary>
    static readonly (string name, float[] points)[] Roads =
    {
        ("Road_1", new float[] { -9, 3, -3, 3, 2, 1, 7, 0 }),
        ("Road_2", new float[] { -9, -2, -3, -2, 2, -1, 7, 0 }),
        ("Road_3", new float[] { -2, 5, -2, 2, 3, 2, 7, 0 }),
        ("Road_4", new float[] { -1, -5, -1, -2.5f, 4, -1, 7, 0 }),
        ("Road_Air", new float[] { -10, 0, 0, 4, 7, 0 }),
    };

    /// <summary>
    /// Eight x, y pairs for every level's build spots, read two at a time by Level into Spot_1 to
    /// Spot_8.
    /// </summary>
    static readonly float[] Spots = { -5, 4.2f, -5, 1.8f, -0.5f, 3.5f, 0, 0.5f, 3, -2.5f, 5, 1.5f, -5, -0.5f, 1, -4 };

    static void RegisterGameplay()
    {
        // Enemies are built now and registered under Prefabs/Em/, the path the gameplay scene
        // loads Soldier from.
        foreach (string name in EnemyNames) Resources.Register("Prefabs/Em/" + name, Enemy(name));
        // One entry per enum value, so Units holds every type the gameplay scene indexes.
        foreach (ThePlayer.PLAYER_TYPE type in Enum.GetValues(typeof(ThePlayer.PLAYER_TYPE))) Units[type] = Unit(type);
        BuildSpot = Obj("Spot", null, 0, 0, "isSoliderPos");
        Add<SpriteRenderer>(BuildSpot);
        Add<ThePlayerPos>(BuildSpot);

        ShadowExplosion = Effect("ShadowExplosion");
        Add<ExplosionShadow>(ShadowExplosion);
        // The assignment inside the call stores each bullet in FireBullet and gives it a 0.3 s
        // life in one step.
        foreach (string kind in new[] { "Soldier", "Canon", "Airplane", "Rocket" }) TimeLife(FireBullet[kind] = Effect("FireBullet_" + kind), 0.3f);
        CircleDistance = Effect("CircleDistance");
        // The range circle runs ModuleAboutTranform in Color mode at speed 1.5; the level-up
        // effect below runs it in Rotation mode at 5.
        ModuleAboutTranform fade = Add<ModuleAboutTranform>(CircleDistance);
        fade.m_eTyleTranform = ModuleAboutTranform.TYLE_TRANFORM.Color;
        fade.m_fSetSpeed = 1.5f;
        Properties = Obj("Properties", null, 0, 0, null, false);
        Spr("Range", Properties.transform, "Range");
        TimeLife(SmokingBuilding = Effect("SmokingBuilding"), 1f);
        EffLevelUp = Effect("EffLevelUp");
        ModuleAboutTranform spin = Add<ModuleAboutTranform>(EffLevelUp);
        spin.m_eTyleTranform = ModuleAboutTranform.TYLE_TRANFORM.Rotation;
        spin.m_fSetSpeed = 5f;
        TimeLife(EffLevelUp, 1f);
        TimeLife(HomeExplosion = Effect("HomeExplosion"), 1f);
        TimeLife(ExplosionAirplane = Effect("ExplosionAirplane"), 1f);
        Light = Spr("Light", null, "Light").gameObject;
        // Light alone is given TheTimeLife.TYPE.Destroy; the other timed effects use TimeLife's
        // default type.
        TimeLife(Light, 1f, TheTimeLife.TYPE.Destroy);

        SkillHomeDefense = Obj("Skill_HomeDefense", null, 0, 0, null, false);
        Add<CircleCollider2D>(SkillHomeDefense).isTrigger = true;
        SkillHomeDefense.GetComponent<CircleCollider2D>().radius = 2.5f;
        // Four hidden explosions at x = i − 2.5, that is −1.5, −0.5, 0.5 and 1.5, set in a row
        // across the trigger of radius 2.5. Each has a 0.5 s life.
        Add<Skill_HomeDefense>(SkillHomeDefense).m_arrExplosion = Enumerable.Range(1, 4).Select(i =>
        {
            GameObject boom = Spr("Explosion_" + i, SkillHomeDefense.transform, "Explosion", i - 2.5f, 0).gameObject;
            boom.SetActive(false);
            TimeLife(boom, 0.5f);
            return boom;
        }).ToArray();
        SkillLevelUp = Obj("Skill_LevelUp", null, 0, 0, null, false);
        // A 20 × 12 trigger box, the same size as each level's background collider.
        Add<BoxCollider2D>(SkillLevelUp).size = new Vector2(20, 12);
        SkillLevelUp.GetComponent<BoxCollider2D>().isTrigger = true;
        Add<Skill_LevelUp>(SkillLevelUp);
        TimeLife(SkillLevelUp, 0.5f);

        // 6 worlds × 30 levels gives 180 paths, from World_1/Level_1 to World_6/Level_30.
        for (int w = 1; w <= 6; w++)
            for (int l = 1; l <= 30; l++)
            {
                // These copies are needed because a for loop has one w and one l for all its
                // iterations. Without them, every delegate would see w = 7 and l = 31 once the
                // loops end.
                int world = w, level = l;
                Resources.Register("Data/Levels/World_" + w + "/Level_" + l, () => AsPrefab(() => Level(world, level)));
            }
    }

    /// <summary>
    /// Switches Runtime.Mode to Prefab while make runs and restores the previous mode in finally,
    /// so the mode is put back even when make throws.
    /// </summary>
    static GameObject AsPrefab(Func<GameObject> make)
    {
        Runtime.BuildMode mode = Runtime.Mode;
        Runtime.Mode = Runtime.BuildMode.Prefab;
        try { return make(); }
        finally { Runtime.Mode = mode; }
    }

    /// <summary>An effect that its pool shows and that hides itself.</summary>
    static GameObject Effect(string name)
    {
        // The sprite is named after the effect and starts hidden.
        GameObject go = Spr(name, null, name).gameObject;
        go.SetActive(false);
        return go;
    }

    static GameObject Enemy(string name)
    {
        // Airplanes get the isEnemy_Airplane tag, everything else isEnemy.
        bool air = name.StartsWith("Airplane");
        bool soldier = name == "Soldier";
        GameObject go = Obj(name, null, 0, 0, air ? "isEnemy_Airplane" : "isEnemy");
        Add<BoxCollider2D>(go).size = Vector2.one * 0.6f;
        TheEnemy enemy = Add<TheEnemy>(go);
        // The name maps to the enum after Airplane becomes AirPlane; Enum.Parse throws if no
        // member matches.
        enemy.m_eEnemyType = Enum.Parse<TheEnemy.ENEMY_TYPE>(name.Replace("Airplane", "AirPlane"));
        // Hearts: Soldier 100, airplanes 250, cars 200, and every other name (the tanks) 300.
        enemy.m_iHeart = soldier ? 100 : air ? 250 : name.StartsWith("Car") ? 200 : 300;
        // Only Car_1 is given BringSoldier.
        enemy.m_eExtra = name == "Car_1" ? TheEnemy.EXTRA.BringSoldier : TheEnemy.EXTRA.Normal;
        enemy.m_vShadow = new Vector2(0.1f, -0.1f);
        enemy.m_tranBarHeart = Obj("BarHeart", go.transform, 0, 0.5f).transform;
        Spr("Fill", enemy.m_tranBarHeart, "HealthBar", 0, 0.5f);
        enemy.m_tranShadow = Spr("Shadow", go.transform, "Shadow").transform;
        enemy.m_tranRender = Spr(soldier ? "Render_Soldier" : "Render", go.transform, name).transform;
        // Only the soldier gets an Animator, on its Render_Soldier child.
        if (soldier) Add<Animator>(enemy.m_tranRender.gameObject);
        return go;
    }

    static GameObject Unit(ThePlayer.PLAYER_TYPE type)
    {
        GameObject go = Obj(type.ToString(), null, 0, 0, "isPlayer");
        ThePlayer unit = Add<ThePlayer>(go);
        unit.m_ePlayerType = type;
        // Soldier_1 shows as SOLDIER 1.
        unit.m_strNamePlayer = type.ToString().Replace("_", " ").ToUpper();
        CircleCollider2D range = Add<CircleCollider2D>(go);
        range.isTrigger = true;
        // Relies on enum order: every type up to Soldier_3 gets the soldier range, and every later
        // type gets the canon range.
        range.radius = type <= ThePlayer.PLAYER_TYPE.Soldier_3 ? TheGameConfig.DISTANCE_PLAYER_OF_SOLIDER_1 : TheGameConfig.DISTANCE_PLAYER_OF_CANON;
        Spr("Circle", go.transform, "Circle");
        unit.m_tranPlayer = Spr("Turret", go.transform, "Unit_" + type).transform;
        unit.m_sLevel = Spr("Level", go.transform, "Badge_1", 0, -0.5f);
        // Seven badge sprites, Badge_1 to Badge_7; the Level sprite starts at Badge_1.
        unit.m_spLevel = Enumerable.Range(1, 7).Select(i => Sprite("Badge_" + i)).ToArray();
        unit.m_objBeamBullet = Spr("Beam", unit.m_tranPlayer, "Beam_" + type).gameObject;
        unit.m_objBeamBullet.SetActive(false);
        TheTimeLife beam = TimeLife(unit.m_objBeamBullet, 0.2f);
        // Only Soldier_1 links its beam's TheTimeLife back to the unit and uses the beam as its
        // laser.
        if (type == ThePlayer.PLAYER_TYPE.Soldier_1)
        {
            beam.pThePlayer = unit;
            unit.m_tranLaser = unit.m_objBeamBullet.transform;
        }
        // Only Rocket carries a hidden rocket child, set to the level-1 rocket damage.
        if (type == ThePlayer.PLAYER_TYPE.Rocket)
        {
            unit.m_objRocket = Spr("Rocket", go.transform, "Rocket").gameObject;
            unit.m_objRocket.SetActive(false);
            Add<TheRocket>(unit.m_objRocket).m_iDam = TheGameConfig.DAM_ROCKET_LEVEL_1;
        }
        return go;
    }

    /// <summary>
    /// One map for every level: background, path, home, the four roads and the air road to the
    /// home, build spots beside them. Waves, roads and enemy types vary by level.
    /// </summary>
    static GameObject Level(int world, int level)
    {
        GameObject go = Obj("Level_" + level);
        ThePrefabLevel prefab = Add<ThePrefabLevel>(go);
        // Waves by integer division: 3 for levels 1–10, 4 for 11–20, 5 for 21–30.
        prefab.m_iIIIINumOfWave = 3 + (level - 1) / 10;
        // Roads cycle 1, 2, 3, 4: level 1 uses 1, level 4 uses 4, and level 5 goes back to 1.
        prefab.m_iIIIINumOfRoad = 1 + (level - 1) % 4;
        prefab.m_iBackgroundIndex = world;
        // Level 1 always adds soldiers; other levels pick from indexes 1–13, never Soldier. For
        // world 1, level 2: (30 + 2) % 13 = 6, so the index is 7, Tank_3.
        string extra = level == 1 ? "Soldier" : EnemyNames[1 + (world * 30 + level) % 13];
        // Sets the bool field named m_b plus the type, for example m_bTank_3. GetField returns
        // null if ThePrefabLevel has no such public field, and SetValue then throws.
        typeof(ThePrefabLevel).GetField("m_b" + extra).SetValue(prefab, true);
        // Overwrites the soldier flag: it is on for level 1 and for tank picks, and off otherwise.
        prefab.m_bSoldier = level == 1 || extra.StartsWith("Tank");
        Obj("Background", go.transform, 0, 0, "isBackground").AddComponent<BoxCollider2D>().size = new Vector2(20, 12);
        // Find looks up the Background child by name to give it a SpriteRenderer.
        Add<SpriteRenderer>(go.transform.Find("Background").gameObject);
        Spr("Path", go.transform, "Path");
        // The home stands at (7, 0), which is the last point of every road.
        GameObject home = Spr("Home", go.transform, "Home", 7, 0, "isHome").gameObject;
        Add<CircleCollider2D>(home).isTrigger = true;
        home.GetComponent<CircleCollider2D>().radius = 0.8f;
        Add<TheHomeOfLevel>(home);
        // Each road becomes a child with isRoad and points named from Point_0 onward, made from
        // its x, y pairs. Road_Air has three points and the others four.
        foreach (var (name, points) in Roads)
        {
            GameObject road = Obj(name, go.transform);
            Add<isRoad>(road);
            for (int i = 0; i < points.Length; i += 2) Obj("Point_" + i / 2, road.transform, points[i], points[i + 1]);
        }
        for (int i = 0; i < Spots.Length; i += 2)
        {
            // Spots are numbered from 1, while road points start at 0.
            GameObject spot = Spr("Spot_" + (i / 2 + 1), go.transform, "Spot", Spots[i], Spots[i + 1], "isSoliderPos").gameObject;
            Add<ThePlayerPos>(spot);
        }
        return go;
    }
}
