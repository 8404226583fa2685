/*
 * Drives the game scenes through the GameTest helpers and checks the camera look and the two enemy
 * AIs against exact numbers. Most tests start level 1, deactivate the enemy they are not about,
 * and then feed touches, mouse input, frames or game seconds. They then read back rotations,
 * playing clips, positions and PlayerFire.health. Damage checks compare one frame's change with a
 * rate times Time.deltaTime, and pause checks compare values from before and after frames run
 * while paused.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The camera look and the two enemy AIs of the level scenes.</summary>
public class EnemyTests : GameTest
{
    [Fact]
    public void A_touch_drag_turns_the_camera_with_pitch_held_within_its_limits_and_the_editor_mouse_does_the_same()
    {
        Start(1);
        var look = Find<MouseLock>();
        for (int i = 0; i < 5; i++)
            Touch(400, 300, 10, 0);
        // Five drags of 10 to the right must turn the yaw by 25, which is 5 degrees per drag; the
        // 2 is the decimal places compared.
        Assert.Equal(25, look.transform.rotation.eulerAngles.y, 2);
        // A drag at x 1200 must leave rotationX at 25, so that touch turns nothing.
        Touch(1200, 300, 10, 0);
        Assert.Equal(25, look.rotationX);
        Touch(400, 300, 0, 100);
        // A drag of 100 must stop the pitch at its limit of 20.
        Assert.Equal(20, look.rotationY);
        // The expected 340 is -20 wrapped by eulerAngles: (-20 % 360 + 360) % 360 = 340.
        Assert.Equal("(340, 25, 0)", look.transform.localEulerAngles.ToString());

        Application.platform = RuntimePlatform.WindowsEditor;
        (Engine.MouseHeld, Engine.MousePosition, Engine.MouseDelta) = (true, new Vector3(400, 300, 0), new Vector2(10, 0));
        // With the editor platform, the held mouse moving 10 to the right must add the same 5
        // degrees, taking 25 to 30.
        Engine.Frame();
        Assert.Equal(30, look.rotationX);
    }

    [Fact]
    public void ClampAngle_wraps_by_one_turn_then_clamps()
    {
        var look = new GameObject("look").AddComponent<MouseLock>();
        // Values past ±360 lose one turn before clamping, so 365 gives 5 and -365 gives -5.
        Assert.Equal(5, look.ClampAngle(365, -360, 360));
        Assert.Equal(-5, look.ClampAngle(-365, -360, 360));
        Assert.Equal(-20, look.ClampAngle(-25, -20, 20));
        // 330 lies within ±360, so it is not wrapped to -30 and clamps to the upper limit 20.
        Assert.Equal(20, look.ClampAngle(330, -20, 20));
    }

    [Fact]
    public void The_patrol_enemy_walks_to_its_point_then_shoots_the_player_and_stands_still_while_paused()
    {
        Engine.LoadLevel(1);
        Find("ChargingEnemy").SetActive(false);
        var patrol = Find<StaticEnemyAI>();
        // Two distinctly named walk clips let the loop below check that only one of them plays.
        patrol.patrolWalkAnimationList = new[] { new AnimationClip { name = "walk" }, new AnimationClip { name = "limp" } };
        Engine.Frame();
        Find<LevelController>().Pause();
        var position = patrol.transform.position;
        Seconds(1);
        Assert.Equal(position, patrol.transform.position);
        Find<LevelController>().Resume();
        var walks = new HashSet<string>();
        for (int i = 0; i < 50; i++)
        {
            Engine.Frame();
            walks.UnionWith(patrol.patrolWalkAnimationList.Select(c => c.name).Where(patrol.model.animation.IsPlaying));
        }
        Assert.Single(walks);
        // Compared to whole units, the enemy must have reached z -4 after 50 frames.
        Assert.Equal(-4, patrol.transform.position.z, 0);
        Frames(10);
        Assert.True(patrol.model.animation.IsPlaying(patrol.attackAnim.name));
        var health = PlayerFire.health;
        Engine.Frame();
        // At a deltaTime of 0.02, this is 0.0054 × 0.02 = 0.000108 less health for the frame.
        Assert.Equal(health - 0.0054f * Time.deltaTime, PlayerFire.health, 6);

        // Setting the key MisiionCompleted to 1 must stop both the damage and every animation.
        PlayerPrefs.SetInt("MisiionCompleted", 1);
        Engine.Frame();
        health = PlayerFire.health;
        Frames(10);
        Assert.Equal(health, PlayerFire.health);
        Assert.False(patrol.model.animation.isPlaying);
    }

    [Fact]
    public void The_charging_enemy_runs_at_the_player_attacks_within_reach_and_freezes_while_paused()
    {
        Start(1);
        Find("PatrolEnemy").SetActive(false);
        var enemy = Find<StaticEnemyAIsit>();
        Seconds(0.5f);
        Assert.True(Vector3.Distance(enemy.transform.position, Find("Player").transform.position) < 18);
        Assert.True(enemy.model.animation.IsPlaying(enemy.runAnim.name));
        Seconds(3);
        Assert.True(enemy.model.animation.IsPlaying(enemy.attackAnim.name));
        var health = PlayerFire.health;
        Engine.Frame();
        // At a deltaTime of 0.02, this is 0.048 × 0.02 = 0.00096 less health.
        Assert.Equal(health - 0.048f * Time.deltaTime, PlayerFire.health, 6);

        Press<LevelController>(c => c.Pause());
        health = PlayerFire.health;
        Frames(10);
        Assert.Equal(health, PlayerFire.health);
        Assert.False(enemy.model.animation.isPlaying);
        Assert.Equal(RigidbodyConstraints.FreezeAll, enemy.rigidbody.constraints);
    }

    [Fact]
    public void The_attack_cycle_attacks_then_lies_down_gets_up_and_starts_again()
    {
        Start(1);
        Find("PatrolEnemy").SetActive(false);
        var enemy = Find<StaticEnemyAIsit>();
        enemy.transform.position = new Vector3(-4, 0, 0);
        // Each RandomTime value must select its clip on the next frame: 3 attack, 8 FromStanding,
        // 10 laying, 14 FromLaying.
        foreach (var (time, clip) in new[] { (3f, enemy.attackAnim), (8f, enemy.FromStandingAnim), (10f, enemy.layingAnim), (14f, enemy.FromLayingAnim) })
        {
            enemy.RandomTime = time;
            Engine.Frame();
            Assert.True(enemy.model.animation.IsPlaying(clip.name), clip.name);
        }
        enemy.RandomTime = 15.6f;
        Engine.Frame();
        // A RandomTime of 15.6 must restart the cycle at 0.
        Assert.Equal(0, enemy.RandomTime);
    }

    [Fact]
    public void BulletFire_shoots_at_most_once_every_fire_rate()
    {
        Start(1);
        var enemy = Find<StaticEnemyAIsit>();
        enemy.BulletFire();
        enemy.BulletFire();
        // The second call in the same frame must not fire, so only one bullet clone exists.
        Assert.Single(Engine.Objects, o => o.name == "bullet(Clone)");
        Seconds(0.52f);
        enemy.BulletFire();
        // After 0.52 seconds of game time, a call must fire again.
        Assert.Equal(2, Engine.Objects.Count(o => o.name == "bullet(Clone)"));
    }
}
