// Does the engine's part. It builds one level the way its scene would hold it, plays a
// short scripted run with frames, input and contacts, and prints what the scripts did.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Building the level only adds objects to the static scene; no Start runs until the first
// Engine.Frame, so start values are read after that frame.
var level = new DemoLevel();
var body = level.hero.GetComponent<Rigidbody2D>();
var heroCollider = level.hero.GetComponent<Collider2D>();
var enemyCollider = level.enemy.GetComponent<Collider2D>();
var enemyBody = level.enemy.GetComponent<Rigidbody2D>();

// Runs Start on every enabled behaviour, then FixedUpdate, Update, due coroutines and LateUpdate,
// adding 0.02 s to Engine.time.
Engine.Frame();
var start = level.hero.transform.position;
var iconsAtStart = level.IconsShown();
// Axes are a static dictionary and keep their value across frames until set again or reset by
// DemoLevel.Load.
Input.axes["Horizontal"] = -1;
Engine.Frame();
var run = body.velocity;
var box = level.skeleton.attackBox.localPosition.x;
// keysDown is cleared at the end of each frame, so this press is seen during one frame only.
Input.keysDown.Add(KeyCode.Space);
Engine.Frame();
Show("hero", $"start at {start} with {iconsAtStart} health icons; run left {run}, FacingRight {level.hero.GetComponent<Animator>().parameters["FacingRight"]}, attackBox x {box}; jump {body.velocity}");
Input.axes["Horizontal"] = 1;
Engine.Frame();
// With the axis back at 0, the frames that follow run with no steering input.
Input.axes["Horizontal"] = 0;
Engine.Frame();

// Requests drains everything recorded since the program started, which includes whatever the Start
// calls of the first frame asked for.
Show("additive level", $"requests at Start: {Requests()}");
// The Background object is a child of Hero, so its position is the hero's position plus its local
// offset.
Show("parallax", $"parallax layer at {level.parallax.transform.position} under the hero at {level.hero.transform.position}");
Show("markers", $"marker renderer enabled: {level.marker.renderer.enabled}");

var walk = enemyBody.velocity;
// A stopped enemy is expected to reverse and flip its x scale on the next frame.
enemyBody.velocity = new Vector2(0, 0);
Engine.Frame();
var turned = $"{enemyBody.velocity}, scale {level.enemy.transform.localScale}";
// A body moving only downwards counts as falling, and its velocity is expected to stay as set.
enemyBody.velocity = new Vector2(-1, -2);
Engine.Frame();
Show("patrol", $"enemy walks {walk}; stopped, turns to {turned}; falling keeps {enemyBody.velocity}");
enemyBody.velocity = new Vector2(0, 0);

// SendMessage calls OnTriggerStay2D directly on each of the hero's components; no physics decides
// the contact, so the same touch can be repeated at once.
level.hero.SendMessage("OnTriggerStay2D", enemyCollider);
level.hero.SendMessage("OnTriggerStay2D", enemyCollider);
Show("damage", $"touched twice: health {level.health.health}, icons shown {level.IconsShown()}, colour {level.hero.GetComponent<SpriteRenderer>().color}");
// Thirty frames move Engine.time on by 0.6 s, letting any WaitForSeconds coroutine of up to that
// length resume.
Frames(30);

var enemyHealth = level.enemy.GetComponent<EnemyHealth>();
Input.keysDown.Add(KeyCode.F);
// Three frames after a one-frame press, while the hit flicker is expected to show.
Frames(3);
var flicker = level.enemy.GetComponent<SpriteRenderer>().color;
// Another 0.6 s so that the first hit's coroutines finish before the second press.
Frames(30);
var afterFirst = $"health {enemyHealth.health}, dangerous {enemyHealth.isDangerous()}";
Input.keysDown.Add(KeyCode.F);
Frames(3);
Show("attack", $"first hit: {afterFirst}, flicker {flicker}; second hit: collider enabled {enemyCollider.enabled}, velocity {enemyBody.velocity}, spin {enemyBody.angularVelocity}");

// The second touch shows whether a bone can be taken twice.
level.bone.SendMessage("OnTriggerEnter2D", heroCollider);
level.bone.SendMessage("OnTriggerEnter2D", heroCollider);
// Text is added before CollectedBones so that a GetComponent on this object finds it; the next
// frame runs the new behaviour's Start because its started flag is still false.
var bonesText = new GameObject("BonesText");
bonesText.AddComponent<Text>();
bonesText.AddComponent<CollectedBones>();
Engine.Frame();
Show("bones", $"bone taken twice: bones {SkeletonController.bones}, score \"{level.score.text}\", \"{bonesText.GetComponent<Text>().text}\"");

var before = body.velocity;
level.jumpPad.SendMessage("OnTriggerEnter2D", heroCollider);
Show("jump pad", $"jump pad pushes the hero from {before} to {body.velocity}");

