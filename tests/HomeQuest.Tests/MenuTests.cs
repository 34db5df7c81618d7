/*
 * Checks the menu buttons, movement, weapons, pause, HUD, damage and planet conditions by feeding
 * input lines through Game, then reading the PLmove statics, the player's components and the shown
 * text. Scene.Player is compared by reference to tell whether exit, restart or death rebuilt the
 * player. Tick starts a fresh game, sets defences and a condition as a gate trip would, and lets
 * time run until lives first change. Hit and ShootOnce place or fire bullets and read where they
 * stand.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu, the player, the HUD and the planet conditions.
public class MenuTests
{
    static Vector3 At => Scene.Player.transform.position;

    [Fact]
    public void StartShowsThePlayScreenAfterTheTransition()
    {
        // Until the transition ends, world actions are blocked.
        Game.Run("start");
        Assert.True(Scene.Menu.buttonClick.isPlaying);
        Assert.True(Scene.Player.Transitions.activeSelf);
        Assert.True(PLmove.NOworldACTION);
        Game.Then("110");
        Assert.True(Scene.Menu.UIplay.activeSelf);
        Assert.False(Scene.Menu.mainMenu.activeSelf);
        Assert.False(PLmove.Paused);
        Assert.False(PLmove.NOworldACTION);
        Assert.False(Scene.Player.Transitions.activeSelf);
    }

    [Fact]
    public void ExitRestartQuitAndTwitter()
    {
        Game.Started();
        PLmove.Naquadah = 50;
        PLmove.Lives = 40;
        PLmove.Weapon = 1;
        PLmove.Ammo = 5;
        PLmove first = Scene.Player;
        // The player object stays the same until the transition finishes; only after the next wait
        // does the menu return with a new player and default stats.
        Assert.Contains("transition", Game.Then("Cancel", "exit", "45"));
        Assert.Same(first, Scene.Player);
        Assert.StartsWith("menu ", Game.Then("10"));
        Assert.NotSame(first, Scene.Player);
        Assert.Equal((100f, 0, 0), (PLmove.Lives, PLmove.Naquadah, PLmove.Weapon));

        PLmove second = Scene.Player;
        // Restart is only checked once the win screen is shown, since buttons work only while
        // their screen is visible.
        second.UIwin.SetActive(true);
        Game.Then("restart");
        Assert.NotSame(second, Scene.Player);

        Assert.Contains("https://twitter.com/ExampleStudio", Game.Printed(() => Game.Then("twitter")));
        Game.Then("quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void AButtonClicksOnlyWhileItsScreenIsShownAndABadPointerIsIgnored()
    {
        Game.Started();
        PLmove first = Scene.Player;
        Vector3 pointer = Input.mousePosition;
        // During play, buttons of other screens do nothing, and a mouse line without numbers
        // leaves the pointer where it was.
        string printed = Game.Printed(() => Game.Then("continue", "start", "exit", "restart", "twitter", "interact", "mouse x y", "5"));
        Assert.StartsWith("play | SGC | Naq=0 ", Play.Show());
        Assert.Same(first, Scene.Player);
        Assert.DoesNotContain("Open", printed);
        Assert.Equal(pointer, Input.mousePosition);
        // On the pause screen, continue still leaves the game paused; the pause line toggles it
        // back to play.
        Assert.StartsWith("pause ", Game.Then("Cancel", "continue", "5"));
        Assert.StartsWith("play ", Game.Then("pause"));
    }

    [Fact]
    public void MoveAimAndFootsteps()
    {
        // Before start, holding d does not move the player from its start point, x 0 and z -6.
        Game.Run("d 25");
        Assert.Equal(-6f, At.z);
        Assert.Equal(0f, At.x);
        Game.Started("d 60");
        Assert.True(At.x > 2f);
        Assert.True(Scene.Player.Foot1.isPlaying && Scene.Player.Foot2.isPlaying);
        // The second line moves the pointer above the player on screen and waits 10.
        Game.Then("mouse 800 300", "mouse 400 600 10");
        Vector3 back = Scene.Player.transform.rotation * Vector3.back;
        Assert.True(back.z > 0.99f, "the back faces the pointer, above the player on screen");
        // While paused, held keys do not move the player.
        Game.Then("Cancel", "100");
        Vector3 before = At;
        Game.Then("a 25");
        Assert.True((At - before).magnitude < 0.01f);
    }

    [Fact]
    public void OppositeKeysFollowTheLastPressed()
    {
        Game.Started("w 20");
        float z = At.z;
        // With w still held, pressing s goes back, so the last pressed key wins.
        Game.Then("w s 40");
        Assert.True(At.z < z, "s pressed while w is held goes back");
        z = At.z;
        Game.Then("w 40");
        Assert.True(At.z > z, "releasing s goes forward again");
    }

    [Fact]
    public void KnifeSwingsAndGunsShootFromTheirBarrels()
    {
        Game.Started("Fire1");
        Assert.Equal(1, Scene.Player.Anim.GetInteger("KnifeState"));
        Assert.True(Scene.Player.Knife.gameObject.activeSelf);
        // Holding Fire1 ends the swing at state -1, and the next step returns it to 0.
        Game.Then("Fire1 25");
        Assert.Equal(-1, Scene.Player.Anim.GetInteger("KnifeState"));
        Game.Then("");
        Assert.Equal(0, Scene.Player.Anim.GetInteger("KnifeState"));

        PLmove.Weapon = 1;
        PLmove.Ammo = 10;
        Game.Then("Fire1");
        // Exactly one new bullet stands at the right barrel.
        Assert.Equal(1, Bullets("P90bullet", Scene.Player.BulletROut));
        Assert.True(Scene.Player.P90shoot.isPlaying);
        Assert.Equal(9, PLmove.Ammo);
        // Holding for 20 fires three more rounds, from 9 to 6.
        Game.Then("Fire1 20");
        Assert.Equal(6, PLmove.Ammo);
        Assert.True(Scene.Player.P90.gameObject.activeSelf && !Scene.Player.Knife.gameObject.activeSelf);
        // The icons are indexed by weapon, so child 1 is the P90's.
        Assert.Equal(new[] { false, true, false, false }, Enumerable.Range(0, 4).Select(i => Scene.Player.WeapIconFold.transform.GetChild(i).gameObject.activeSelf));

        PLmove.Weapon = 2;
        Game.Then("");
        // The Zat alternates barrels: right, then left.
        Assert.Equal(Scene.Player.BulletROut, ShootOnce("ZatBullet"));
        Assert.Equal(Scene.Player.BulletLOut, ShootOnce("ZatBullet"));

        PLmove.Weapon = 3;
        PLmove.Ammo = 20;
        Game.Then("", "Fire1 26");
        Assert.Equal(19, PLmove.Ammo);
        // Near this point EnemyClose is set and the staff spends no ammo.
        Scene.Player.transform.position = new Vector3(-4f, 0f, -4.5f);
        Game.Then("Fire1 60");
        Assert.Equal(19, PLmove.Ammo);
        Assert.True(Scene.Player.Anim.GetBool("EnemyClose"));
    }

    [Fact]
    public void AmmoRunningOutFallsBackToTheKnifeButTheStaffHolds()
    {
        // For the P90 and the Zat, firing the last round drops back to the knife with 0 ammo.
        foreach (int weapon in new[] { 1, 2 })
        {
            Game.Started();
            PLmove.Weapon = weapon;
            PLmove.Ammo = 1;
            Game.Then("Fire1 20");
            Assert.Equal((0, 0), (PLmove.Weapon, PLmove.Ammo));
        }
        Game.Started();
        PLmove.Weapon = 3;
        PLmove.Ammo = 0;
        Game.Then("Fire1 30");
        Assert.Equal(3, PLmove.Weapon);
        Assert.True(Scene.Player.Anim.GetBool("EnemyClose"));
    }

    [Fact]
    public void Pause()
    {
        Game.Run("Cancel");
        // Only checks that Cancel before start does not both pause and show the pause menu.
        Assert.False(PLmove.Paused && Scene.Menu.Pause.activeSelf);
        Assert.Contains("pause", Game.Started("Cancel"));
        Vector3 before = At;
        Game.Then("d 20");
        Assert.Equal(before, At);
        Assert.StartsWith("play ", Game.Then("Cancel"));
        Assert.StartsWith("pause ", Game.Then("pause"));
        Assert.StartsWith("play ", Game.Then("pause"));
    }

    [Fact]
    public void HudRedrawsAndBoughtItemsTurnWhite()
    {
        Game.Started();
        (PLmove.Naquadah, PLmove.Lives, PLmove.Ammo) = (12, 33.337f, 7);
        PLmove.Flashlight = PLmove.ToxicAirDefende = PLmove.BeesDamageDefence = PLmove.ColdDamageDefence = PLmove.HeatDamageDefence = true;
        Assert.Contains("Naq=12 LivesT=33.34 AmmoT=7", Game.Then(""));
        Assert.All(new[] { Scene.Player.FlashText, Scene.Player.OxMaskText, Scene.Player.BeeMaskText, Scene.Player.JacketText, Scene.Player.FireSuitText },
            text => Assert.Equal(Color.white, text.color));
    }

    [Fact]
    public void EnemyBulletsHitAndDeathReloads()
    {
        Game.Started();
        Hit("StaffBullet");
        // A staff bullet takes 5, the first Zat hit takes nothing, and the second takes 25 (95 to
        // 70).
        Assert.Equal(95f, PLmove.Lives);
        Hit("ZatBullet");
        Assert.Equal(95f, PLmove.Lives);
        Hit("ZatBullet");
        Assert.Equal(70f, PLmove.Lives);
        PLmove first = Scene.Player;
        PLmove.Lives = 0;
        // At 0 lives a transition starts and ends with a new player.
        Assert.Contains("transition", Game.Then("55"));
        Assert.NotSame(first, Scene.Player);
    }

    [Fact]
    public void GateTripSetsThePlanetsCondition()
    {
        Game.Started();
        // The second symbol, 3, sets condition 3, shown as toxic air.
        Game.Travel(3, 2, 3, 4, 5, 6, 7);
        Assert.Equal("Toxic air", Scene.Player.Con2.text);
        Game.Then("250");
        Assert.Equal(99f, PLmove.Lives);
        PLmove.ToxicAirDefende = true;
        // With the mask on, another wait costs no more lives.
        Game.Then("250");
        Assert.Equal(99f, PLmove.Lives);
        // Second symbol 13 gives darkness, and the light is turned off.
        Game.Travel(3, 13, 3, 4, 5, 6, 7);
        Assert.Equal(("Darknes", ""), (Scene.Player.Con1.text, Scene.Player.Con2.text));
        Assert.False(Scene.Player.Light.activeSelf);
    }

    [Fact]
    public void ConditionTable()
    {
        // Conditions that no item prevents.
        foreach (int condition in new[] { 9, 11, 12, 15, 23, 24, 25, 26 })
        {
            // Each of these conditions still changes lives with all four defences on.
            Assert.True(Tick(condition, true, true, true, true) < 100f, "condition " + condition);
        }
        // Each defence against its own damage only: toxic air, heat, cold, bees.
        for (int own = 0; own < 4; own++)
        {
            // Conditions 2 to 5 each match one defence: toxic air, heat, cold and bees.
            int condition = own + 2;
            bool[] onlyOwn = Enumerable.Range(0, 4).Select(i => i == own).ToArray();
            Assert.Equal(100f, Tick(condition, onlyOwn));
            Assert.True(Tick(condition, onlyOwn.Select(b => !b).ToArray()) < 100f, "condition " + condition);
        }
        // A negative tick heals.
        Assert.Equal(101f, Tick(21));
        // Condition 21 heals by 1 on its first tick, and condition 22 by 0.4.
        Assert.Equal(100.4f, Tick(22));
    }

    // Lives after the condition's first tick that changes them (at most 300 s), with these defences: toxic air, heat, cold, bees.
    static float Tick(int condition, params bool[] defences)
    {
        Game.Started();
        // Missing defences are padded with false, so Tick(21) runs with none.
        defences = defences.Concat(new bool[4]).ToArray();
        (PLmove.ToxicAirDefende, PLmove.HeatDamageDefence, PLmove.ColdDamageDefence, PLmove.BeesDamageDefence) = (defences[0], defences[1], defences[2], defences[3]);
        PLmove.ContitionNOW = condition;
        // Applies the condition on the next steps, as a gate trip does.
        PLmove.ConditionCallFromGoTHRgate = true;
        // Time runs ten times faster, so slow ticks land within the loop.
        Time.timeScale = 10f;
        // Stops at the first step where lives differ from 100.
        for (int second = 0; second <= 300 && PLmove.Lives == 100f; second++)
        {
            Game.Then("5");
        }
        return PLmove.Lives;
    }

    static void Hit(string bullet)
    {
        // Reads the bullet prefab from the GoauldGuard field named by bullet on the first Goa'uld,
        // places it on the player, and runs one step for it to hit.
        Game.Put((GameObject)typeof(GoauldGuard).GetField(bullet).GetValue(Scene.World.Goaulds[0].GetComponent<GoauldGuard>()), At);
        Game.Then("");
    }

    // Holds Fire1 until one shot leaves, and tells at which barrel it stands.
    static Transform ShootOnce(string tag)
    {
        int ammo = PLmove.Ammo;
        while (PLmove.Ammo == ammo)
        {
            Game.Then("Fire1");
        }
        // Single fails if a bullet stands at both barrels or at neither.
        return new[] { Scene.Player.BulletROut, Scene.Player.BulletLOut }.Single(barrel => Bullets(tag, barrel) == 1);
    }

    /// <summary>
    /// Counts colliders of that tag within 0.05 of the point, on all layers and triggers included.
    /// </summary>
    static int Bullets(string tag, Transform at) =>
        Physics.OverlapSphere(at.position, 0.05f, -1, QueryTriggerInteraction.Collide).Count(c => c.CompareTag(tag));
}
