using System;
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// one test for each thing the game does
public class GameTests : SceneTest
{
    [Fact]
    public void start_screen()
    {
        Assert.Same(screen("MainScreen"), MenuManager.currentScreen);
        Assert.True(obj("MainScreen").activeSelf);
        foreach (string other in new[] { "GameOverScreen", "PauseScreen", "LoadingScreen", "SettingsScreen" })
            Assert.False(obj(other).activeSelf);
        Assert.Equal("shown", banner.state);
        Assert.True(obj("RemoveAds").activeSelf);
        Assert.True(Unibiller.Initialised);
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        Assert.Contains("AndroidClient: Authenticate", log.ToString());
        AudioSource ambiance = SoundManager.Instance.GetComponent<AudioSource>();
        Assert.Same(SoundList.ambianceS, ambiance.clip);
        Assert.True(ambiance.loop);
        Assert.Equal(.05f, ambiance.volume);
        // A score of zero is drawn as exactly one digit0 clone, so the number display is never
        // empty.
        Assert.Equal(new[] { "digit0(Clone)" }, digits("Score"));
        Assert.Equal(new[] { "digit0(Clone)" }, digits("Combo"));
        List<float> heights = new List<float>();
        HashSet<Sprite> sprites = new HashSet<Sprite>();
        // The 200 idle frames sample the bob before play. The player's height must swing to about
        // -1 and +1, and the sprite must alternate between exactly two frames, indexes 5 and 6.
        for (int i = 0; i < 200; i++)
        {
            Host.frame();
            heights.Add(Scene.player.transform.position.y);
            sprites.Add(shown(Scene.player));
        }
        Assert.InRange(heights.Min(), -1.05f, -.95f);
        Assert.InRange(heights.Max(), .95f, 1.05f);
        Assert.Equal(2, sprites.Count);
        Assert.Contains(movement.sprites[5], sprites);
        Assert.Contains(movement.sprites[6], sprites);
    }

    [Fact]
    public void start_a_run()
    {
        GameObject witch = obj("Witch");
        run("click Play");
        Assert.Equal(1, MenuManager.gameState);
        Assert.Contains(SoundList.witchS, played());
        // Play detaches the witch from its parent, so from here on her position no longer follows
        // that parent.
        Assert.Null(witch.transform.parent);
        Assert.Equal(3, body.gravityScale);
        Assert.True(Camera.main.GetComponent<Generation>().isObstacleGenerationOn);
        Assert.True(Scene.player.GetComponent<TrailRenderer>().enabled);
        run("wait 0.5");
        Assert.False(obj("MainScreen").activeSelf);
        // Half a second after Play, the main screen is already inactive and the witch is ahead of
        // the player in x.
        Assert.True(witch.transform.position.x > Scene.player.transform.position.x);
        run("wait 6");
        // This uses the stub's == operator, under which a destroyed object equals null;
        // Assert.Null checks only the reference and would fail on a destroyed object.
        Assert.True(witch == null);
    }

    [Fact]
    public void fly()
    {
        run("click Play", "wait 0.5", "tap");
        // A tap just after the run starts sets the vertical velocity to -50 and shows sprite 0.
        Assert.Equal(-50, body.velocity.y);
        Assert.Same(movement.sprites[0], shown(Scene.player));
        GameObject tile = named("Tile(Clone)")[0];
        float x = Scene.player.transform.position.x;
        // One contact with a tile bounces the player up at jumpPower and drops a broken tile at
        // the player's x, y -5.7 and z -1.
        Host.collide(Scene.player, tile, Scene.player.transform.position);
        Assert.Equal(movement.jumpPower, body.velocity.y);
        Assert.Equal(new Vector3(x, -5.7f, -1), obj("tile_broken(Clone)").transform.position);
        // The 59 further contacts make 60 in all. A soil clip plays on every contact, all three
        // soil clips appear at least once (Intersect counts distinct clips), and the moan plays on
        // only some contacts, 4 to 20 times.
        for (int i = 0; i < 59; i++) Host.collide(Scene.player, tile, Scene.player.transform.position);
        List<AudioClip> clips = played();
        Assert.Equal(3, clips.Intersect(SoundList.soilS).Count());
        Assert.Equal(60, clips.Count(c => SoundList.soilS.Contains(c)));
        Assert.InRange(clips.Count(c => c == SoundList.moanS), 4, 20);
        // With the player put at y -6, a single frame lifts it to -5.15 and gives it jumpPower, so
        // the ground acts as a floor.
        Scene.player.transform.position = new Vector3(x, -6, 0);
        Host.frame();
        Assert.Equal(-5.15f, Scene.player.transform.position.y);
        Assert.Equal(movement.jumpPower, body.velocity.y);
    }

