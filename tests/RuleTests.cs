/*
 * Each test drives a freshly started scene through MenuManager jobs, command strings passed to
 * run, and Host frame and collision calls, then asserts on scene objects, Movement and MenuManager
 * statics and Time.timeScale. The scene comes from the SceneTest constructor, so a test that needs
 * a preference before start has to reset and start again. Several tests set Movement.combo or
 * other statics directly to reach a branch without playing up to it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// the rules, branches and error paths that the jobs rest on
public class RuleTests : SceneTest
{
    [Fact]
    public void ads_disabled_hide_the_buy_button_and_request_no_banner_or_interstitial()
    {
        // The constructor has already started a scene, so the test resets and starts again with
        // the preference in place before Scene.start reads it.
        Host.reset();
        PlayerPrefs.SetInt("AdsDisabled", 1);
        Scene.start();
        Assert.Null(banner);
        Assert.False(obj("RemoveAds").activeSelf);
        // Four pauses and one game over are enough to show an interstitial in the counter test, so
        // five pauses would reach the same count if ads were on.
        for (int i = 0; i < 5; i++) MenuManager.doJob("pause");
        Assert.Null(interstitial);
    }

    [Fact]
    public void pauses_and_game_overs_share_one_interstitial_counter()
    {
        // Four pauses and a continue show nothing; the game over below is the fifth counted event
        // and shows the ad, so both kinds add to one counter.
        for (int i = 0; i < 4; i++) MenuManager.doJob("pause");
        MenuManager.doJob("continue");
        Assert.Null(interstitial);
        run("click Play", "wait 3", "hit Barrier", "wait 2");
        Assert.Equal("shown", interstitial.state);
    }

    [Fact]
    public void the_player_sprite_follows_the_vertical_speed_bands_and_keeps_it_outside_them()
    {
        run("click Play", "wait 0.5");
        // kinematic: no gravity changes the speed that the test sets
        body.isKinematic = true;
        Scene.player.transform.position = Vector3.zero;
        // Each pair is a vertical speed and the sprite index it must show. Speeds 12 and -30 keep
        // sprite 4 from the step before, and 17 switches back to 0.
        foreach ((float speed, int sprite) in new[] { (22f, 0), (10f, 1), (0f, 2), (-8f, 3), (-18f, 4), (12f, 4), (-30f, 4), (17f, 0) })
        {
            body.velocity = new Vector2(5, speed);
            // One frame lets the movement code read the velocity that was just set and pick the
            // sprite.
            Host.frame();
            Assert.Same(movement.sprites[sprite], shown(Scene.player));
        }
    }

    [Fact]
    public void the_barrier_frame_and_death_effect_offset_follow_the_side_hit()
    {
        Generation generation = Camera.main.GetComponent<Generation>();
        Movement.combo = 1;
        // Each entry is the contact offset from a barrier at x 20, the expected first frame and
        // the death effect position. For example, (1, -1) hits lower right and selects frame 2 and
        // offset (.6, -.5, -5).
        var sides = new[] { (-1f, -1f, 0, new Vector3(-.5f, -.3f, -5)), (1f, -1f, 2, new Vector3(.6f, -.5f, -5)),
                            (1f, 1f, 4, new Vector3(.9f, .9f, -5)), (-1f, 1f, 6, new Vector3(-.4f, .7f, -5)) };
        foreach ((float dx, float dy, int frame, Vector3 offset) in sides)
        {
            GameObject barrier = (GameObject)Object.Instantiate(generation.obstacles[0], new Vector3(20, 0, 0), Quaternion.identity);
            Sprite[] sprites = barrier.GetComponent<Barrier>().sprites;
            Host.collide(Scene.player, barrier, new Vector2(20 + dx, dy));
            Assert.Same(sprites[frame], shown(barrier));
            Assert.Equal(offset, obj("DeathEffect").transform.localPosition);
            // the player's tag does not move a barrier
            Assert.Equal(0, barrier.transform.position.y);
            // The hit frame is followed by frame + 1 on the next frame, and the display returns to
            // the hit frame after 0.3 s.
            Host.frame();
            Assert.Same(sprites[frame + 1], shown(barrier));
            run("wait 0.3");
            Assert.Same(sprites[frame], shown(barrier));
        }
    }

    [Fact]
    public void the_combo_bar_drains_faster_with_a_higher_combo_down_to_exactly_zero()
    {
        Movement.combo = 2;
        bar.comboCount = 2;
        run("wait 1");
        // At combo 2 about an eighth of the bar drains in the first second. At that rate it is
        // empty after eight seconds, and the 8.2 s total lets combo and comboCount fall from 2 to
        // 1.
        Assert.InRange(bar.slider.value, .87f, .88f);
        run("wait 7.2");
        Assert.Equal(1, Movement.combo);
        Assert.Equal(1, bar.comboCount);
    }

    [Fact]
    public void a_point_adds_one_below_combo_two_and_the_combo_from_there()
    {
        run("click Play", "wait 6");
        Movement.combo = 1;
        // Below combo 2 a point adds 1, so the score is 1. At combo 3 it adds 3, so the score goes
        // from 1 to 4.
        run("pass Point");
        Assert.Equal(1, Movement.score);
        Movement.combo = 3;
        run("pass Point");
        Assert.Equal(4, Movement.score);
    }

    [Fact]
    public void navigation_closes_both_from_a_popup_keeps_the_loading_popup_and_queues_behind_a_fade()
    {
        run("click Settings", "wait 0.5");
        MenuManager.target1 = obj("GameOverScreen");
        // Navigating from the Settings popup closes both the popup and the Main screen under it.
        MenuManager.doJob("navigate");
        run("wait 0.5");
        Assert.False(obj("SettingsScreen").activeSelf);
        Assert.False(obj("MainScreen").activeSelf);
        Assert.Same(screen("GameOverScreen"), MenuManager.currentScreen);

        // back from a full screen goes to its backScreen
        run("back", "wait 0.5");
        Assert.Same(screen("MainScreen"), MenuManager.currentScreen);
        Assert.False(obj("GameOverScreen").activeSelf);

        MenuManager.target1 = obj("LoadingScreen");
        MenuManager.doJob("navigate");
        // Back does not close the loading popup, so it must be closed with an explicit close job.
        run("back");
        Assert.True(obj("LoadingScreen").activeSelf);
        MenuManager.doJob("close");

        // a fade drops a job sent meanwhile; a queued one runs after it
        MenuManager.target1 = obj("SettingsScreen");
        MenuManager.doJob("navigate");
        MenuManager.doJob("pause");
        MenuManager.menuManager.addJobToQueue("pause");
        // A time scale of 1 right after the calls shows that neither pause has run during the
        // fade. The 0 after 0.5 s comes from the queued job, because the direct one was dropped.
        Assert.Equal(1, Time.timeScale);
        run("wait 0.5");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void generation_keeps_each_kind_in_its_range_spacing_and_parent_until_switched_off()
    {
        Generation generation = Camera.main.GetComponent<Generation>();
        run("click Play", "wait 8");
        List<float> xs = named("Barrier(Clone)").Select(b => b.transform.position.x).ToList();
        Assert.True(xs.Count >= 3);
        // Consecutive barriers sit 6 to 10.2 apart along x, keep y within ±3 and have no parent.
        // Point holders stay within ±2 and sit under Points.
        for (int i = 1; i < xs.Count; i++) Assert.InRange(xs[i] - xs[i - 1], 6, 10.2f);
        Assert.All(named("Barrier(Clone)"), b => Assert.InRange(b.transform.position.y, -3, 3));
        Assert.All(named("Barrier(Clone)"), b => Assert.Null(b.transform.parent));
        Assert.All(named("PointHolder(Clone)"), p => Assert.InRange(p.transform.position.y, -2, 2));
        Assert.All(named("PointHolder(Clone)"), p => Assert.Same(obj("Points").transform, p.transform.parent));

        generation.turnOffTileGeneration();
        generation.turnOffObstacleGeneration();
        // The furthest tile and the last barrier x mark the limits. With generation switched off
        // nothing appears beyond them, and after switching it back on new ones do.
        float lastTile = named("Tile(Clone)").Max(t => t.transform.position.x);
        run("wait 3");
        Assert.DoesNotContain(named("Tile(Clone)"), t => t.transform.position.x > lastTile);
        Assert.DoesNotContain(named("Barrier(Clone)"), b => b.transform.position.x > xs.Last());
        generation.turnOnTileGeneration();
        generation.turnOnObstacleGeneration();
        run("wait 3");
        Assert.Contains(named("Tile(Clone)"), t => t.transform.position.x > lastTile);
        Assert.Contains(named("Barrier(Clone)"), b => b.transform.position.x > xs.Last());
    }

    [Fact]
    public void background_layers_wrap_their_copies_and_recycle_objects_left_behind()
    {
        List<GameObject> first = named("bgObject");
        Assert.Equal(6, first.Count);
        Assert.All(first, o => Assert.Equal(new Color(.5f, .5f, .5f, .6f), o.GetComponent<SpriteRenderer>().color));
        run("wait 10");
        float camera = Camera.main.transform.position.x;
        Assert.Equal(6, named("bgObject").Count);
        // There are still six background objects, but at least one of the first six now compares
        // equal to null, so it was replaced rather than moved.
        Assert.Contains(first, o => o == null);
        // Every background object ends no more than 10.2 left of the camera.
        Assert.All(named("bgObject"), o => Assert.True(o.transform.position.x + 10 >= camera - .2f));
        List<float> parts = named("Part").Select(p => p.transform.position.x).OrderBy(x => x).ToList();
        // The leftmost Part is within 5.32 to the left of the camera, and the Parts are spaced
        // 5.12 apart to three decimal places.
        Assert.InRange(parts[0], camera - 5.32f, camera);
        Assert.Equal(5.12f, parts[1] - parts[0], 3);
        Assert.Equal(5.12f, parts[2] - parts[1], 3);
    }
}
