// The stand-in for the Unity scene and prefabs that the scripts expect: built in code, as the editor would hold it,
// with blank objects for models and art.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// HUD texts with exactly this colour count as not yet bought, so Play.Show leaves them out;
    /// Build gives the five item texts this colour.
    /// </summary>
    public static readonly Color Grey = new Color(0.5f, 0.5f, 0.5f);
    /// <summary>
    /// Every object made with no parent lands here, and Play.Show walks these roots to find the
    /// interact prompts; Build clears the list on each run.
    /// </summary>
    public static readonly List<Transform> Roots = new List<Transform>();
    public static MainTITLE Menu;
    public static PLmove Player;
    public static GATE Gate;
    public static WriteADRESS Dial;
    public static Interract Panel;
    public static SPAWNER World;
    /// <summary>
    /// Keyed by field name: Fill hands the same prefab to any script whose public field has that
    /// name and a matching type, so one prefab can sit under two keys (Naq and NaqO) to serve
    /// fields of either name.
    /// </summary>
    static readonly Dictionary<string, Object> shared = new Dictionary<string, Object>();
    /// <summary>
    /// Kept inactive, so every template under it is inactive in the hierarchy and Engine.Live never
    /// starts or updates it.
    /// </summary>
    static Transform prefabs;
    /// <summary>
    /// Animation event method names with their periods, given to Animator.AddEvent for both guard
    /// kinds and Baal.
    /// </summary>
    static readonly (string, float)[] guardEvents = { ("Movement", 0.5f), ("ShootSTAFF", 0.25f), ("ShootZAT", 0.25f), ("Play1foot", 0.5f), ("Play2foot", 0.5f) };

    public static void Build()
    {
        // Build runs again on each Engine.Start, so without these clears the roots and shared
        // prefabs of the previous game would be kept.
        Roots.Clear();
        shared.Clear();
        prefabs = Obj("Prefabs").transform;
        prefabs.gameObject.SetActive(false);
        Obj("EventSystem").AddComponent<EventSystem>();

        // What the scripts drop or fire.
        shared["part"] = Obj("Particle", prefabs).AddComponent<ParticleSystem>();
        // The enemies' bullets aim at the Player tag and pass the Enemy tag, with speed -30 where
        // the player's bullets have 40.
        shared["StaffBullet"] = Bullet("StafEnm", "Player", "Enemy", -30f);
        shared["ZatBullet"] = Bullet("ZatEnm", "Player", "Enemy", -30f);
        // Both keys name one prefab.
        shared["NaqO"] = shared["Naq"] = Pickup("Naq", true);
        shared["LivesO"] = shared["Heart"] = Pickup("Heart", false);
        shared["P90"] = Item("P90", 1);
        shared["ZatO"] = shared["Zat"] = Item("Zat", 2);
        shared["StaffO"] = shared["Staff"] = Item("Staff", 3);

        // Main menu and HUD.
        Menu = Obj("Menu").AddComponent<MainTITLE>();
        // Set before Fill, which skips fields that are already set, so the main menu stays shown
        // while the other menu screens Fill makes start hidden.
        Menu.mainMenu = Obj("MainMenu", Menu.transform);
        Fill(Menu);

        // The player.
        GameObject body = Solid(Obj("Player", null, 0f, -6f), 0.5f, false, 5f);
        body.tag = "Player";
        body.layer = 17;
        Player = body.AddComponent<PLmove>();
        Player.MovementSpeed = 3f;
        Player.Anim = body.AddComponent<Animator>();
        // The player's Animator gets a single PlayHit event, at period 0.5.
        Player.Anim.AddEvent("PlayHit", 0.5f);
        Player.UIplay = Menu.UIplay;
        Player.UIpause = Menu.Pause;
        // The player's three bullet kinds aim at the Enemy tag, pass the Player tag and fly at 40.
        Player.P90Bullet = Bullet("P90bullet", "Enemy", "Player", 40f);
        Player.ZatniktelBullet = Bullet("ZatBullet", "Enemy", "Player", 40f);
        Player.StaffBullet = Bullet("StaffBullet", "Enemy", "Player", 40f);
        Player.BulletLOut = Obj("BulletLOut", body.transform, -0.3f, -0.8f).transform;
        Player.BulletROut = Obj("BulletROut", body.transform, 0.3f, -0.8f).transform;
        Player.Knife = Model(body.transform, "Knife", "knife");
        // The knife's clip: its collider reaches out only while the knife swings.
        Collider blade = Player.Knife.GetComponent<Collider>();
        blade.enabled = false;
        // Any KnifeState value other than 0 turns the blade on, and 0 turns it off again, so the
        // collider lives only between the two parameter sets; other parameter names are ignored.
        Player.Anim.ParameterSet = (name, value) =>
        {
            if (name == "KnifeState")
            {
                blade.enabled = (int)value != 0;
            }
        };
        Player.Staff = Model(body.transform, "Staff", "StaffHit");
        Player.WeapIconFold = Obj("WeaponIcons", Menu.UIplay.transform);
        foreach (string icon in new[] { "Knife", "P90", "Zat", "Staff" })
        {
            Obj(icon, Player.WeapIconFold.transform);
        }
        foreach (string text in new[] { "Naq", "LivesT", "AmmoT", "Con1", "Con2", "FlashText", "OxMaskText", "BeeMaskText", "JacketText", "FireSuitText" })
        {
            // Each listed name must be a public PLmove field, else GetField gives null and
            // SetValue throws; each text sits under UIplay, so Play.Show lists it with the HUD.
            typeof(PLmove).GetField(text).SetValue(Player, Obj(text, Menu.UIplay.transform).AddComponent<TextMeshProUGUI>());
        }
        string[] items = { "Flashlight", "OxygenMask", "BeeMask", "Jacket", "FireSuit" };
        // Zip pairs the five texts with the five item names in order, FlashText with Flashlight
        // and so on.
        foreach (var (text, item) in new[] { Player.FlashText, Player.OxMaskText, Player.BeeMaskText, Player.JacketText, Player.FireSuitText }.Zip(items))
        {
            text.text = item;
            text.color = Grey;
        }
        // Run after the explicit assignments, so it only fills what is still null.
        Fill(Player);
        // Fill hides fresh GameObjects, so the light is switched on here.
        Player.Light.SetActive(true);

        // Camera at height 17, turned 90 degrees about x; TheCameraFollowsThePlayer expects that
        // height.
        GameObject eye = Obj("Main Camera");
        eye.tag = "MainCamera";
        eye.transform.localPosition = new Vector3(0f, 17f, -6f);
        eye.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
        eye.AddComponent<Camera>();
        eye.AddComponent<CameraMov>().Follow = body.transform;

        // The SGC with its target dummy, and the Goa'uld base with the boss room and Baal.
        GameObject sgc = Obj("SGC");
        // Must stay the first child of the SGC, since the tests reach the dummy as SGCfold child
        // 0.
        GameObject dummy = Solid(Obj("TargetDummy", sgc.transform, -4f, -3f), 0.5f, false);
        dummy.tag = "Enemy";
        dummy.layer = 18;
        dummy.AddComponent<EnemyDamage>();
        GameObject goauld = Obj("GoauldBase");
        // The room is GoauldBase's first child and Baal its first child, the indices the boss
        // tests use; its trigger radius 3 around z -15 is what a player at z -12.5 stands inside.
        GameObject room = Solid(Obj("BossRoom", goauld.transform, 0f, -15f), 3f, true);
        GameObject baal = Enemy("Baal", room.transform, 0.6f, guardEvents);
        baal.SetActive(false);
        // Models comes before Fill, so the body, zat and staff keep child indices 0 to 2 and
        // Fill's extra children follow them.
        Models(baal);
        Fill(baal.AddComponent<Baal>()).speed = 3f;
        BOSS boss = room.AddComponent<BOSS>();
        // One Win screen, created under the menu, serves both the boss and the player;
        // Fill(Player) gave PLmove a hidden child for this field earlier, which this assignment
        // replaces.
        boss.UIwin = Player.UIwin = Obj("Win", Menu.transform);
        boss.UIwin.SetActive(false);
        Fill(boss);
        // Close was made hidden by Fill; here it gets a solid collider of radius 1 and the wall
        // tag, 3 units along z inside the room.
        Solid(boss.Close, 1f, false).tag = "wall";
        boss.Close.transform.localPosition = new Vector3(0f, 0f, 3f);

        // The world: SPAWNER, before the stargate.
        World = Obj("World").AddComponent<SPAWNER>();
        Obj("Area_", World.transform);
        Obj("Area_", World.transform);
        World.SGCfold = sgc;
        World.GOAULDfold = goauld;
        // Eight colours stepping red up and green down, e.g. i = 2 gives (0.25, 0.75, 0.5); Map
        // uses them for its eight pixels.
        World.MapColoring = Enumerable.Range(0, 8).Select(i => new Color(i / 8f, 1f - i / 8f, 0.5f)).ToArray();
        World.maps = new[] { Map(World.MapColoring) };
        World.GrassM = new Material();
        World.FlowerM = new Material();
        World.TreeM = new Material();
        World.StoneM = new Material();
        World.SlimeM = new Material();
        // 26 packs, one per Tint index, each naming prefab 0 of every decoration kind, with tints
        // shifted by 0, 0.25, 0.5 and 0.75 so each kind differs.
        World.Decorations = Enumerable.Range(0, 26).Select(i => new DecorationPack
        {
            Grass = new[] { 0 }, Flowers = new[] { 0 }, Trees = new[] { 0 }, Stone = new[] { 0 },
            GrassTint = Tint(i, 0f), FlowersTint = Tint(i, 0.25f), LeavesTint = Tint(i, 0.5f), StoneTint = Tint(i, 0.75f),
        }).ToArray();
        World.SLimeColor = Enumerable.Range(0, 26).Select(i => Tint(i, 0.1f)).ToArray();
        World.GrassOB = new[] { Decoration("Grass", World.GrassM) };
        World.FlowerOB = new[] { Decoration("Flower", World.FlowerM) };
        World.TreeOB = new[] { Decoration("Tree", World.TreeM) };
        World.StoneOB = new[] { Decoration("Stone", World.StoneM) };
        World.DebugNothingGM = Obj("Nothing", prefabs);
        // Two guard kinds, 2000 health at speed 2 and 4000 at speed 3; the tests use the first.
        World.Goaulds = new[] { Guard("Guard", 2000f, 2f), Guard("StrongGuard", 4000f, 3f) };
        World.Chest = Solid(Obj("Chest", prefabs), 1f, true);
        Fill(World.Chest.AddComponent<CHESTscript>());
        World.NPC = Solid(Obj("NPC", prefabs), 1f, true);
        NPC seller = World.NPC.AddComponent<NPC>();
        // Starts hidden; Play.Show prints any shown object named IntertButton as a prompt, with
        // its shown texts.
        seller.IntertButton = Obj("IntertButton", World.NPC.transform);
        seller.IntertButton.SetActive(false);
        Transform offer = Obj("Offer", seller.IntertButton.transform).transform;
        Obj("Sold", seller.IntertButton.transform).SetActive(false);
        // Text and Value are set before Fill, so Fill leaves them alone.
        seller.Text = Obj("Offer", offer).AddComponent<TextMeshProUGUI>();
        seller.Value = Obj("Price", offer).AddComponent<TextMeshProUGUI>();
        Fill(seller);
        World.SlimeSpawner = Enemy("SlimeSpawner", prefabs, 1f);
        // Enemy made a solid collider; the spawner's is turned into a trigger and keeps its
        // Rigidbody with drag 2.
        World.SlimeSpawner.GetComponent<Collider>().isTrigger = true;
        // Five spawn points, 2 units out on the axes plus one diagonal.
        foreach (var (x, z) in new[] { (2f, 0f), (-2f, 0f), (0f, 2f), (0f, -2f), (2f, 2f) })
        {
            Obj("SpawnPoint", World.SlimeSpawner.transform, x, z);
        }
        SLimeSpawner nest = World.SlimeSpawner.AddComponent<SLimeSpawner>();
        nest.Slime = Enemy("Slime", prefabs, 0.5f, ("Movement", 1f));
        // The slime draws with World.SlimeM, the same material SPAWNER holds.
        nest.Slime.AddComponent<Renderer>().material = World.SlimeM;
        Fill(nest.Slime.AddComponent<SlimeMovement>()).speed = 2f;
        nest.Worm = Enemy("Worm", prefabs, 0.4f, ("Movement", 1f));
        Fill(nest.Worm.AddComponent<CKLwormMovement>()).speed = 3f;
        // Filled last, after Slime and Worm are set, so Fill keeps them.
        Fill(nest);

        // The chunks under a x100 parent, and the ground.
        Transform chunks = Obj("Chunks").transform;
        // The chunks' local positions are whole numbers from -5 to 5; this scale on their shared
        // parent stretches them apart.
        chunks.localScale = new Vector3(100f, 100f, 100f);
        // An 11 by 11 grid, 121 trigger chunks of radius 50 tagged coord.
        for (int x = -5; x <= 5; x++)
        {
            for (int z = -5; z <= 5; z++)
            {
                Solid(Obj("Chunk", chunks, x, z), 50f, true).tag = "coord";
            }
        }
        GameObject ground = Obj("Ground");
        ground.AddComponent<Renderer>();
        // Four tiles, each with a SpriteRenderer, under the ground, matching the four ground
        // sprites below.
        for (int i = 0; i < 4; i++)
        {
            Obj("Tile", ground.transform).AddComponent<SpriteRenderer>();
        }
        ChangeGround floor = ground.AddComponent<ChangeGround>();
        floor.GroundSprites = Enumerable.Range(0, 4).Select(i => new Sprite { name = "Ground" + i }).ToArray();
        floor.GroundColors = Enumerable.Range(0, 10).Select(i => new Color(i / 10f, 0.5f, 0.2f)).ToArray();

        // The stargate, Baal's address on the HUD, the dial panel and the dial screen.
        GameObject gate = Obj("Stargate");
        GameObject wormhole = Solid(Obj("Wormhole", gate.transform), 1f, true);
        // The wormhole starts hidden, with a trigger collider of radius 1.
        wormhole.SetActive(false);
        Fill(wormhole.AddComponent<GoThrGate>());
        Obj("Kawoosh", gate.transform).AddComponent<ParticleSystem>();
        Obj("Shutdown", gate.transform).AddComponent<ParticleSystem>();
        Gate = gate.AddComponent<GATE>();
        // The address row sits under UIplay; Play.Symbols reads children 1 to 7, so the label must
        // be child 0 and each symbol row starts hidden.
        Gate.BaalAdressUI = Obj("BaalAdress", Menu.UIplay.transform).transform;
        Obj("Label", Gate.BaalAdressUI);
        for (int i = 0; i < 7; i++)
        {
            Symbols(Gate.BaalAdressUI).gameObject.SetActive(false);
        }
        Fill(Gate);
        // The panel's trigger radius is 1.5, centred at (4, -3).
        GameObject panel = Solid(Obj("Panel", null, 4f, -3f), 1.5f, true);
        panel.tag = "panel";
        // Fill gives the panel its hidden IntertButton, which Play's interact button checks.
        Panel = Fill(panel.AddComponent<Interract>());
        GameObject screen = Obj("DialScreen");
        Dial = screen.AddComponent<WriteADRESS>();
        // Label at child 0 and seven symbol rows after it, as on the HUD row, but these rows stay
        // shown.
        Dial.KeyArray = Obj("KeyArray", screen.transform).transform;
        Obj("Label", Dial.KeyArray);
        for (int i = 0; i < 7; i++)
        {
            Symbols(Dial.KeyArray);
        }
        Dial.Keyboard = Obj("Keyboard", screen.transform).transform;
        for (int i = 0; i < 27; i++)
        {
            Obj("Key" + i, Dial.Keyboard);
        }
        // Hidden after it is built, so its WriteADRESS is not started or updated until the screen
        // is shown.
        screen.SetActive(false);
        Player.WriteAdressUI = screen.transform;
    }

    /// <summary>
    /// Every object sits at height 0; x and z are local to the parent.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0f, float z = 0f)
    {
        var obj = new GameObject(name, parent);
        obj.transform.localPosition = new Vector3(x, 0f, z);
        if (parent == null)
        {
            Roots.Add(obj.transform);
        }
        return obj;
    }

    // A sphere collider, and a Rigidbody with that drag where one is given.
    static GameObject Solid(GameObject obj, float radius, bool trigger, float drag = -1f)
    {
        Collider collider = obj.AddComponent<Collider>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        // The default drag of -1 means no Rigidbody; 0, as for bullets, adds one with no drag.
        if (drag >= 0f)
        {
            obj.AddComponent<Rigidbody>().drag = drag;
        }
        return obj;
    }

    // Gives each still-empty public reference the shared prefab of its name, the object's own Rigidbody,
    // or a fresh child of its type; a fresh GameObject starts hidden.
    static T Fill<T>(T script) where T : Component
    {
        // Only public instance fields are filled, in the order reflection lists them; fields
        // already set or not of a UnityEngine.Object type are left alone.
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.GetValue(script) != null || !typeof(Object).IsAssignableFrom(field.FieldType))
            {
                continue;
            }
            // E.g. a GameObject field named Zat gets the Zat item, but a field of that name with
            // an unrelated type falls through to the cases below.
            if (shared.TryGetValue(field.Name, out Object prefab) && field.FieldType.IsInstanceOfType(prefab))
            {
                field.SetValue(script, prefab);
            }
            else if (field.FieldType == typeof(Rigidbody))
            {
                // Null when the object has no Rigidbody.
                field.SetValue(script, script.GetComponent<Rigidbody>());
            }
            else if (field.FieldType == typeof(GameObject))
            {
                GameObject child = Obj(field.Name, script.transform);
                child.SetActive(false);
                field.SetValue(script, child);
            }
            else
            {
                GameObject child = Obj(field.Name, script.transform);
                // A component field, such as an AudioSource, gets a shown child carrying a new
                // component of that field's type; a Transform field gets the child's own
                // transform.
                field.SetValue(script, field.FieldType == typeof(Transform) ? child.transform : child.AddComponent(field.FieldType));
            }
        }
        return script;
    }

    static GameObject Bullet(string tag, string target, string sender, float speed)
    {
        // A trigger of radius 0.2 with a drag-free Rigidbody, tagged with its own name so each
        // bullet kind can be told apart.
        GameObject shot = Solid(Obj(tag, prefabs), 0.2f, true, 0f);
        shot.tag = tag;
        BulletMove move = shot.AddComponent<BulletMove>();
        move.TargetTag = target;
        move.SenderTag = sender;
        move.speed = speed;
        // Lifetime of 1.5 seconds; BulletsFlyAndVanish steps past it.
        move.DieTime = 1.5f;
        return shot;
    }

    static GameObject Pickup(string name, bool naquadah)
    {
        // Ten of naquadah when the flag is set, else ten lives.
        PickLiveNaq pickup = Solid(Obj(name, prefabs), 0.5f, true).AddComponent<PickLiveNaq>();
        pickup.Amount = 10;
        pickup.Naq = naquadah;
        return pickup.gameObject;
    }

    static GameObject Item(string name, int weaponType)
    {
        GameObject item = Solid(Obj(name, prefabs), 0.6f, true);
        Fill(item.AddComponent<PickItem>()).weaponType = weaponType;
        return item;
    }

    static GameObject Decoration(string name, Material material)
    {
        GameObject decoration = Obj(name, prefabs);
        decoration.AddComponent<Renderer>().material = material;
        return decoration;
    }

    // A melee model of the player's, at its back, with a trigger that hits what it touches.
    static Transform Model(Transform player, string name, string tag)
    {
        // A trigger of radius 0.8, 0.8 back on z, tagged knife or StaffHit.
        GameObject model = Solid(Obj(name, player, 0f, -0.8f), 0.8f, true);
        model.tag = tag;
        return model.transform;
    }

    static GameObject Enemy(string name, Transform parent, float radius, params (string method, float period)[] events)
    {
        // Every enemy is solid, with drag 2, the Enemy tag and layer 18, and gets the listed
        // animation events.
        GameObject enemy = Solid(Obj(name, parent), radius, false, 2f);
        enemy.tag = "Enemy";
        enemy.layer = 18;
        Animator animator = enemy.AddComponent<Animator>();
        foreach (var (method, period) in events)
        {
            animator.AddEvent(method, period);
        }
        return enemy;
    }

    // Child 0 the body, 1 the zat (hidden), 2 the staff.
    static void Models(GameObject enemy)
    {
        // The guard test checks that exactly one of children 1 and 2 is shown.
        Obj("Body", enemy.transform);
        Obj("ZatModel", enemy.transform).SetActive(false);
        Obj("StaffModel", enemy.transform);
    }

    static GameObject Guard(string name, float health, float speed)
    {
        GameObject guard = Enemy(name, prefabs, 0.6f, guardEvents);
        Models(guard);
        // Filled first, so the health and speed set next replace any value the script held.
        GoauldGuard script = Fill(guard.AddComponent<GoauldGuard>());
        script.Health = health;
        script.speed = speed;
        return guard;
    }

    // A row of 27 symbols, 0 blank to 26, that KeyShow shows one of.
    static KeyShow Symbols(Transform parent)
    {
        // 27 symbol children under one row, with the KeyShow on the row itself.
        GameObject row = Obj("Symbols", parent);
        for (int i = 0; i < 27; i++)
        {
            Obj("Symbol" + i, row.transform);
        }
        return row.AddComponent<KeyShow>();
    }

    /// <summary>
    /// Hue steps through i / 26 plus the shift and wraps, e.g. i = 13 with shift 0.25 gives (0.75,
    /// 0.6, 0.5).
    /// </summary>
    static Color Tint(int i, float shift) => new Color((i / 26f + shift) % 1f, 0.6f, 1f - i / 26f);

    // The map of one chunk: transparent but for each of the 8 colours near the gate, at the centre.
    static Texture2D Map(Color[] colours)
    {
        // 100 by 100 pixels; only the eight listed ones are set, colours[i] going to pixel i, so
        // the array needs at least eight entries.
        var map = new Texture2D(100, 100);
        var pixels = new[] { (52, 50), (47, 50), (50, 46), (46, 46), (50, 66), (66, 50), (45, 52), (43, 56) };
        for (int i = 0; i < 8; i++)
        {
            map.SetPixel(pixels[i].Item1, pixels[i].Item2, colours[i]);
        }
        return map;
    }
}