    [Fact]
    public void world()
    {
        List<GameObject> tiles = named("Tile(Clone)");
        // One of the tiles laid at start lies within 0.7 of x = 0.
        Assert.Contains(tiles, t => Math.Abs(t.transform.position.x) < .7f);
        run("click Play", "wait 4");
        Vector3 camera = Camera.main.transform.position;
        Assert.Equal(0, camera.y);
        Assert.Equal(-10, camera.z);
        // Four seconds in, tiles exist more than 10 units ahead of the camera, and the first
        // starting tile has been destroyed.
        Assert.Contains(named("Tile(Clone)"), t => t.transform.position.x > camera.x + 10);
        Assert.True(tiles[0] == null);
        Assert.NotEmpty(named("PointHolder(Clone)"));
        List<GameObject> barriers = named("Barrier(Clone)");
        Vector3 before = barriers[0].transform.position;
        // Two barriers overlapping makes the first jump to a new height, still within -3 to 3.
        Host.collide(barriers[0], barriers[1], before);
        Assert.NotEqual(before.y, barriers[0].transform.position.y);
        Assert.InRange(barriers[0].transform.position.y, -3, 3);

        // off at start, switched on later: the initial tiles are laid around the camera then
        Host.level(0, () => { Scene.build(); Camera.main.GetComponent<Generation>().isTileGenerationOn = false; });
        // Loading level 0 runs the builder registered just above, so the reloaded scene starts
        // with tile generation off.
        Application.LoadLevel(0);
        run("wait 1");
        Assert.Empty(named("Tile(Clone)"));
        Camera.main.GetComponent<Generation>().turnOnTileGeneration();
        run("wait 1");
        Assert.Contains(named("Tile(Clone)"), t => Math.Abs(t.transform.position.x - Camera.main.transform.position.x) < .7f);
    }

    [Fact]
    public void near_miss()
    {
        run("click Play", "wait 3");
        GameObject nearMiss = Commands.target("NearMiss");
        // A near miss raises the combo to 1, fills the bar to 1, sets the fade to 0.7, and moves
        // the effect to the near-miss spot and starts it.
        Host.trigger(Scene.player, nearMiss);
        Assert.Equal(1, Movement.combo);
        Assert.Equal(1, bar.comboCount);
        Assert.Equal(1, bar.slider.value);
        Assert.Equal(.7f, Fade.amount);
        GameObject effect = obj("NearMissEffect");
        Assert.Equal(nearMiss.transform.position, effect.transform.position);
        Assert.True(effect.GetComponent<ParticleSystem>().isPlaying);
        // The combo digits are redrawn only on the next frame, not when the trigger happens.
        Host.frame();
        Assert.Equal(new[] { "digit1(Clone)" }, digits("Combo"));
        // Passing the same NearMiss again leaves the combo at 1, so each near miss counts once.
        Host.trigger(Scene.player, nearMiss);
        Assert.Equal(1, Movement.combo);
    }

    [Fact]
    public void point()
    {
        run("click Play", "wait 3");
        GameObject point = Commands.target("Point");
        GameObject holder = point.transform.parent.gameObject;
        // A point adds 1 to the score, sets the fade to 0.2 and ends with the point sound. It also
        // plays two particle effects and disables the point's collider.
        Host.trigger(Scene.player, point);
        Assert.Equal(1, Movement.score);
        Assert.Equal(.2f, Fade.amount);
        Assert.Same(SoundList.pointS, played().Last());
        Assert.True(point.transform.FindChild("Effect2").particleSystem.isPlaying);
        ParticleSystem effect = point.transform.FindChild("Effect").particleSystem;
        Assert.Equal(20, effect.startSpeed);
        Assert.False(effect.loop);
        Assert.False(point.GetComponent<Collider2D>().enabled);
        // After one frame, the parent holder compares equal to null, since Destroy takes effect at
        // the end of the frame.
        Host.frame();
        Assert.True(holder == null);
        Assert.Equal(new[] { "digit1(Clone)" }, digits("Score"));
    }

