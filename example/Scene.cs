using UnityEngine;

// level 0 as the scene file would hold it: the objects and inspector values the scripts expect, with blank
// placeholders for the art and the sounds
public static class Scene
{
    public static GameObject player;

    // registers level 0, builds it and starts it
    public static void start()
    {
        Host.level(0, build);
        Application.LoadLevel(0);
        Host.frame();
        Host.frame();
    }

    static Sprite blank(int width)
    {
        return Sprite.Create(new Texture2D(width, width), new Rect(0, 0, width, width), new Vector2(.5f, .5f));
    }

    static Sprite[] blanks(int count, int width)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = blank(width);
        return sprites;
    }

    static AudioClip clip(string name) { return new AudioClip { name = name }; }

    static T make<T>(string name, Transform parent = null) where T : Component, new()
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent;
        return g.AddComponent<T>();
    }

    static GameObject sprite(string name, int width, Transform parent = null)
    {
        SpriteRenderer renderer = make<SpriteRenderer>(name, parent);
        renderer.sprite = blank(width);
        return renderer.gameObject;
    }

    static NumberToSpriteConverter digits(string name, GameObject[] digitPrefabs, float y)
    {
        NumberToSpriteConverter number = make<NumberToSpriteConverter>(name);
        number.transform.position = new Vector3(0, y, -5);
        number.sprites0To9 = digitPrefabs;
        number.scaleFactor = 1;
        number.fixedGapBetweenNumbers = .1f;
        number.color = new Color(1, .9f, .6f, 1);
        return number;
    }

    static void prefabs()
    {
        GameObject broken = sprite("tile_broken", 128);
        broken.AddComponent<DestroyByDistance>().maxDistance = 20;
        Host.prefab(broken, "Environment/Prefabs/tile_broken");

        foreach (string preset in new[] { "Empty", "Settings" })
        {
            GameObject screen = new GameObject(preset);
            screen.AddComponent<MenuScreen>();
            screen.AddComponent<UIPanel>();
            Host.prefab(screen, "Plugins/MenuManager/Prefabs/Screens/" + preset);
        }
        GameObject button = new GameObject("Button");
        button.AddComponent<UISprite>();
        button.AddComponent<MenuButton>();
        Host.prefab(button, "Plugins/MenuManager/Prefabs/Objects/Button");
        GameObject label = new GameObject("Label");
        label.AddComponent<UILabel>();
        label.AddComponent<MenuLabel>();
        Host.prefab(label, "Plugins/MenuManager/Prefabs/Objects/Label");

        string layers = "Plugins/2DPlatformBackgroundManager/Prefabs/";
        GameObject still = sprite("SingleSpriteStatic", 1024);
        SingleSpriteStatic sky = still.AddComponent<SingleSpriteStatic>();
        sky.sprite = blank(1024);
        sky.depth = 10;
        Host.prefab(still, layers + "SingleSpriteStatic");

        SingleSpriteRepeat hills = make<SingleSpriteRepeat>("SingleSpriteRepeat");
        hills.sprite = blank(512);
        hills.depth = 8;
        hills.movementSlowFactor = .5f;
        GameObject[] parts = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            parts[i] = sprite("Part" + (i + 1), 512, hills.transform);
            parts[i].AddComponent<LayerSprite>();
        }
        hills.obj1 = parts[0];
        hills.obj2 = parts[1];
        hills.obj3 = parts[2];
        Host.prefab(hills.gameObject, layers + "SingleSpriteRepeat");

        MultipleObjectGeneration trees = make<MultipleObjectGeneration>("MultipleObjectGeneration");
        trees.sprites = blanks(3, 200);
        trees.depth = .6f;
        trees.movementSlowFactor = .8f;
        trees.objectCount = 6;
        trees.minPosition = new Vector2(0, -3);
        trees.maxPosition = new Vector2(1, -2);
        trees.minDistance = new Vector2(1, 0);
        trees.maxDistance = new Vector2(3, 0);
        trees.removeDistance = 10;
        trees.scaleFactor = 1;
        Host.prefab(trees.gameObject, layers + "MultipleObjectGeneration");
    }

    public static void build()
    {
        prefabs();

        SoundList sounds = make<SoundList>("Sounds");
        sounds.moan = clip("moan");
        sounds.stab = clip("stab");
        sounds.point = clip("point");
        sounds.witch = clip("witch");
        sounds.ambiance = clip("ambiance");
        sounds.soil = new[] { clip("soil1"), clip("soil2"), clip("soil3") };

        GameObject[] digitPrefabs = new GameObject[10];
        for (int i = 0; i < 10; i++) digitPrefabs[i] = Host.prefab(sprite("digit" + i, i == 1 ? 100 : 50));
        NumberToSpriteConverter score = digits("Score", digitPrefabs, 4);
        NumberToSpriteConverter combo = digits("Combo", digitPrefabs, 3.3f);

        ProgressBar bar = make<ProgressBar>("ComboBar");
        bar.slider = bar.gameObject.AddComponent<UISlider>();
        sprite("Fade", 1024).AddComponent<Fade>().speed = 5;
        GameObject nearMissEffect = make<ParticleSystem>("NearMissEffect").gameObject;
        new GameObject("DeathEffect");

        player = sprite("Player", 64);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>().gravityScale = 0;
        player.AddComponent<TrailRenderer>().enabled = false;
        player.AddComponent<Collider2D>();
        GameObject witch = sprite("Witch", 64, player.transform);
        witch.transform.localPosition = new Vector3(0, .6f, 0);

        Camera camera = make<Camera>("Main Camera", player.transform);
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(4, 0, -10);
        camera.gameObject.AddComponent<CameraStabilizer>();
        world(camera.gameObject);

        Movement movement = player.AddComponent<Movement>();
        movement.speed = 5;
        movement.jumpPower = 20;
        movement.sprites = blanks(7, 64);
        movement.witch = witch;
        movement.scoreObj = score.gameObject;
        movement.comboObj = combo.gameObject;
        movement.nearMissObj = nearMissEffect;
        movement.progressBar = bar;

        BackgroundSystem background = make<BackgroundSystem>("Background");
        foreach (string layer in new[] { "SingleSpriteStatic", "SingleSpriteRepeat", "MultipleObjectGeneration" })
            background.addLayer(layer);
        // as the background's editor does; MultipleObjectGeneration lays its sprites out in its own Start
        background.transform.FindChild("SingleSpriteStatic").GetComponent<Layer>().initialize();
        background.transform.FindChild("SingleSpriteRepeat").GetComponent<Layer>().initialize();

        menus();
    }

    static void world(GameObject camera)
    {
        Generation generation = camera.AddComponent<Generation>();
        GameObject tile = sprite("Tile", 128);
        tile.tag = "Tile";
        tile.AddComponent<Collider2D>();
        tile.AddComponent<DestroyByDistance>().maxDistance = 20;
        generation.tile = Host.prefab(tile);
        generation.isTileGenerationOn = true;
        generation.tileGenerationHeight = -5.7f;
        generation.minDistanceBetweenCameraAndLastTile = 12;
        generation.initialTileGenerationCount = 16;

        GameObject barrier = sprite("Barrier", 100);
        barrier.tag = "Barrier";
        barrier.AddComponent<Barrier>().sprites = blanks(8, 100);
        barrier.AddComponent<Collider2D>();
        barrier.AddComponent<DestroyByDistance>().maxDistance = 30;
        CollisionPreventer preventer = barrier.AddComponent<CollisionPreventer>();
        preventer.tag = "Barrier";
        preventer.heightFrom = -3;
        preventer.heightTo = 3;
        GameObject nearMiss = make<Collider2D>("NearMiss", barrier.transform).gameObject;
        nearMiss.tag = "NearMiss";
        nearMiss.AddComponent<NearMissChecker>();
        nearMiss.transform.localPosition = new Vector3(0, 1.2f, 0);

        GameObject holder = new GameObject("PointHolder");
        holder.AddComponent<DestroyByDistance>().maxDistance = 30;
        GameObject point = make<Point>("Point", holder.transform).gameObject;
        point.AddComponent<Collider2D>();
        make<ParticleSystem>("Effect", point.transform);
        make<ParticleSystem>("Effect2", point.transform);

        generation.obstacles = new[] { Host.prefab(barrier), Host.prefab(holder) };
        generation.obstacleHeightFrom = new[] { -3f, -2f };
        generation.obstacleHeightTo = new[] { 3f, 2f };
        generation.minDistanceBetween2ObstaclesFrom = new[] { 6f, 4f };
        generation.minDistanceBetween2ObstaclesTo = new[] { 10f, 7f };
        generation.obstacleGenerationDepth = new[] { 0f, 0f };
        generation.defaultDistanceFromCamera = new[] { 15f, 12f };
        generation.parentObjects = new[] { null, new GameObject("Points") };
    }

    static void menus()
    {
        GameObject root = new GameObject("UI Root");
        Instance instance = root.AddComponent<Instance>();
        MenuManager manager = root.AddComponent<MenuManager>();
        // the menu editor has set the instance up before it makes screens
        instance.Start();
        MenuScreen main = screen(instance, "MainScreen", "Empty");
        MenuScreen gameOver = screen(instance, "GameOverScreen", "Empty");
        MenuScreen pause = screen(instance, "PauseScreen", "Settings");
        MenuScreen loading = screen(instance, "LoadingScreen", "Settings");
        MenuScreen settings = screen(instance, "SettingsScreen", "Settings");
        loading.transitionType = "";
        gameOver.backScreen = main.gameObject;
        manager.mainScreen = main.gameObject;
        manager.gameOverScreen = gameOver.gameObject;
        manager.loadingScreen = loading.gameObject;

        button(main, main.transform, "Play", null, "play");
        button(main, main.transform, "Leaderboards", null, "leaderboards");
        manager.buyObj = button(main, main.transform, "RemoveAds", null, "removeads").gameObject;
        button(main, main.transform, "Restore", loading.gameObject, "navigate", "restorepurchases");
        MenuButton sound = button(main, main.transform, "Sound", null, "toggleSound");
        sound.target1 = sprite("SoundOn", 32, sound.transform);
        sound.target2 = sprite("SoundOff", 32, sound.transform);
        sound.target2.SetActive(false);
        button(main, main.transform, "Settings", settings.gameObject, "navigate");
        button(main, root.transform, "Pause", pause.gameObject, "navigate", "pause");

        // continue comes first: a fade does not move while time is stopped
        button(pause, pause.transform, "Continue", null, "continue", "close");

        foreach (string key in new[] { "score", "combo", "bestscore", "bestcombo" })
        {
            gameOver.createNewObject(gameOver.transform, key, "Label", "");
            MenuLabel label = gameOver.transform.FindChild(key).GetComponent<MenuLabel>();
            label.intDataName = key;
            label.dataAppearTime = 1;
        }
        MenuButton restart = button(gameOver, gameOver.transform, "Restart", null, "restart");
        restart.effects.Add(1);
        restart.effectSpeed = 2;

        UIPopupList languages = make<UIPopupList>("Language", settings.transform);
        languages.gameObject.AddComponent<LanguageSelection>();
        Localization.knownLanguages = new[] { "English", "Deutsch", "Français" };
        Localization.language = "English";
        settings.createNewObject(settings.transform, "Tips", "Label", "");
        UIButtonActivate hideTips = button(settings, settings.transform, "HideTips", null).gameObject.AddComponent<UIButtonActivate>();
        hideTips.target = settings.transform.FindChild("Tips").gameObject;
        hideTips.state = false;
        button(settings, settings.transform, "Back", null, "goBack");
    }

    static MenuScreen screen(Instance instance, string name, string preset)
    {
        instance.createNewScreen(name, preset);
        MenuScreen screen = instance.transform.FindChild(name).GetComponent<MenuScreen>();
        screen.transitionType = "Fade";
        screen.transitionSpeed = .2f;
        return screen;
    }

    static MenuButton button(MenuScreen screen, Transform parent, string name, GameObject target1, params string[] jobs)
    {
        screen.createNewObject(parent, name, "Button", name.ToLower());
        MenuButton button = parent.FindChild(name).GetComponent<MenuButton>();
        button.target1 = target1;
        foreach (string job in jobs) button.addJob(job);
        return button;
    }
}