// Gizmos.drawn keeps every drawing until cleared, so it is cleared before the grid draws and its
// count covers only grid lines.
level.editor.SendMessage("OnDrawGizmos");
var cubes = Gizmos.drawn.Where(d => d.shape == "cube").ToList();
Show("level editor", $"{cubes.Count} wire cubes, the last {cubes.Last().from} in {cubes.Last().color}");
Gizmos.drawn.Clear();
level.grid.SendMessage("OnDrawGizmos");
Show("editor grid", $"{Gizmos.drawn.Count} grid lines, the last from {Gizmos.drawn.Last().from} to {Gizmos.drawn.Last().to}");

// The enemy touches the key first, to show that only the hero can take it.
level.key.SendMessage("OnTriggerEnter2D", enemyCollider);
var guiAfterEnemy = level.keyGui.renderer.enabled;
level.door.SendMessage("OnTriggerEnter2D", heroCollider);
// Requests clears the list, so this holds only what the door asked for without the key.
var withoutKey = Requests();
level.key.SendMessage("OnTriggerEnter2D", heroCollider);
var guiAfterHero = level.keyGui.renderer.enabled;
level.door.SendMessage("OnTriggerEnter2D", heroCollider);
Show("key and door", $"KeyGUI shown after the enemy {guiAfterEnemy}, after the hero {guiAfterHero}; door without key [{withoutKey}], with key [{Requests()}]");

// Load empties the scene, clears waiting coroutines, input, requests, gizmos and loadedLevel, then
// builds a new level and runs its first frame; the old level's objects are left destroyed.
level = DemoLevel.Load();
level.doorTeleport.SendMessage("OnTriggerStay2D", level.hero.GetComponent<Collider2D>());
var standing = Requests();
Input.axes["Vertical"] = 1;
level.doorTeleport.SendMessage("OnTriggerStay2D", level.hero.GetComponent<Collider2D>());
Input.axes["Vertical"] = 0;
Show("door teleport", $"standing [{standing}], pushing up [{Requests()}]");

level = DemoLevel.Load();
level.deathLine.SendMessage("OnTriggerEnter2D", level.enemy.GetComponent<Collider2D>());
var enemyOnLine = Requests();
// SkeletonController.bones is static and survives Load, so it is set here to see whether the death
// line clears it.
SkeletonController.bones = 2;
level.deathLine.SendMessage("OnTriggerEnter2D", level.hero.GetComponent<Collider2D>());
Show("death line", $"enemy [{enemyOnLine}], hero [{Requests()}], bones {SkeletonController.bones}");

level = DemoLevel.Load();
// With health already at 0, the next hit is expected to reload the level.
level.health.health = 0;
level.hero.SendMessage("OnTriggerStay2D", level.enemy.GetComponent<Collider2D>());
Show("damage", $"hit at health 0: [{Requests()}]");

level = DemoLevel.Load();
var menu = level.menu.GetComponent<MenuController>();
menu.LoadLevel(2);
menu.QuitApplikation();
Show("menu", $"menu buttons: [{Requests()}]");

level = DemoLevel.Load();
// Bones are set before Escape to show that the key clears them.
SkeletonController.bones = 2;
Input.keysDown.Add(KeyCode.Escape);
Engine.Frame();
var escape = $"[{Requests()}], bones {SkeletonController.bones}";
level = DemoLevel.Load();
Input.keysDown.Add(KeyCode.R);
Engine.Frame();
var reload = Requests();
level = DemoLevel.Load();
// A reference to the hero is kept so that, after the scene is unloaded, converting it to bool
// reports false.
var hero = level.hero;
GameObject.Find("GameController").SendMessage("LoadLevel", 1);
var levelOne = $"[{Requests()}], Hero left {(bool)hero}";
// Application.LoadLevel emptied the scene, so a new GameController and Hero are made; the next
// frame runs the controller's Start with loadedLevel now 1.
var controller = new GameObject("GameController").AddComponent<GameController>();
hero = new GameObject("Hero");
Engine.Frame();
controller.QuitApplikation();
Show("game keys", $"Escape {escape}; R [{reload}]; LoadLevel 1 {levelOne}, then the Hero starts at {hero.transform.position}; quit [{Requests()}]");

static void Show(string part, string text) => Console.WriteLine($"{part}: {text}");

static void Frames(int count)
{
    for (var i = 0; i < count; i++) Engine.Frame();
}

// Returns the recorded requests joined by commas and empties the list, so each call shows only
// what happened since the previous one.
static string Requests()
{
    var requests = string.Join(", ", Application.requests);
    Application.requests.Clear();
    return requests;
}

/// <summary>
/// One level as its scene holds it, each script on the object it belongs to.
/// </summary>
public class DemoLevel
{
    /// <summary>
    /// Layer numbers for the masks below: 1 &lt;&lt; 8 is 256 for ground and 1 &lt;&lt; 9 is 512
    /// for enemies, which OverlapCircleAll matches against each collider's layer bit.
    /// </summary>
    public const int GroundLayer = 8;
    public const int EnemyLayer = 9;