    [Fact]
    public void combo_drain()
    {
        // Five seconds after the near miss, the bar stands at about half, so it drains over
        // roughly ten seconds. The combo still holds until then.
        run("click Play", "wait 3", "pass NearMiss", "wait 5");
        Assert.InRange(bar.slider.value, .45f, .55f);
        Assert.Equal(1, Movement.combo);
        // At 10.1 seconds the bar has run out and the combo drops to 0.
        run("wait 5.1");
        Assert.Equal(0, Movement.combo);
        Assert.Equal(new[] { "digit0(Clone)" }, digits("Combo"));
        // One more second refills the bar to 1 once the combo has reset.
        run("wait 1");
        Assert.Equal(1, bar.slider.value);
    }

    [Fact]
    public void death()
    {
        run("click Play", "wait 3");
        // The score and combo are set just before the hit so the saved values can be checked.
        Movement.score = 4;
        Movement.combo = 3;
        GameObject barrier = Commands.target("Barrier");
        run("hit Barrier");
        Assert.Same(SoundList.stabS, played().Last());
        Assert.Null(obj("NearMissEffect"));
        Assert.False(movement.enabled);
        Assert.True(body.isKinematic);
        Assert.False(Scene.player.GetComponent<SpriteRenderer>().enabled);
        // From score 4 and combo 3, the saved score and best score are 4, while the saved combo
        // and best combo are 2.
        Assert.Equal(new[] { 2, 4, 4, 2 }, new[] { "combo", "score", "bestscore", "bestcombo" }.Select(PlayerPrefs.GetInt));
        Assert.Contains("SubmitScore 4", log.ToString());
        Assert.Same(barrier.transform, obj("DeathEffect").transform.parent);
        // The game-over screen replaces the main screen between 1.4 and 1.6 seconds after the hit.
        run("wait 1.4");
        Assert.Same(screen("MainScreen"), MenuManager.currentScreen);
        run("wait 0.2");
        Assert.Same(screen("GameOverScreen"), MenuManager.currentScreen);
    }

    [Fact]
    public void game_over_labels()
    {
        run("click Play", "wait 3");
        Movement.score = 40;
        // At 1.7 seconds the score label is still counting up (between 1 and 39). It reaches 40
        // one second later.
        run("hit Barrier", "wait 1.7");
        UILabel score = obj("score").GetComponent<UILabel>();
        Assert.InRange(int.Parse(score.text), 1, 39);
        run("wait 1");
        Assert.Equal("40", score.text);
        // Once the count is done, the label follows the saved "score" value on each frame, so a
        // new value shows after one frame.
        PlayerPrefs.SetInt("score", 7);
        Host.frame();
        Assert.Equal("7", score.text);
        UIWidget pulsing = obj("Restart").GetComponent<UIWidget>();
        List<float> alphas = new List<float>();
        // Over 75 frames, the Restart widget's alpha pulses from about 0 up to at least 1.
        for (int i = 0; i < 75; i++)
        {
            Host.frame();
            alphas.Add(pulsing.color.a);
        }
        Assert.InRange(alphas.Min(), -.1f, .05f);
        Assert.True(alphas.Max() >= 1);
    }

    [Fact]
    public void restart()
    {
        BannerView before = banner;
        GameObject oldPlayer = Scene.player;
        run("click Play", "wait 3");
        Movement.score = 3;
        // The player dies, the game is paused (time scale 0), and then Restart must restore time
        // scale 1, game state 0 and a new player.
        run("hit Barrier", "wait 2", "click Pause", "wait 0.5");
        Assert.Equal(0, Time.timeScale);
        run("click Restart", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, MenuManager.gameState);
        Assert.True(oldPlayer == null);
        Assert.NotNull(Scene.player);
        Assert.Same(screen("MainScreen"), MenuManager.currentScreen);
        Assert.Equal(3, PlayerPrefs.GetInt("bestscore"));
        // The best score of 3 survives the restart, and the same banner object is kept rather than
        // a new one.
        Assert.Same(before, banner);
    }

