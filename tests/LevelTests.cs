/*
 * Tests for the level scenes that drive each scene through GameTest's frame, touch and button
 * helpers and then read the scripts' fields, PlayerPrefs and the shared ads object. Most tests
 * fire by touching the fire button at (1187, 150) at something placed at (0, 0, 5) in front of the
 * camera. Several tests call Start more than once. PlayerPrefs carry over between those calls
 * because only the constructor gives each test a fresh prefs file. Seconds turns a time into
 * frames at 0.02 s each.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level scenes: shooting, the mission's end, the level buttons and the in-game ads.</summary>
public class LevelTests : GameTest
{
    [Fact]
    public void The_fire_button_spends_a_round_plays_the_fire_clip_and_kills_the_enemy_on_the_centre_ray()
    {
        Start(1);
        var fire = Find<PlayerFire>();
        var enemy = Find("Enemy0");
        // The shot's sound object and the enemy's disabled collider are checked in the same frame
        // as the touch.
        Touch(1187, 150);
        Assert.Contains(Engine.Objects, o => o.name == "One shot audio" && o.GetComponent<AudioSource>().clip == fire.FireSound);
        Assert.False(enemy.collider.enabled);
        // The score and the magazine text are read after one more frame. The magazine text shows
        // 29 rounds left over a reserve of 90.
        Engine.Frame();
        Assert.Equal("10", fire.ScoreText.text);
        Assert.Equal("29 / 90", fire.BulletText.text);
        // A shot enemy stays in the scene for a while. It is gone, and counted towards the target
        // of 18, only after about 3.6 s.
        Seconds(3.6f);
        Assert.False(enemy);
        Assert.Equal("1 / 18", fire.EnemiesText.text);
    }

    [Fact]
    public void The_patrol_and_the_charging_enemy_die_where_they_are_shot_and_stop_attacking()
    {
        Start(1);
        var fire = Find<PlayerFire>();
        // The charging enemy is switched off first, so the patrol is the only one of the two that
        // is live while it is shot.
        Find("ChargingEnemy").SetActive(false);
        foreach (var enemy in new[] { Find("PatrolEnemy"), Find("ChargingEnemy") })
        {
            enemy.SetActive(true);
            enemy.transform.position = new Vector3(0, 0, 5);
            Touch(1187, 150);
            // Position and health are sampled after the hit. The next two seconds must change
            // neither, which shows the enemy neither moves nor deals damage.
            var (position, health) = (enemy.transform.position, PlayerFire.health);
            Seconds(2);
            Assert.Equal(position, enemy.transform.position);
            Assert.Equal(health, PlayerFire.health);
            Seconds(1.6f);
            Assert.False(enemy);
        }
        // Two kills at 10 each give 20. The engine log is checked for exceptions raised by either
        // death.
        Assert.Equal("20", fire.ScoreText.text);
        Assert.Equal("2 / 18", fire.EnemiesText.text);
        Assert.DoesNotContain("Exception", Log.ToString());
    }

    [Fact]
    public void An_empty_magazine_reloads_thirty_rounds_from_the_reserve()
    {
        Start(1);
        var fire = Find<PlayerFire>();
        // With one round left, the shot empties the magazine. The reload refills it to 30 and
        // takes those rounds from the 90 reserve, leaving 60.
        fire.playerGunBurst = 1;
        Touch(1187, 150);
        Assert.Equal(30, fire.playerGunBurst);
        Assert.Equal(60, fire.countReload);
        Assert.True(fire.SPlayerProperties.GunMachine.animation.IsPlaying("reload1"));
    }

    [Fact]
    public void A_health_pack_restores_health_and_a_surface_spawns_its_effect()
    {
        Start(1);
        Find("HealthPack").transform.position = new Vector3(0, 0, 5);
        // Shoot waits until the rifle's animation ends, so the pack's effect has been applied when
        // it returns.
        Shoot();
        Assert.Equal(999.9999f, PlayerProperties.playerHealth);
        Assert.False(Find("HealthPack").activeSelf);
        // The tank is retagged so that the hit takes the Concrete path. The score stays 0, which
        // shows that neither the pack nor this hit counts as a kill.
        Find("Tank").tag = "Concrete";
        Find("Tank").transform.position = new Vector3(0, 0, 5);
        Shoot();
        Assert.Contains(Engine.Objects, o => o.name == "concreteEffect(Clone)");
        Assert.Equal("0", Find<PlayerFire>().ScoreText.text);
    }

    [Fact]
    public void The_pistol_and_the_launcher_fire_once_selected_and_a_rocket_on_a_tank_scores_20()
    {
        Start(1);
        var fire = Find<PlayerFire>();
        Assert.False(fire.SPlayerProperties.GunTT.activeSelf || fire.SPlayerProperties.RL.activeSelf);
        fire.SelWeapon = fire.WEAPON_TT;
        fire.changeWeapon();
        Assert.True(fire.SPlayerProperties.GunTT.activeSelf);
        Assert.False(fire.SPlayerProperties.GunMachine.activeSelf);
        Touch(1187, 150);
        Engine.Frame();
        // The pistol spends from its own counter, DplayerGunBurst, and kills the enemy on the
        // centre ray for 10.
        Assert.Equal(29, fire.DplayerGunBurst);
        Assert.Equal("10", fire.ScoreText.text);

        fire.SelWeapon = fire.WEAPON_RL;
        fire.changeWeapon();
        Assert.True(fire.SPlayerProperties.RL.activeSelf);
        Find("Tank").transform.position = new Vector3(0, 0, 5);
        Touch(1187, 150);
        Assert.Equal(5, fire.counterRL);
        // The rocket's hit lands after about 1.1 s. It removes the tank and adds 20, taking the
        // score from 10 to 30.
        Seconds(1.1f);
        Assert.Equal("30", fire.ScoreText.text);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Tank");
    }

    [Fact]
    public void Each_scene_s_kill_target_completes_the_mission_and_no_health_left_fails_it()
    {
        foreach (var (level, target) in new[] { (1, 18), (2, 24), (3, 36) })
        {
            Start(level);
            var fire = Find<PlayerFire>();
            // Setting the kill count one short of the scene's target means a single kill completes
            // the mission. The kill only counts once the 3.6 s delay has passed.
            fire.Enemies = target - 1;
            Shoot();
            Seconds(3.6f);
            Assert.Equal(1, PlayerPrefs.GetInt("MisiionCompleted"));
            Assert.True(fire.MissionCompleteDialog.activeSelf);
        }
        Start(1);
        // PlayerFire.health is static. Zeroing it shows the failure dialog two frames later.
        PlayerFire.health = 0;
        Frames(2);
        Assert.Equal(1, PlayerPrefs.GetInt("MisiionFailed"));
        Assert.True(Find<PlayerFire>().MissionFailedDialog.activeSelf);
    }

    [Fact]
    public void Running_out_of_rounds_fails_the_mission_and_a_new_best_score_is_the_score_itself()
    {
        PlayerPrefs.SetInt("bestScore", 30);
        Start(1);
        var fire = Find<PlayerFire>();
        (fire.playerGunBurst, fire.countReload) = (5, 0);
        for (int i = 0; i < 5; i++)
            Shoot();
        Engine.Frame();
        Assert.True(fire.MissionFailedDialog.activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt("bestScore"));
    }

    [Fact]
    public void The_waves_open_in_the_order_that_their_tests_give()
    {
        Start(3);
        Find("PatrolEnemy").SetActive(false);
        Find("ChargingEnemy").SetActive(false);
        var fire = Find<PlayerFire>();
        var opened = new List<int>();
        // The Time.time bound ends the loop even if wave 6 is never reached. The loop only fires
        // when the centre ray hits something and the reload time has passed.
        while (PlayerFire.levelActive != 6 && Time.time < 100)
        {
            if (Physics.Raycast(Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0)), out _) && fire.timeReload < Time.time)
                Shoot();
            else
                Engine.Frame();
            // Each frame appends the waves, indexed 1 to 10, that have just become active. Each
            // wave goes in once, in the order it appeared.
            opened.AddRange(Enumerable.Range(1, 10).Where(w => fire.level[w].activeSelf && !opened.Contains(w)));
        }
        Assert.Equal(new[] { 1, 3, 2, 4, 5 }, opened);
        Assert.Equal(6, PlayerFire.levelActive);
    }

    [Fact]
    public void Pause_stops_time_and_shows_the_pause_dialog_and_resume_undoes_it()
    {
        Start(1);
        var fire = Find<PlayerFire>();
        Press<LevelController>(c => c.Pause());
        Assert.Equal(0, Time.timeScale);
        Assert.True(fire.PauseDialog.activeSelf);
        Assert.False(fire.PauseButton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Paused"));
        Press<LevelController>(c => c.Resume());
        Assert.Equal(1, Time.timeScale);
        Assert.False(fire.PauseDialog.activeSelf);
        Assert.True(fire.PauseButton.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Paused"));
    }

    [Fact]
    public void The_level_buttons_record_missions_1_and_2_and_load_their_scenes()
    {
        Start(1);
        var first = Find<PlayerFire>();
        // Restart reloads scene 1. The old PlayerFire then compares as false because it was
        // destroyed.
        Press<LevelController>(c => c.Restart());
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(first);
        // This frame starts the loaded scene so that Find reaches its LevelController.
        Engine.Frame();
        Press<LevelController>(c => c.CompleteMenu());
        Assert.Equal((0, 1), (Application.loadedLevel, PlayerPrefs.GetInt("OneCleared")));

        Start(2);
        Press<LevelController>(c => c.CompleteRestart());
        Assert.Equal((2, 1), (Application.loadedLevel, PlayerPrefs.GetInt("TwoCleared")));
        Engine.Frame();
        Press<LevelController>(c => c.Next());
        Assert.Equal(3, Application.loadedLevel);
        Engine.Frame();
        Press<LevelController>(c => c.Menu());
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void Completing_mission_3_records_nothing()
    {
        Start(3);
        // Returning to the menu from scene 3 leaves both cleared keys at 0.
        Press<LevelController>(c => c.CompleteMenu());
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("OneCleared") + PlayerPrefs.GetInt("TwoCleared"));
    }

    [Fact]
    public void While_the_mission_is_failed_an_interstitial_and_the_banner_show_and_otherwise_both_hide()
    {
        Start(1);
        var ads = AdsManager.SharedObject();
        Assert.False(ads.IsBannerShowing || ads.IsInterstitialShowing);
        PlayerFire.health = 0;
        Frames(2);
        Assert.True(ads.IsBannerShowing && ads.IsInterstitialShowing);
        // AdsManager is one shared object. Starting the level again must hide the banner and
        // interstitial shown for the failure.
        Start(1);
        Assert.False(ads.IsBannerShowing || ads.IsInterstitialShowing);
    }

    [Fact]
    public void One_interstitial_shows_for_each_stop()
    {
        Start(1);
        var ads = AdsManager.SharedObject();
        Press<LevelController>(c => c.Pause());
        // The pause's interstitial is hidden by hand. Five paused frames must not bring it back
        // while the banner stays up, but the next pause shows a new one.
        ads.HideAdmobInterstitial();
        Frames(5);
        Assert.False(ads.IsInterstitialShowing);
        Assert.True(ads.IsBannerShowing);
        Press<LevelController>(c => c.Resume());
        Press<LevelController>(c => c.Pause());
        Assert.True(ads.IsInterstitialShowing);
    }
}