    public GameObject hero, enemy, keyGui, bone, key, door, doorTeleport, jumpPad, deathLine, parallax, marker, menu, editor, grid;
    public SkeletonController skeleton;
    public Health health;
    public HealtBarScript healthBar;
    public Text score;

    public DemoLevel()
    {
        // Found by name later, for example by the LoadLevel message sent to "GameController".
        new GameObject("GameController").AddComponent<GameController>();
        // The Respawn object is found by its tag; the hero is expected to start at its (2, 1, 0).
        new GameObject("Respawn") { tag = "Respawn" }.transform.position = new Vector3(2, 1, 0);
        score = new GameObject("Score") { tag = "ScoreUi" }.AddComponent<Text>();
        keyGui = new GameObject("KeyGUI");
        keyGui.AddComponent<SpriteRenderer>();
        keyGui.AddComponent<KeyGUIController>();
        // A 40 by 1 box centred on the origin, spanning x -20 to 20 and y -0.5 to 0.5; a ground
        // check at world y 0.5 lies on its top edge, so its distance is 0.
        new GameObject("Ground") { layer = GroundLayer }.AddComponent<Collider2D>().size = new Vector2(40, 1);

        hero = new GameObject("Hero") { tag = "Player" };
        hero.AddComponent<Rigidbody2D>();
        hero.AddComponent<Animator>();
        hero.AddComponent<Collider2D>();
        hero.AddComponent<SpriteRenderer>();
        skeleton = hero.AddComponent<SkeletonController>();
        // With the hero at (2, 1, 0), the ground check is at world (2, 0.5), on the ground's top
        // edge.
        skeleton.groundCheck = Flippable(Child(hero, "GroundCheck", 0, -0.5f));
        skeleton.sideCheck = Flippable(Child(hero, "SideCheck", 0.5f, 0));
        // At local x 0.6 the box sits at world x 2.6, inside the enemy's 1-wide box spanning 2.5
        // to 3.5.
        skeleton.attackBox = Flippable(Child(hero, "AttackBox", 0.6f, 0));
        skeleton.whatIsGround = 1 << GroundLayer;
        skeleton.whatIsEnemy = 1 << EnemyLayer;
        health = hero.AddComponent<Health>();
        healthBar = Child(hero, "HealthBar", -0.5f, 1).gameObject.AddComponent<HealtBarScript>();
        // The icon template is a separate scene object, not a child of the bar, so IconsShown does
        // not count it.
        healthBar.Icon = new GameObject("HealthIcon");
        healthBar.Icon.AddComponent<SpriteRenderer>();
        parallax = Child(hero, "Background", 0, 0).gameObject;
        parallax.AddComponent<Parallax>();

        enemy = new GameObject("Enemy") { layer = EnemyLayer };
        // One unit right of the hero's start, on the enemy layer the hero's attack mask looks for.
        enemy.transform.position = new Vector3(3, 1, 0);
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<Collider2D>();
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<EnemyHealth>();
        enemy.AddComponent<Gumba>();

        bone = Item<BonePickup>("Bone");
        bone.AddComponent<SpriteRenderer>();
        key = Item<KeyController>("Key");
        key.AddComponent<SpriteRenderer>();
        door = Item<DoorController>("Door");
        doorTeleport = Item<DoorTeleport>("DoorTeleport");
        jumpPad = Item<TeleporterScript>("JumpPad");
        deathLine = Item<DeathLineController>("DeathLine");
        marker = Item<AutoHide>("Marker");
        marker.AddComponent<SpriteRenderer>();
        Item<Level>("Level");
        menu = Item<MenuController>("Menu");
        editor = Item<LevelEditor>("LevelEditor");
        grid = Item<EditorLogic>("EditorGrid");
    }

    // The first level loaded again, as its scene holds it at the start: an empty scene, this level
    // and its first frame.
    public static DemoLevel Load()
    {
        Engine.Reset();
        var level = new DemoLevel();
        // Runs every new behaviour's Start once.
        Engine.Frame();
        // Drops requests made by those Start calls, such as Level's additive load, so callers see
        // only their own.
        Application.requests.Clear();
        return level;
    }

    /// <summary>
    /// Counts enabled sprite renderers on the bar and all its descendants; the bar itself has none,
    /// so only the icons count.
    /// </summary>
    public int IconsShown() => healthBar.GetComponentsInChildren<SpriteRenderer>().Count(r => r.enabled);

    static GameObject Item<T>(string name) where T : MonoBehaviour, new()
    {
        var item = new GameObject(name);
        item.AddComponent<T>();
        return item;
    }

    static Transform Child(GameObject parent, string name, float x, float y)
    {
        var child = new GameObject(name);
        // The parent is set before localPosition, since Transform.position adds the parent's
        // position to the local one.
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(x, y, 0);
        return child.transform;
    }

    static Transform Flippable(Transform child)
    {
        child.gameObject.AddComponent<Flippable>();
        return child;
    }
}
