/*
 * Drives the game through Game.Run, Started and Then with input lines, then checks the static
 * state of GATE, SPAWNER, PLmove and ChangeGround, along with the objects in the current area.
 * Game.Travel writes an address straight into the gate and walks into the wormhole, so most tests
 * skip the dial screen; DialTheGate types letters instead. Run and Started put the scripts' static
 * fields back to their saved values and rebuild the scene before each test. Random is seeded with
 * 7, so spawns, offers and loot repeat from run to run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The stargate, gate travel, Baal's address, planets, chests, the shop and pickups.
public class GateTests
{
    /// <summary>
    /// Typed on the dial, these letters give 20, 15, 2, 1, 19, 5, 24, each letter's place in the
    /// alphabet. That is the address the trips back to the SGC use.
    /// </summary>
    static readonly string[] toBase = { "t", "o", "b", "a", "s", "e", "x" };
    /// <summary>
    /// The interact prompt, which DialTheGate expects to be shown once the player has walked to the
    /// gate.
    /// </summary>
    static GameObject Prompt => Scene.Panel.IntertButton;
    /// <summary>
    /// Reads children 1 to 7 of KeyArray, skipping child 0, as the seven dialed symbols; a slot
    /// with nothing dialed reads 0.
    /// </summary>
    static int[] Slots => Enumerable.Range(1, 7).Select(i => Scene.Dial.KeyArray.GetChild(i).GetComponent<KeyShow>().Key).ToArray();
    /// <summary>
    /// A dialed symbol's keyboard button is hidden, and BackSp or Cancel shows it again.
    /// </summary>
    static bool Key(int symbol) => Scene.Dial.Keyboard.GetChild(symbol).gameObject.activeSelf;

    /// <summary>
    /// The UI row is read from children 1 to 7, so its order must match BaalAdress symbol by
    /// symbol.
    /// </summary>
    [Fact]
    public void GateDrawsSevenDifferentSymbolsForBaalsAddress()
    {
        Game.Run("");
        Assert.Equal(7, GATE.BaalAdress.Distinct().Count());
        Assert.All(GATE.BaalAdress, key => Assert.InRange(key, 1, 26));
        Assert.Equal(GATE.BaalAdress, Enumerable.Range(1, 7).Select(i => Scene.Gate.BaalAdressUI.GetChild(i).GetComponent<KeyShow>().Key));
    }

    [Fact]
    public void DialTheGate()
    {
        // Walking right, then up, brings the player to the gate; Jump opens the dial, and its
        // shown text contains "play dial".
        Game.Started("d 35", "w 30");
        Assert.True(Prompt.activeSelf);
        Assert.Contains("play dial", Game.Then("Jump", ""));
        // The second t is ignored because its key is already hidden, so the slots read 20, 15
        // rather than 20, 20, 15.
        Game.Then("t", "", "t", "o");
        Assert.False(Prompt.activeSelf);
        Assert.Equal(new[] { 20, 15, 0, 0, 0, 0, 0 }, Slots);
        Assert.False(Key(20));
        // BackSp empties the last filled slot and shows that symbol's key again.
        Game.Then("BackSp");
        Assert.Equal(new[] { 20, 0, 0, 0, 0, 0, 0 }, Slots);
        Assert.True(Key(15));
        Game.Then("Cancel");
        Assert.False(Scene.Dial.gameObject.activeSelf);
        Assert.True(Key(20));
        Assert.Equal(-1, GATE.Adress[0]);
        // BackSp on an empty dial closes it, just as Cancel does.
        Game.Then("Jump", "", "BackSp");
        Assert.False(Scene.Dial.gameObject.activeSelf);
        // Seven letters and then Jump dial the gate, which opens the wormhole and leaves the typed
        // symbols in Adress.
        Game.Then(new[] { "Jump", "" }.Concat(toBase).Append("Jump").Append("").ToArray());
        Assert.False(Scene.Dial.gameObject.activeSelf);
        Assert.True(GATE.ON && GATE.Wormhole.activeSelf && GATE.OpenParticles.isPlaying && Scene.Gate.OnSound.isPlaying);
        Assert.Equal(new[] { 20, 15, 2, 1, 19, 5, 24 }, GATE.Adress);
    }

    [Fact]
    public void GoThroughTheGateToAPlanetAndBackToTheSGC()
    {
        // Dials a to g, which is 1 to 7.
        Game.Started("d 35", "w 30", "Jump", "", "a", "b", "c", "d", "e", "f", "g", "Jump");
        // A player bullet placed in the wormhole must not start a trip; only the player walking in
        // does.
        Game.Put(Scene.Player.P90Bullet, GATE.Wormhole.transform.position);
        Assert.DoesNotContain("transition", Game.Then(""));
        Assert.Contains("transition", Game.Then("a 25", "w 15", "50"));
        Assert.Contains("planet", Game.Then("50"));
        Assert.False(GATE.ON || GATE.Wormhole.activeSelf);
        Assert.True(GATE.CloseParticles.isPlaying);
        // The eight objects are the kinds listed in PlanetsAreMadeFromTheMapOncePerChunk.
        Assert.Equal(8, Game.Area.childCount);
        // Travelling to the base address brings back the SGC and empties the area.
        Game.Travel(20, 15, 2, 1, 19, 5, 24);
        Assert.True(Scene.World.SGCfold.activeSelf);
        Assert.Equal(0, Game.Area.childCount);
    }

    /// <summary>
    /// Each of the seven symbols sets one value: the first sets GroundInfo, the second
    /// ContitionNOW, and the third to seventh the five SPAWNER keys, as the 1 to 7 trip shows.
    /// </summary>
    [Fact]
    public void TheAddressRead()
    {
        Game.Started();
        Game.Travel(1, 2, 3, 4, 5, 6, 7);
        Assert.Equal((1, 2), (ChangeGround.GroundInfo, PLmove.ContitionNOW));
        Assert.Equal((3, 4, 5, 6, 7), (SPAWNER.KEYnumber, SPAWNER.LevelOfGoauldPowerKEY, SPAWNER.ChestGoodsKEY, SPAWNER.NPCspawnChanceKEY, SPAWNER.SlimeSpawnerTimerKEY));
        Game.Travel(20, 15, 2, 1, 19, 5, 24);
        // The base address gives KEYnumber 0, ToBase 1 and condition 13.
        Assert.Equal((0, 1, 13), (SPAWNER.KEYnumber, SPAWNER.ToBase, PLmove.ContitionNOW));
        // Baal's address is made equal to the base address. Baal's then wins: ToBase becomes -1
        // and the Goa'uld world shows instead of the SGC.
        new[] { 20, 15, 2, 1, 19, 5, 24 }.CopyTo(GATE.BaalAdress, 0);
        Game.Travel(20, 15, 2, 1, 19, 5, 24);
        Assert.Equal((0, -1), (SPAWNER.KEYnumber, SPAWNER.ToBase));
        Assert.True(Scene.World.GOAULDfold.activeSelf && !Scene.World.SGCfold.activeSelf);
    }

    [Fact]
    public void ChestsRevealBaalsAddressAndLeadToTheBase()
    {
        Game.Started();
        // Each trip rebuilds the area, so every pass finds exactly one chest again.
        for (int found = 1; found <= 2; found++)
        {
            Game.Travel(1, 1, 1, 1, 1, 1, 1);
            Transform chest = Game.Items.Single(t => t.name == "Chest");
            // Standing 1.2 units to the right is close enough for Jump to open the chest, as the
            // other tests also rely on.
            Scene.Player.transform.position = chest.position + new Vector3(1.2f, 0f, 0f);
            Game.Then("", "Jump");
            Assert.True(chest.GetComponent<CHESTscript>().OpenChest.isPlaying);
            Assert.Equal(found, GATE.BaalAdressPROG);
            // The shown text lists as many leading symbols of Baal's address as have been found:
            // one, then two.
            Assert.Contains("baal " + string.Join(" ", GATE.BaalAdress.Take(found)), Game.Then("100"));
            Assert.Null(Game.Items.FirstOrDefault(t => t.name == "Chest"));
        }
        // The full address works even though only two symbols were revealed.
        Game.Travel(GATE.BaalAdress.ToArray());
        Assert.True(Scene.World.GOAULDfold.activeSelf);
    }

    [Fact]
    public void PlanetsAreMadeFromTheMapOncePerChunk()
    {
        Game.Started();
        // The third symbol, 5, picks Decorations[4], and the fourth, 4, picks SLimeColor[3], as
        // the asserts below check.
        Game.Travel(1, 1, 5, 4, 1, 1, 1);
        var names = new[] { "Grass", "Flower", "Tree", "Stone", "Guard", "SlimeSpawner", "Chest", "NPC" };
        Assert.Equal(names.OrderBy(n => n), Game.Items.Select(t => t.name).OrderBy(n => n));
        Assert.Equal(Scene.World.Decorations[4].GrassTint, Scene.World.GrassM.color);
        Assert.Equal(Scene.World.Decorations[4].StoneTint, Scene.World.StoneM.color);
        Assert.Equal(Scene.World.SLimeColor[3], Scene.World.SlimeM.color);
        // Moving to x = 100 makes a second chunk with its own eight objects beyond x = 50.
        Scene.Player.transform.position = new Vector3(100f, 0f, 0f);
        Game.Then("", "");
        Assert.Equal(16, Game.Area.childCount);
        Assert.Equal(8, Game.Items.Count(t => t.position.x > 50f));
        // A further step adds nothing, so each chunk is filled only once.
        Game.Then("");
        Assert.Equal(16, Game.Area.childCount);
    }

    [Fact]
    public void GroundRanges()
    {
        Game.Started();
        ChangeGround floor = Scene.Roots.Single(t => t.name == "Ground").GetComponent<ChangeGround>();
        // The sprite follows the range and the colour follows the place within it. For example, 18
        // is the ninth value of 10 to 18, so it gives sprite 1 and colour 8. Values 0 and 27,
        // outside 1 to 26, fall to sprite 3 with colour 9.
        foreach (var (info, sprite, colour) in new[] { (1, 0, 0), (9, 0, 8), (10, 1, 0), (18, 1, 8), (19, 2, 0), (26, 2, 7), (0, 3, 9), (27, 3, 9) })
        {
            ChangeGround.GroundInfo = info;
            // SetGround asks for a redraw, which the empty step then applies.
            ChangeGround.SetGround = true;
            Game.Then("");
            Assert.Equal(floor.GroundSprites[sprite], floor.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite);
            Assert.Equal(floor.GroundColors[colour], floor.GetComponent<Renderer>().material.color);
        }
    }

    [Fact]
    public void ChestLootRangesAgainstTheKey()
    {
        Game.Started();
        // Set first because the asserts expect goods, not a symbol, from each chest opened here.
        GATE.GotBaalSymHere = true;
        var loot = new[] { "Naq", "Heart", "P90", "Zat", "Staff" };
        // The key widens the pool in loot order: up to 11 only Naq drops, 15 adds Heart, 20 adds
        // P90, 22 adds Zat and 26 adds Staff.
        foreach (var (key, kinds) in new[] { (0, 1), (11, 1), (15, 2), (20, 3), (22, 4), (26, 5) })
        {
            SPAWNER.ChestGoodsKEY = key;
            var seen = new HashSet<string>();
            // Forty openings per key are enough, with seed 7, for every allowed kind to drop.
            for (int i = 0; i < 40; i++)
            {
                Vector3 at = Scene.Player.transform.position + new Vector3(1.2f, 0f, 0f);
                GameObject chest = Game.Put(Scene.World.Chest, at);
                Game.Then("", "Jump");
                Transform[] drops = Game.Items.Where(t => t.position.Equals(at) && loot.Contains(t.name)).ToArray();
                // Drops stand at the chest's own position; Naquadah comes as five pieces and every
                // other kind as two.
                Assert.Equal(drops[0].name == "Naq" ? 5 : 2, drops.Length);
                seen.Add(drops[0].name);
                Array.ForEach(drops, d => UnityEngine.Object.Destroy(d.gameObject));
                // The chest leaves the area during this wait.
                Game.Then("60");
                Assert.True(chest.transform.parent == null, "the chest is gone");
            }
            Assert.Equal(loot.Take(kinds), seen.OrderBy(n => Array.IndexOf(loot, n)));
        }
    }

    [Fact]
    public void BuyFromTheTrader()
    {
        // Keys are the trader's text exactly as shown, extra spaces included. The checks expect
        // the sums from buying twice: a P90 gives 100 ammo each time, so 200.
        var offers = new Dictionary<string, (int price, Func<bool> given)>
        {
            ["Buy:   Flashlight"] = (100, () => PLmove.Flashlight),
            ["Buy: Oxygen mask"] = (200, () => PLmove.ToxicAirDefende),
            ["Buy: Bee mask"] = (150, () => PLmove.BeesDamageDefence),
            ["Buy: Jacket"] = (120, () => PLmove.ColdDamageDefence),
            ["Buy: Fire suit"] = (120, () => PLmove.HeatDamageDefence),
            ["Buy: P90 /+100ammo"] = (50, () => (PLmove.Weapon, PLmove.Ammo) == (1, 200)),
            ["Buy: Zat'nik'tel /+10ammo"] = (100, () => (PLmove.Weapon, PLmove.Ammo) == (2, 20)),
            ["Buy: StaffWeapon /+20ammo"] = (50, () => (PLmove.Weapon, PLmove.Ammo) == (3, 40)),
            ["Buy: 20+ Hearts"] = (20, () => PLmove.Lives == 140f),
        };
        Game.Started();
        var seen = new HashSet<string>();
        // Each trader shows one offer, so traders keep being placed until every offer has been
        // seen.
        while (seen.Count < offers.Count)
        {
            (PLmove.Naquadah, PLmove.Lives, PLmove.Weapon, PLmove.Ammo) = (1000, 100f, 0, 0);
            PLmove.Flashlight = PLmove.ToxicAirDefende = PLmove.BeesDamageDefence = PLmove.ColdDamageDefence = PLmove.HeatDamageDefence = false;
            NPC trader = Game.Put(Scene.World.NPC, Scene.Player.transform.position + new Vector3(1.2f, 0f, 0f)).GetComponent<NPC>();
            // Two interactions in a row: offers costing up to 100, except the flashlight, are
            // bought twice and charged twice. For example, the Zat costs 100 and leaves 1000 - 200
            // = 800.
            Game.Then("", "Jump", "", "Jump");
            var (price, given) = offers[trader.Text.text];
            bool again = price <= 100 && !trader.Text.text.Contains("Flashlight");
            Assert.Equal(price.ToString(), trader.Value.text);
            Assert.Equal(1000 - price * (again ? 2 : 1), PLmove.Naquadah);
            Assert.True(given() && trader.Sound_Buy.isPlaying && !trader.Sound_NoMoney.isPlaying, trader.Text.text);
            seen.Add(trader.Text.text);
            UnityEngine.Object.Destroy(trader.gameObject);
        }
    }

    [Fact]
    public void NotEnoughNaquadahOnlyPlaysTheSound()
    {
        Game.Started();
        // With 10 Naquadah, below the cheapest price of 20, every offer fails; thirty traders
        // cover the random offers.
        for (int i = 0; i < 30; i++)
        {
            (PLmove.Naquadah, PLmove.Lives, PLmove.Weapon, PLmove.Ammo) = (10, 100f, 0, 0);
            NPC trader = Game.Put(Scene.World.NPC, Scene.Player.transform.position + new Vector3(1.2f, 0f, 0f)).GetComponent<NPC>();
            Game.Then("", "Jump");
            Assert.Equal((10, 100f, 0, 0), (PLmove.Naquadah, PLmove.Lives, PLmove.Weapon, PLmove.Ammo));
            Assert.False(PLmove.Flashlight || PLmove.ToxicAirDefende || PLmove.BeesDamageDefence || PLmove.ColdDamageDefence || PLmove.HeatDamageDefence);
            Assert.True(trader.Sound_NoMoney.isPlaying && !trader.Sound_Buy.isPlaying);
            UnityEngine.Object.Destroy(trader.gameObject);
        }
    }

    [Fact]
    public void PickUpNaquadahHeartsAmmoAndWeapons()
    {
        Game.Started();
        Vector3 at = Scene.Player.transform.position;
        Game.Put(Scene.World.Chest.GetComponent<CHESTscript>().Naq, at);
        Game.Put(Scene.World.Chest.GetComponent<CHESTscript>().Heart, at);
        Game.Then("");
        // Starting from 0 Naquadah and 100 lives, the Naq pickup adds 10 and the heart adds 10
        // lives.
        Assert.Equal((10, 110f), (PLmove.Naquadah, PLmove.Lives));
        (PLmove.Weapon, PLmove.Ammo) = (1, 5);
        Game.Put(Scene.World.Chest.GetComponent<CHESTscript>().P90, at);
        Game.Put(Scene.World.Chest.GetComponent<CHESTscript>().Zat, at);
        Game.Then("");
        // The P90 pickup matches the weapon held, so it is taken at once and adds 100 ammo (5 to
        // 105); the Zat stays on the ground.
        Assert.Equal((1, 105), (PLmove.Weapon, PLmove.Ammo));
        Assert.True(Scene.Player.PickItem.isPlaying);
        Game.Then("Jump");
        // Jump takes the Zat, and its ammo is set to 10 rather than added.
        Assert.Equal((2, 10), (PLmove.Weapon, PLmove.Ammo));
        Game.Then("");
        Assert.Empty(Game.Items);
    }
}
