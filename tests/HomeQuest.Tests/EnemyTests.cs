/*
 * Tests for enemies, the boss, bullets, the camera and the target dummy, run against the scene
 * that Scene.Build makes. Each case restarts through Game.Started, places prefab copies near the
 * player with Game.Put, and steps frames with Game.Then, passing step strings such as "30" or
 * "Fire1 50". It then checks health fields, lives bars, visibility and the names in Game.Items.
 * Static game state such as PLmove.Paused and SPAWNER.SlimeSpawnerTimerKEY is set after the
 * restart and before the frames that depend on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The enemies, the boss, bullets, the camera and the target dummy.
public class EnemyTests
{
    /// <summary>
    /// Read fresh on each use, so offsets follow the player after it moves.
    /// </summary>
    static Vector3 At => Scene.Player.transform.position;
    static IEnumerable<string> Items => Game.Items.Select(t => t.name);
    static GameObject Slime => Scene.World.SlimeSpawner.GetComponent<SLimeSpawner>().Slime;
    static GameObject Worm => Scene.World.SlimeSpawner.GetComponent<SLimeSpawner>().Worm;
    /// <summary>
    /// Relies on Scene.Build making the dummy the SGC's first child.
    /// </summary>
    static EnemyDamage Dummy => Scene.World.SGCfold.transform.GetChild(0).GetComponent<EnemyDamage>();

    /// <summary>
    /// Reads a public or non-public Health field; a type without one makes GetField give null and
    /// this throws.
    /// </summary>
    static float Health(Component c) => (float)c.GetType().GetField("Health", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(c);
    /// <summary>
    /// Offsets along z from the player, so -8 puts the copy 8 units lower on z.
    /// </summary>
    static T Put<T>(GameObject prefab, float z) where T : Component => Game.Put(prefab, At + new Vector3(0f, 0f, z)).GetComponent<T>();
    /// <summary>
    /// Drops the bullet on the target, so it touches on the next frame.
    /// </summary>
    static void Hit(GameObject bullet, Component target) => Game.Put(bullet, target.transform.position);
    /// <summary>
    /// An object hidden in the hierarchy counts as gone.
    /// </summary>
    static bool Gone(Component c) => !c.gameObject.activeInHierarchy;

    [Fact]
    public void GoauldGuardsChaseShootTakeDamageAndDrop()
    {
        Game.Started();
        // Eight units off, inside the guard's range of 10 that
        // EnemiesReactOnlyWithinRangeAndNotWhilePaused checks.
        GoauldGuard guard = Put<GoauldGuard>(Scene.World.Goaulds[0], -8f);
        Game.Then("");
        bool zat = guard.transform.GetChild(1).gameObject.activeSelf;
        Assert.NotEqual(zat, guard.transform.GetChild(2).gameObject.activeSelf);
        Game.Then("30");
        Assert.True(guard.LivesCanvas.activeSelf);
        Assert.True(guard.transform.position.z > At.z - 8f, "pushed toward the player");
        // The guard's bullet tag must match the weapon it shows, zat or staff.
        Assert.Contains(Physics.OverlapSphere(At, 10f, -1, QueryTriggerInteraction.Collide), c => c.CompareTag(zat ? "ZatEnm" : "StafEnm"));
        float health = guard.Health;
        Hit(Scene.Player.P90Bullet, guard);
        Hit(Scene.Player.StaffBullet, guard);
        Game.Then("");
        // The P90 and staff hits land in the same frame, so only their sum of 100 is checked.
        Assert.Equal(health - 100f, guard.Health);

        Game.Started();
        PLmove.Paused = PLmove.NOworldACTION = true;
        guard = Put<GoauldGuard>(Scene.World.Goaulds[0], 0f);
        Game.Then("");
        // Touching the player costs 5 lives within one frame, even while Paused and NOworldACTION
        // are set.
        Assert.Equal(95f, PLmove.Lives);
        PLmove.NOworldACTION = false;
        Game.Then("Fire1");
        guard.transform.position = Scene.Player.Knife.position + new Vector3(1f, 0f, 0f);
        health = guard.Health;
        Game.Then("Fire1 50");
        // The guard beside the knife loses 40 over the swing, checked to one decimal place.
        Assert.Equal(health - 40f, guard.Health, 1);
        guard.Health = 0f;
        Game.Then("");
        Assert.True(Gone(guard));
        Assert.Contains("Particle", Items);
        // A dead guard leaves a particle and exactly one of the four drops.
        Assert.Single(Items, name => new[] { "Heart", "Naq", "Zat", "Staff" }.Contains(name));
    }

    [Fact]
    public void SlimesAndWormsChaseTakeTheirDamageAndDrop()
    {
        // Each pair gives the enemy and what one P90 hit takes from its bar: 30 for a slime, 10
        // for a worm.
        foreach (var (prefab, p90) in new (Func<GameObject>, float)[] { (() => Slime, 30f), (() => Worm, 10f) })
        {
            Game.Started();
            Component enemy = Put<MonoBehaviour>(prefab(), -12f);
            Game.Then("55");
            var (canvas, bar, sound) = Parts(enemy);
            Assert.True(canvas.activeSelf && sound.isPlaying);
            Assert.True(enemy.transform.position.z > At.z - 12f, "pushed toward the player");
            float health = bar.value;
            Hit(Scene.Player.P90Bullet, enemy);
            Game.Then("");
            Assert.Equal(health - p90, bar.value);
            PLmove.Paused = true;
            enemy.transform.position = At;
            enemy.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Game.Then("10");
            // Ten frames of contact while paused cost 0.2 lives in all.
            Assert.Equal(100f - 0.2f, PLmove.Lives, 2);
            for (int i = 0; i < 3; i++)
            {
                Hit(Scene.World.Goaulds[0].GetComponent<GoauldGuard>().StaffBullet, enemy);
            }
            Game.Then("");
            Assert.True(Gone(enemy));
            Assert.Contains("Particle", Items);
        }
    }

    [Fact]
    public void TheSlimeSpawnerSpawnsTakesDamageAndDrops()
    {
        Game.Started();
        SPAWNER.SlimeSpawnerTimerKEY = 7;
        SLimeSpawner nest = Put<SLimeSpawner>(Scene.World.SlimeSpawner, -6f);
        Game.Then("355");
        Assert.Equal(7f, nest.Spawningtime);
        // After 355 frames with key 7, either eight worms or three slimes have appeared.
        Assert.True(Items.Count(n => n == "Worm") == 8 || Items.Count(n => n == "Slime") == 3);
        // The spawner's damage per kind: P90 30, zat 50, staff 80.
        foreach (var (bullet, damage) in new[] { (Scene.Player.P90Bullet, 30f), (Scene.Player.ZatniktelBullet, 50f), (Scene.Player.StaffBullet, 80f) })
        {
            float health = Health(nest);
            Hit(bullet, nest);
            Game.Then("");
            Assert.Equal(health - damage, Health(nest));
        }
        for (int i = 0; i < 62; i++)
        {
            Hit(Scene.Player.StaffBullet, nest);
        }
        Game.Then("");
        Assert.True(nest.DestroySound.isPlaying);
        Assert.Contains(Items, n => n == "Naq" || n == "Heart");
        // After the last hit the spawner stays for at least 48 more frames and is gone by 51.
        Game.Then("48");
        Assert.False(Gone(nest));
        Game.Then("3");
        Assert.True(Gone(nest));
    }

    [Fact]
    public void SpawnerTimerFollowsItsKey()
    {
        // Each key maps to the spawn period it should give, e.g. key 5 to 7 seconds, 350 frames at
        // FixedStep.
        foreach (var (key, seconds) in new[] { (0, 6f), (4, 6f), (5, 7f), (26, 11f) })
        {
            Game.Started();
            SPAWNER.SlimeSpawnerTimerKEY = key;
            SLimeSpawner nest = Put<SLimeSpawner>(Scene.World.SlimeSpawner, -6f);
            int frames = (int)(seconds / Engine.FixedStep);
            // One frame short of the period nothing has spawned; three frames later something has.
            Game.Then(frames - 1 + "");
            Assert.DoesNotContain(Items, n => n == "Worm" || n == "Slime");
            Game.Then("3");
            Assert.Contains(Items, n => n == "Worm" || n == "Slime");
        }
    }

    [Fact]
    public void EnemiesReactOnlyWithinRangeAndNotWhilePaused()
    {
        foreach (var (prefab, range) in new (Func<GameObject>, float)[] { (() => Scene.World.Goaulds[0], 10f), (() => Slime, 15f), (() => Worm, 15f) })
        {
            foreach (var (z, paused, reacts) in new[] { (range + 1f, false, false), (range - 1f, true, false), (range - 1f, false, true) })
            {
                Game.Started();
                PLmove.Paused = paused;
                Component enemy = Put<MonoBehaviour>(prefab(), -z);
                Game.Then("55");
                Assert.Equal(reacts, Parts(enemy).canvas.activeSelf);
                Assert.Equal(reacts, enemy.transform.position.z > At.z - z + 0.1f);
            }
        }
        // The spawner's range lies between 8 and 10.
        foreach (var (z, paused, reacts) in new[] { (10f, false, false), (8f, true, false), (8f, false, true) })
        {
            Game.Started();
            PLmove.Paused = paused;
            Put<SLimeSpawner>(Scene.World.SlimeSpawner, -z);
            Game.Then("310");
            Assert.Equal(reacts, Items.Any(n => n == "Worm" || n == "Slime"));
        }
    }

    [Fact]
    public void TheZatKillsOnTheSecondHitWithinItsWindow()
    {
        var kinds = new Func<Component>[]
        {
            () => Put<GoauldGuard>(Scene.World.Goaulds[0], 40f), () => Put<SlimeMovement>(Slime, 40f),
            () => Put<CKLwormMovement>(Worm, 40f), () => Dummy,
        };
        foreach (Func<Component> kind in kinds)
        {
            foreach (var (gap, dies) in new[] { ("30", true), ("45", false) })
            {
                Game.Started();
                Component enemy = kind();
                Game.Then("");
                float health = Health(enemy);
                Hit(Scene.Player.ZatniktelBullet, enemy);
                Game.Then(gap);
                Hit(Scene.Player.ZatniktelBullet, enemy);
                Game.Then("");
                // A second zat hit 30 frames after the first kills, while one 45 frames later
                // leaves health as it was, so a single zat hit takes nothing.
                Assert.Equal(dies ? 0f : health, Health(enemy));
            }
        }
    }

    [Fact]
    public void TheBossFight()
    {
        Game.Started();
        Game.Travel(GATE.BaalAdress.ToArray());
        // 2.5 units from the boss room's centre, inside its trigger radius of 3.
        Scene.Player.transform.position = new Vector3(0f, 0f, -12.5f);
        Game.Then("", "");
        BOSS boss = Scene.World.GOAULDfold.transform.GetChild(0).GetComponent<BOSS>();
        Baal baal = boss.transform.GetChild(0).GetComponent<Baal>();
        Assert.True(baal.gameObject.activeSelf && boss.Close.activeSelf);
        Assert.True(Scene.Menu.theme.isPlaying);
        // The boss theme plays at volume 0.858.
        Assert.Equal(0.858f, Scene.Menu.theme.volume);
        Game.Then("30");
        Assert.True(baal.LivesCanvas.activeSelf);
        Assert.Contains(Physics.OverlapSphere(At, 10f, -1, QueryTriggerInteraction.Collide), c => c.CompareTag("ZatEnm") || c.CompareTag("StafEnm"));
        baal.transform.position = At + new Vector3(5f, 0f, 0f);
        float health = baal.Health;
        Hit(Scene.Player.P90Bullet, baal);
        Hit(Scene.Player.StaffBullet, baal);
        Game.Then("");
        Assert.Equal(health - 100f, baal.Health);
        baal.Health = 0f;
        Game.Then("");
        Assert.True(Gone(baal));
        Game.Then("");
        // Winning shows the win screen, opens the door, pauses the game and sets naquadah to
        // 10000.
        Assert.True(Scene.Player.UIwin.activeSelf && !boss.Close.activeSelf && PLmove.Paused);
        Assert.Equal(10000, PLmove.Naquadah);
        // Continue returns to play in the Goa'uld base, unpaused, at normal time scale.
        Assert.StartsWith("play | Goa'uld base ", Game.Then("continue"));
        Assert.Equal((false, 1f), (PLmove.Paused, Time.timeScale));
    }

    [Fact]
    public void BulletsFlyAndVanish()
    {
        Game.Started();
        // Turned 90 degrees about y and placed 5 units along x, so it flies back toward the player
        // along x while z holds.
        Transform shot = UnityEngine.Object.Instantiate(Scene.Player.P90Bullet, At + new Vector3(5f, 0f, 0f), Quaternion.Euler(0f, 90f, 0f), null).transform;
        Transform[] twins = { Game.Put(Scene.Player.P90Bullet, At).transform, Game.Put(Scene.Player.P90Bullet, At).transform };
        Game.Then("10");
        Assert.True(shot.position.x < At.x + 5f && Math.Abs(shot.position.z - At.z) < 0.01f, "along its back");
        Assert.False(Gone(twins[0]) || Gone(twins[1]), "it passes its sender and its own kind");
        // 76 frames in all are 1.52 seconds at FixedStep, past the bullets' 1.5-second lifetime.
        Game.Then("66");
        Assert.True(Gone(shot) && Gone(twins[0]));
        Transform onTarget = Game.Put(Scene.Player.P90Bullet, Dummy.transform.position).transform;
        Game.Then("");
        Assert.True(Gone(onTarget));
        Game.Travel(GATE.BaalAdress.ToArray());
        GameObject door = Scene.World.GOAULDfold.transform.GetChild(0).GetComponent<BOSS>().Close;
        door.SetActive(true);
        // A bullet placed on the shown wall-tagged door is gone a frame later, as one placed on
        // the dummy is.
        Transform onWall = Game.Put(Scene.Player.P90Bullet, door.transform.position).transform;
        Game.Then("");
        Assert.True(Gone(onWall));
    }

    [Fact]
    public void TheCameraFollowsThePlayer()
    {
        Game.Started("d 60", "a 40", "100");
        Vector3 eye = Camera.main.transform.position;
        Assert.True(Math.Abs(eye.x - At.x) < 0.1f && Math.Abs(eye.z - At.z) < 0.1f);
        Assert.Equal(17f, eye.y);
    }

    [Fact]
    public void TheDummyLogsItsHealth()
    {
        Game.Started();
        string printed = Game.Printed(() =>
        {
            foreach (GameObject bullet in new[] { Scene.Player.P90Bullet, Scene.Player.StaffBullet, Scene.Player.ZatniktelBullet, Scene.Player.ZatniktelBullet })
            {
                Hit(bullet, Dummy);
                Game.Then("");
            }
        });
        // From 100 health, the P90 leaves 90 and the staff 10, the first zat hit logs 10 again,
        // and the second logs KILL and 0.
        Assert.Equal(new[] { "90", "10", "10", "KILL", "0" }, printed.Split('\n', StringSplitOptions.RemoveEmptyEntries));
        Game.Run("start", "110");
        Scene.Player.transform.position = Dummy.transform.position;
        Game.Then("Fire1", "Fire1 50");
        // Two swings on the dummy cost 20 in all.
        Assert.Equal(100f - 20f, Health(Dummy), 1);
    }

    [Fact]
    public void TheKnifeHurtsOnlyWhileSwung()
    {
        Game.Started();
        Scene.Player.transform.position = Dummy.transform.position;
        // Standing on the dummy for 50 frames without a swing logs nothing.
        Assert.Equal("", Game.Printed(() => Game.Then("50")));
        Game.Then("Fire1 10", "");
        float health = Health(Dummy);
        Game.Then("50");
        // Once the swing ends, 50 more frames on the dummy cost nothing.
        Assert.Equal(health, Health(Dummy));
    }

    /// <summary>
    /// Gives each enemy kind its lives canvas, bar and sound; any other component throws
    /// ArgumentException with its name.
    /// </summary>
    static (GameObject canvas, UnityEngine.UI.Slider bar, AudioSource sound) Parts(Component enemy) => enemy switch
    {
        GoauldGuard g => (g.LivesCanvas, g.LivesBar, g.Foot1),
        SlimeMovement s => (s.LivesCanvas, s.LivesBar, s.SlimeSound),
        CKLwormMovement w => (w.LivesCanvas, w.LivesBar, w.WormSound),
        _ => throw new ArgumentException(enemy.name),
    };
}