    [Fact]
    public void pause_and_continue()
    {
        run("click Play", "wait 0.5");
        // The interstitial stays absent for the first five pauses and shows only after the fifth
        // pause and continue.
        for (int i = 0; i < 5; i++)
        {
            Assert.Null(interstitial);
            run("click Pause", "wait 0.5");
            Assert.Equal(0, Time.timeScale);
            Assert.Same(screen("PauseScreen"), MenuManager.currentScreen);
            run("click Continue", "wait 0.5");
            Assert.Equal(1, Time.timeScale);
            Assert.False(obj("PauseScreen").activeSelf);
        }
        Assert.Equal("shown", interstitial.state);
    }

    [Fact]
    public void menu_navigation()
    {
        // Settings opens over the main screen, which stays active beneath it; "back" then closes
        // Settings.
        run("click Settings", "wait 0.5");
        Assert.Same(screen("SettingsScreen"), MenuManager.currentScreen);
        Assert.True(obj("MainScreen").activeSelf);
        run("back", "wait 0.5");
        Assert.False(obj("SettingsScreen").activeSelf);
        Assert.Same(screen("MainScreen"), MenuManager.currentScreen);
    }

    [Fact]
    public void sound_toggle()
    {
        // Each click toggles the listener volume between 0 and 1 and swaps the SoundOff and
        // SoundOn icons.
        run("click Sound");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(obj("SoundOff").activeSelf);
        Assert.False(obj("SoundOn").activeSelf);
        run("click Sound");
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void remove_ads_and_restore()
    {
        string asked = null;
        bool loadingShown = false;
        // This handler runs before the existing ones and records the item asked for and whether
        // the loading screen was up when the purchase failed.
        Unibiller.onPurchaseFailed = (Action<PurchasableItem>)(item => { asked = item.Id; loadingShown = obj("LoadingScreen").activeSelf; }) + Unibiller.onPurchaseFailed;
        run("click RemoveAds");
        Assert.Equal("noads", asked);
        Assert.True(loadingShown);
        Assert.False(obj("LoadingScreen").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("AdsDisabled"));
        Assert.Equal("shown", banner.state);

        // paid, answered by the test alone
        MenuManager.target1 = obj("LoadingScreen");
        // The loading screen is opened first, so the last check shows that completing the purchase
        // closes it.
        MenuManager.doJob("navigate");
        Unibiller.onPurchaseComplete(new PurchasableItem("noads"));
        Assert.Equal(1, PlayerPrefs.GetInt("AdsDisabled"));
        Assert.Equal("hidden", banner.state);
        Assert.False(obj("LoadingScreen").activeSelf);

        // A refund turns ads back on and shows the banner again.
        Unibiller.onPurchaseRefunded(new PurchasableItem("noads"));
        Assert.Equal(0, PlayerPrefs.GetInt("AdsDisabled"));
        Assert.Equal("shown", banner.state);

        run("wait 0.5", "click Restore");
        Assert.False(obj("LoadingScreen").activeSelf);
        Assert.Same(screen("MainScreen"), MenuManager.currentScreen);
    }

    [Fact]
    public void banner_show_and_hide()
    {
        // Each job sets the banner state directly, with no click involved.
        MenuManager.doJob("hideBanner");
        Assert.Equal("hidden", banner.state);
        MenuManager.doJob("showBanner");
        Assert.Equal("shown", banner.state);
    }

    [Fact]
    public void leaderboard()
    {
        run("click Leaderboards");
        Assert.Contains("AndroidClient: ShowLeaderboardUI", log.ToString());
    }

    [Fact]
    public void screen_fade()
    {
        SpriteRenderer fade = obj("Fade").GetComponent<SpriteRenderer>();
        // Within 30 frames, a fade of 0.5 dips the alpha to between 0.35 and 0.5 and brings it
        // back to at least 1. It then holds there for a whole second.
        Fade.play(.5f);
        float lowest = 1;
        for (int i = 0; i < 30; i++)
        {
            Host.frame();
            lowest = Math.Min(lowest, fade.color.a);
        }
        Assert.InRange(lowest, .35f, .5001f);
        float idle = fade.color.a;
        Assert.True(idle >= 1);
        run("wait 1");
        Assert.Equal(idle, fade.color.a);
    }

    [Fact]
    public void number_digits()
    {
        NumberToSpriteConverter score = obj("Score").GetComponent<NumberToSpriteConverter>();
        // The number 10 gives two digit children, digit1 at x -0.3 and digit0 at 0.55. Both are
        // checked to 4 places, and they take the converter's colour.
        score.numberToSprite(10);
        Host.frame();
        Transform[] shownDigits = score.transform.children.ToArray();
        Assert.Equal(new[] { "digit1(Clone)", "digit0(Clone)" }, digits("Score"));
        Assert.Equal(-.3f, shownDigits[0].localPosition.x, 4);
        Assert.Equal(.55f, shownDigits[1].localPosition.x, 4);
        Assert.Equal(score.color, shownDigits[1].GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void parallax_background()
    {
        Transform background = obj("Background").transform;
        Assert.Equal(new[] { "SingleSpriteStatic", "SingleSpriteRepeat", "MultipleObjectGeneration" }, digits("Background"));
        run("wait 4");
        // Four seconds in, the three background layers follow the camera's x at factors 1, 0.5 and
        // 0.2.
        float camera = Camera.main.transform.position.x;
        Assert.Equal(camera, background.FindChild("SingleSpriteStatic").position.x, 3);
        Assert.Equal(camera * .5f, background.FindChild("SingleSpriteRepeat").position.x, 3);
        Assert.Equal(camera * .2f, background.FindChild("MultipleObjectGeneration").position.x, 3);
    }

    [Fact]
    public void menu_authoring()
    {
        Instance instance = obj("UI Root").GetComponent<Instance>();
        // The new screen is made a child of UI Root and flagged as a popup, and its panel depth is
        // 1040.
        instance.createNewScreen("Extra", "Settings");
        MenuScreen extra = screen("Extra");
        Assert.Same(instance.transform, extra.transform.parent);
        Assert.True(extra.isPopup);
        Assert.Equal(1040, extra.GetComponent<UIPanel>().depth);
        // The second button added gets depth 10 and the given sprite name, and its MenuButton
        // points back to the new screen.
        extra.createNewObject(extra.transform, "A", "Button", "iconA");
        extra.createNewObject(extra.transform, "B", "Button", "iconB");
        UISprite b = obj("B").GetComponent<UISprite>();
        Assert.Same(extra.transform, b.transform.parent);
        Assert.Equal("iconB", b.spriteName);
        Assert.Equal(10, b.depth);
        Assert.Same(extra, b.GetComponent<MenuButton>().screen);
    }

    [Fact]
    public void language()
    {
        run("click Settings", "wait 0.5");
        UIPopupList list = obj("Language").GetComponent<UIPopupList>();
        Assert.Equal(Localization.knownLanguages, list.items);
        Assert.Equal("English", list.value);
        // Choosing an entry in the list changes Localization.language directly.
        list.value = "Deutsch";
        Assert.Equal("Deutsch", Localization.language);
    }

    [Fact]
    public void button_activate()
    {
        run("click Settings", "wait 0.5", "click HideTips");
        Assert.False(obj("Tips").activeSelf);
        obj("Tips").SetActive(true);
        // With its target cleared, HideTips leaves Tips active.
        obj("HideTips").GetComponent<UIButtonActivate>().target = null;
        run("click HideTips");
        Assert.True(obj("Tips").activeSelf);
    }

    [Fact]
    public void game_manager()
    {
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        Host.frame();
        string ran = "";
        // This call runs before any handler is set, so a damage with no handler must not throw. It
        // adds nothing to the expected "damage die", and "other" runs no handler.
        manager.collisonHandler("damage");
        GameManager.damage = () => ran += "damage ";
        GameManager.die = () => ran += "die";
        manager.collisonHandler("damage");
        manager.collisonHandler("die");
        manager.collisonHandler("other");
        Assert.Equal("damage die", ran);
        manager.addToScore(2);
        manager.addToDistance(3);
        manager.incrementComboCount();
        Assert.Equal(new[] { 2f, 3f, 1f }, new[] { manager.score, manager.distanceTraveled, manager.comboCount });
        manager.resetComboCount();
        Assert.Equal(0, manager.comboCount);
        manager.resetGame();
        Assert.Equal(new[] { 0f, 0f }, new[] { manager.score, manager.distanceTraveled });
    }

    [Fact]
    public void quit()
    {
        // On quit, every popup panel's alpha is 0 and the main screen's alpha is 1.
        Host.quit();
        foreach (string name in new[] { "GameOverScreen", "PauseScreen", "LoadingScreen", "SettingsScreen" })
            Assert.Equal(0, screen(name).GetComponent<UIPanel>().alpha);
        Assert.Equal(1, screen("MainScreen").GetComponent<UIPanel>().alpha);
    }
}
