using UnityEngine;

/// <summary>
/// The level's scene, set up in code as Unity's editor would hold it. Sprites and clips are blank
/// named placeholders.
/// </summary>
public static class LevelScene
{
    public const string Name = "Level";
    public static GameObject Prompt { get; private set; }
    public static SpriteRenderer Emoji { get; private set; }

    public static void Build()
    {
        GameObject level = new GameObject("Level");
        level.AddComponent<Level>().Set("globalLight", level.AddComponent<Light>());
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        new GameObject("Ambient Audio").AddComponent<AudioSource>().gameObject.AddComponent<AmbientAudioManager>().ambientBlips = new[] { Clip("drip", 1), Clip("creak", 1), Clip("hum", 1) };

        Room hall = Obj("Hall", null, 0, 0).AddComponent<Room>();
        Room workshop = Obj("Workshop", null, 16, 0).AddComponent<Room>();
        Room cellar = Obj("Cellar", null, 32, 0).AddComponent<Room>();
        cellar.Set("overrideLight", true).Set("overrideLightColor", new Color(0.2f, 0.2f, 0.5f)).Set("overrideLightIntensity", 0.4f);

        GameObject player = Obj("Player", hall.transform, 0, 0, 1, 1);
        player.tag = "Player";
        Render(player, "player");
        Prompt = Render(Obj("Prompt", player.transform, 0, 1), "f-key").gameObject;
        Prompt.SetActive(false);
        Emoji = Render(Obj("Emoji", player.transform, 0, 1.5f), "emoji");
        Emoji.gameObject.SetActive(false);
        player.AddComponent<PlayerController>().Set("interactPrompt", Prompt).Set("emojiRender", Emoji).Set("emojiSprites", new[] { Art("one-heart"), Art("sweat"), Art("two-hearts") });

        // The hall: a switch for each system, the exit and things that follow the systems.
        Switch(hall, LevelSystem.Electric, -3, 0);
        Switch(hall, LevelSystem.Fire, 0, 3);
        Switch(hall, LevelSystem.Water, 0, -3);
        Switch(hall, LevelSystem.Air, -3, 3);
        GameObject exit = Obj("Exit", hall.transform, -3, -3, 1, 1);
        Render(exit, "exit");
        LevelEnder ender = exit.AddComponent<LevelEnder>().Set("endJingle", Sound(exit, "jingle", 2));
        ender.onSprite = Art("exit-open");
        ender.offSprite = Art("exit-closed");
        AutoMover dust = Render(Obj("Dust", hall.transform, 3, 3), "dust").gameObject.AddComponent<AutoMover>();
        dust.moveInX = dust.moveInY = true;
        dust.xMoveSpeed = dust.yMoveSpeed = dust.xMoveExtent = dust.yMoveExtent = 1;
        Render(Obj("Cobweb", hall.transform, 3, -3), "cobweb").gameObject.AddComponent<DeactivateOnSystem>().system = LevelSystem.Air;
        GameObject lamp = Obj("Lamp", hall.transform, 5, 3);
        lamp.AddComponent<GameObjectSwitch>().Set("inactiveObj", Render(Obj("Lamp Off", lamp.transform, 0, 0), "lamp-off").gameObject)
            .Set("activeObj", Render(Obj("Lamp On", lamp.transform, 0, 0), "lamp-on").gameObject).system = LevelSystem.Electric;

        // The workshop: a speed pad, spikes that are always on, flames on Fire, and a fan on Air,
        // blocked by Water, with a block in its wind.
        GameObject pad = Obj("Speed Pad", workshop.transform, -3, 0, 1, 1);
        pad.AddComponent<SpeedPad>().Set("spriteRender", Render(pad, "pad")).Set("inactiveSprite", Art("pad-off")).Set("activeSprite", Art("pad-on"));
        Hazard(workshop, HazardType.Spikes, LevelSystem.MAX, 0, -3);
        Hazard(workshop, HazardType.Fire, LevelSystem.Fire, 0, 3);
        GameObject fan = Obj("Fan", workshop.transform, 4, 4);
        Render(fan, "fan");
        Sound(fan, "whir", 1);
        SpriteRenderer wind = Render(Obj("Wind", fan.transform, 0, -4, 2, 6), "wind");
        wind.color = Color.clear;
        fan.AddComponent<Fan>().Set("windRender", wind).Set("windCollider", wind.GetComponent<BoxCollider2D>()).Set("optionalBlockerSystem", LevelSystem.Water).system = LevelSystem.Air;
        GameObject block = Obj("Moving Block", workshop.transform, 4, 1);
        Render(Obj("Block", block.transform, 0, 0), "block");
        Render(Obj("Star", block.transform, 0, 0), "star");
        block.AddComponent<MovingBlock>().Set("windRender", wind).Set("direction", new Vector3(0, -1, 0)).Set("speed", 1.0f).system = LevelSystem.Air;

        // The cellar: its own light, and ice that melts on Fire into water that Electric sparks.
        GameObject trap = Obj("Melted Ice", cellar.transform, 0, 0);
        GameObject ice = Render(Obj("Ice", trap.transform, 0, 0), "ice").gameObject;
        SpriteRenderer water = Render(Obj("Water", trap.transform, 0, 0, 3, 3), "water");
        water.color = new Color(0.3f, 0.5f, 1);
        GameObject sparks = Render(Obj("Electricity", trap.transform, 0, 0), "electricity").gameObject;
        trap.AddComponent<MeltedIceTrap>().Set("frozen", ice).Set("unfrozen", water.gameObject).Set("electricity", sparks).Set("waterRenderers", new[] { water })
            .Set("electricColliders", new[] { water.GetComponent<BoxCollider2D>() }).Set("zap", Sound(trap, "zap", 1));

        Door(hall, workshop);
        Door(workshop, cellar);
        hall.Setup();
        workshop.Setup();
        cellar.Setup();

        // The minigames, far from the rooms: one for each system, in its order.
        GameObject minigames = Obj("Minigames", null, 0, 100);
        GameObject popout = Obj("Popout Player", minigames.transform, 0, 0, 1, 1);
        popout.tag = "Player";
        Render(popout, "popout").gameObject.AddComponent<Rigidbody2D>();
        popout.AddComponent<PopoutPlayerController>();
        minigames.AddComponent<MinigameController>().Set("minigames", new[]
        {
            Survival(minigames.transform, "Electric Minigame", 0),
            Scrolling(minigames.transform, "Fire Minigame", 40),
            Survival(minigames.transform, "Water Minigame", 80),
            Scrolling(minigames.transform, "Air Minigame", 120)
        });
    }

    private static GameObject Obj(string name, Transform parent, float x, float y, float width = 0, float height = 0)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent);
        obj.transform.localPosition = new Vector3(x, y, 0);
        if (width > 0)
            obj.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return obj;
    }

    private static SpriteRenderer Render(GameObject obj, string sprite)
    {
        SpriteRenderer render = obj.AddComponent<SpriteRenderer>();
        render.sprite = Art(sprite);
        return render;
    }

    private static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    private static AudioClip Clip(string name, float length)
    {
        return new AudioClip { name = name, length = length };
    }

    private static AudioSource Sound(GameObject obj, string clip, float length)
    {
        AudioSource source = obj.AddComponent<AudioSource>();
        source.clip = Clip(clip, length);
        return source;
    }

    private static void Switch(Room room, LevelSystem system, float x, float y)
    {
        GameObject obj = Obj(system + " Switch", room.transform, x, y, 1, 1);
        InteractTrigger trigger = Render(obj, "switch").gameObject.AddComponent<InteractTrigger>();
        trigger.system = system;
        trigger.onSprite = Art("switch-on");
        trigger.offSprite = Art("switch-off");
    }

    private static void Hazard(Room room, HazardType type, LevelSystem system, float x, float y)
    {
        GameObject obj = Obj(type.ToString(), room.transform, x, y, 2, 1);
        Render(obj, "hazard");
        Sound(obj, type.ToString().ToLower(), 1);
        Hazard hazard = obj.AddComponent<Hazard>();
        hazard.hazard = type;
        hazard.system = system;
        hazard.inactiveSprite = Art(type + "-off");
        hazard.activeSprite = Art(type + "-on");
    }

    private static void Door(Room from, Room to)
    {
        GameObject door = new GameObject("Door");
        door.AddComponent<BoxCollider2D>();
        door.AddComponent<RoomTrigger>().Setup(from, to);
    }

    /// <summary>
    /// Lasted by standing still: the simple and zigzag projectiles pass by, the homing one comes
    /// too late.
    /// </summary>
    private static MinigameLevel Survival(Transform parent, string name, float x)
    {
        GameObject level = Obj(name, parent, x, 0);
        Transform root = Obj("LevelRoot", level.transform, 0, 0).AddComponent<Rigidbody2D>().transform;
        SurvivalMinigameLevel survival = level.AddComponent<SurvivalMinigameLevel>();
        SpawnedProjectile.ZigZagStep down = new SpawnedProjectile.ZigZagStep { direction = new Vector2(0, -1), delay = 1, speed = 2 };
        SpawnedProjectile.ZigZagStep right = new SpawnedProjectile.ZigZagStep { direction = new Vector2(1, 0), delay = 1, speed = 3 };
        survival.activationList = new[]
        {
            Projectile(root, SpawnedProjectile.Projecstyle.Simple, 8, 2, -1, 0, 0),
            Projectile(root, SpawnedProjectile.Projecstyle.Zigzag, -8, -2, 1, 0, 0.5f, down, right),
            Projectile(root, SpawnedProjectile.Projecstyle.Homing, 0, 8, 0, -1, 4)
        };
        level.SetActive(false);
        return survival;
    }

    private static SurvivalMinigameLevel.ObjectActivation Projectile(Transform root, SpawnedProjectile.Projecstyle style, float x, float y, float dirX, float dirY, float time, params SpawnedProjectile.ZigZagStep[] steps)
    {
        GameObject obj = Obj(style + " Projectile", root, x, y, 0.5f, 0.5f);
        obj.tag = "Hazard";
        Render(obj, "projectile").gameObject.AddComponent<Rigidbody2D>();
        SpawnedProjectile projectile = obj.AddComponent<SpawnedProjectile>();
        projectile.style = style;
        projectile.projectileDirection = new Vector2(dirX, dirY);
        projectile.projectileSpeed = style == SpawnedProjectile.Projecstyle.Homing ? 1 : 3;
        projectile.spawnTime = 0.5f;
        projectile.homeRate = 1;
        projectile.extraSteps = steps;
        return new SurvivalMinigameLevel.ObjectActivation { obj = obj, activationTime = time };
    }

    /// <summary>
    /// Lasted by standing still: the blower lifts the popout player over the wall.
    /// </summary>
    private static MinigameLevel Scrolling(Transform parent, string name, float x)
    {
        GameObject level = Obj(name, parent, x, 0);
        Transform root = Obj("LevelRoot", level.transform, 0, 0).AddComponent<Rigidbody2D>().transform;
        foreach (GameObject wall in new[] { Obj("Wall", root, 10, -2, 1, 4), Obj("Floor", root, 15, -5, 40, 1) })
        {
            Render(wall, "wall");
            wall.tag = "Hazard";
        }
        Render(Obj("Blower", root, 5, 0, 2, 8), "blower").gameObject.AddComponent<Blower>();
        ScrollingMinigameLevel scrolling = level.AddComponent<ScrollingMinigameLevel>();
        scrolling.scrollSpeed = new Vector2(-2, 0);
        level.SetActive(false);
        return scrolling;
    }
}
