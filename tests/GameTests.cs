/*
 * Checks the game's scripts against the engine stub, one behaviour per test. Each test starts from
 * DemoLevel.Load, which empties the static scene, builds the level and runs its first frame. The
 * test then drives axes, one-frame key presses, frames and SendMessage contacts, and asserts on
 * velocities, health, colours, gizmo drawings and the Application requests. Scene, input, requests
 * and SkeletonController.bones are all shared statics, so tests must run one after another.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene and input are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly DemoLevel level;

    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one; bones is zeroed
    /// here because Engine.Reset inside Load does not touch it.
    /// </summary>
    public GameTests()
    {
        SkeletonController.bones = 0;
        level = DemoLevel.Load();
    }

    static void Frames(int count)
    {
        for (var i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>
    /// Fetched again on each use, so it always gives the collider of the current level's hero.
    /// </summary>
    Collider2D Hero => level.hero.GetComponent<Collider2D>();
    Collider2D Enemy => level.enemy.GetComponent<Collider2D>();

    [Fact]
    public void HeroStartsAtRespawnRunsTurnsAndJumps()
    {
        var body = level.hero.GetComponent<Rigidbody2D>();
        // Load's first frame has already run Start, which is expected to move the hero from the
        // origin to the Respawn object at (2, 1, 0).
        Assert.Equal(new Vector3(2, 1, 0), level.hero.transform.position);
        Assert.Equal(10, level.IconsShown());

        Input.axes["Horizontal"] = -1;
        Engine.Frame();
        // A Horizontal axis of -1 giving -10 means the expected run speed is 10 units per second.
        Assert.Equal(-10, body.velocity.x);
        Assert.Equal(false, level.hero.GetComponent<Animator>().parameters["FacingRight"]);
        // Flippable.Flip mirrors the local x, so turning left moves the box from 0.6 to -0.6.
        Assert.Equal(-0.6f, level.skeleton.attackBox.localPosition.x);

        // Keys in keysDown are cleared at the end of every frame, so this is a press lasting
        // exactly one frame.
        Input.keysDown.Add(KeyCode.Space);
        Engine.Frame();
        Assert.Equal(8, body.velocity.y);
    }

    [Fact]
    public void HeroInTheAirAgainstAWallKeepsItsVelocityAndCannotJump()
    {
        var body = level.hero.GetComponent<Rigidbody2D>();
        // At (2, 5) the ground check sits at world y 4.5, four units above the ground's top edge
        // at y 0.5.
        level.hero.transform.position = new Vector3(2, 5, 0);
        // The 1-wide wall spans x 2.5 to 3.5, so the side check at local x 0.5 lands on its left
        // edge at world (2.5, 5).
        new GameObject("Wall") { layer = DemoLevel.GroundLayer }.AddComponent<Collider2D>().transform.position = new Vector3(3, 5, 0);
        body.velocity = new Vector2(3, 0);
        Input.axes["Horizontal"] = 1;
        Input.keysDown.Add(KeyCode.Space);
        Engine.Frame();
        Assert.Equal(new Vector2(3, 0), body.velocity);
    }

    [Fact]
    public void AttackLandsOnceThenAHitAtZeroKillsTheEnemy()
    {
        var enemy = level.enemy.GetComponent<EnemyHealth>();
        var body = level.enemy.GetComponent<Rigidbody2D>();
        Input.keysDown.Add(KeyCode.F);
        // The hit must show within two frames of the press.
        Frames(2);
        Assert.Equal(Color.red, level.enemy.GetComponent<SpriteRenderer>().color);
        // Five frames after the press, 0.1 s of engine time has passed, and the colour is expected
        // back to white.
        Frames(3);
        Assert.Equal(Color.white, level.enemy.GetComponent<SpriteRenderer>().color);
        // Forty more frames (0.8 s) let any WaitForSeconds coroutine resume before health is
        // checked.
        Frames(40);
        Assert.Equal(0, enemy.health);
        Assert.False(enemy.isDangerous());
        Assert.True(Enemy.enabled);

        Input.keysDown.Add(KeyCode.F);
        Frames(3);
        // The second hit, at health 0, is expected to disable the collider and set the body
        // spinning.
        Assert.False(Enemy.enabled);
        Assert.Equal(4, body.velocity.y);
        Assert.Equal(8, body.angularVelocity);
        Assert.False(body.fixedAngle);
    }

    [Fact]
    public void InvincibleEnemyTakesNoDamage()
    {
        var enemy = level.enemy.GetComponent<EnemyHealth>();
        enemy.invincible = true;
        Input.keysDown.Add(KeyCode.F);
        // Five frames give the attack as long as the flicker needs in the test above.
        Frames(5);
        Assert.Equal(1, enemy.health);
    }

    [Fact]
    public void EnemyPatrolsTurnsWhenStoppedAndHoldsCourseWhileFalling()
    {
        var body = level.enemy.GetComponent<Rigidbody2D>();
        // It starts stopped, so it turns from Left to Right.
        Assert.Equal(new Vector2(1, 0), body.velocity);
        Assert.Equal(new Vector3(1, 1, 1), level.enemy.transform.localScale);

        // Zeroing the velocity makes the enemy count as stopped for the next frame.
        body.velocity = new Vector2(0, 0);
        Engine.Frame();
        Assert.Equal(new Vector2(-1, 0), body.velocity);
        Assert.Equal(new Vector3(-1, 1, 1), level.enemy.transform.localScale);

        // A vertical speed alone counts as falling, and the enemy is expected not to turn.
        body.velocity = new Vector2(0, -2);
        Engine.Frame();
        Assert.Equal(new Vector2(0, -2), body.velocity);
    }

    [Fact]
    public void DangerousEnemyCostsOnePointThenImmunity()
    {
        // Two contacts in a row at the same engine time, so only the first may cost a point.
        level.hero.SendMessage("OnTriggerStay2D", Enemy);
        level.hero.SendMessage("OnTriggerStay2D", Enemy);
        Assert.Equal(9, level.health.health);
        Assert.Equal(9, level.IconsShown());
        var icons = level.healthBar.GetComponentsInChildren<SpriteRenderer>();
        Assert.Equal(10, icons.Length);
        // GetComponentsInChildren lists the bar's own components first (it has none), then each
        // child in order, so index 1 is the second icon, 0.25 to the right of the first.
        Assert.Equal(0.25f, icons[1].transform.localPosition.x);
        Assert.All(icons, icon => Assert.Equal("Ui", icon.sortingLayerName));

        // Thirty frames add 0.6 s of engine time before the next contact.
        Frames(30);
        level.hero.SendMessage("OnTriggerStay2D", Enemy);
        Assert.Equal(8, level.health.health);
    }

    [Fact]
    public void HarmlessEnemyCostsNothingAndAHitAtZeroReloads()
    {
        // An enemy at health 0 counts as harmless.
        level.enemy.GetComponent<EnemyHealth>().health = 0;
        level.hero.SendMessage("OnTriggerStay2D", Enemy);
        Assert.Equal(10, level.health.health);

        level.enemy.GetComponent<EnemyHealth>().health = 1;
        // Health at 0 makes this contact fatal, and Reset left loadedLevel at 0, so the reload
        // requests level 0.
        level.health.health = 0;
        level.hero.SendMessage("OnTriggerStay2D", Enemy);
        Assert.Equal(new[] { "LoadLevel 0" }, Application.requests);
    }

    [Fact]
    public void PlayerTakesABoneOnce()
    {
        // A non-player collider must be ignored, and so must the second player contact.
        level.bone.SendMessage("OnTriggerEnter2D", Enemy);
        level.bone.SendMessage("OnTriggerEnter2D", Hero);
        level.bone.SendMessage("OnTriggerEnter2D", Hero);
        Assert.Equal(1, SkeletonController.bones);
        Assert.Equal("1", level.score.text);

        // Text is added before CollectedBones so that a GetComponent on the new object finds it;
        // the next frame runs the new behaviour's Start.
        var text = new GameObject("BonesText").AddComponent<Text>();
        text.gameObject.AddComponent<CollectedBones>();
        Engine.Frame();
        Assert.Equal("Bones collected: 1", text.text);
    }

    [Fact]
    public void OnlyThePlayerTakesTheKeyAndOpensTheDoorWithIt()
    {
        Assert.False(level.keyGui.renderer.enabled);
        level.key.SendMessage("OnTriggerEnter2D", Enemy);
        // The door is tried without the key and must request nothing.
        level.door.SendMessage("OnTriggerEnter2D", Hero);
        Assert.False(level.keyGui.renderer.enabled);
        Assert.True(level.key.renderer.enabled);
        Assert.Empty(Application.requests);

        level.key.SendMessage("OnTriggerEnter2D", Hero);
        Assert.True(level.keyGui.renderer.enabled);
        level.door.SendMessage("OnTriggerEnter2D", Hero);
        Assert.Equal(new[] { "LoadLevel 3" }, Application.requests);
    }

    [Fact]
    public void DoorTeleportLoadsLevelOneWhenThePlayerPushesUp()
    {
        // Reset left the Vertical axis at 0, so standing in the door does nothing.
        level.doorTeleport.SendMessage("OnTriggerStay2D", Hero);
        Assert.Empty(Application.requests);
        Input.axes["Vertical"] = 1;
        level.doorTeleport.SendMessage("OnTriggerStay2D", Hero);
        Assert.Equal(new[] { "LoadLevel level1" }, Application.requests);
    }

    [Fact]
    public void JumpPadPushesTheBodyUp()
    {
        // The pad pushes any body it touches, not only the hero's.
        level.jumpPad.SendMessage("OnTriggerEnter2D", Enemy);
        Assert.Equal(10, level.enemy.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void DeathLineReloadsOnlyForThePlayer()
    {
        SkeletonController.bones = 2;
        level.deathLine.SendMessage("OnTriggerEnter2D", Enemy);
        Assert.Empty(Application.requests);
        level.deathLine.SendMessage("OnTriggerEnter2D", Hero);
        Assert.Equal(new[] { "LoadLevel 0" }, Application.requests);
        Assert.Equal(0, SkeletonController.bones);
    }

    [Fact]
    public void GameKeysLoadLevelsAndQuit()
    {
        // Escape's LoadLevel 0 unloads the whole scene, so the R key below needs a new
        // GameController.
        SkeletonController.bones = 2;
        Input.keysDown.Add(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(0, SkeletonController.bones);

        var controller = new GameObject("GameController").AddComponent<GameController>();
        // This frame runs the new controller's Start before R is pressed.
        Engine.Frame();
        SkeletonController.bones = 2;
        // R reloads the level in loadedLevel, so setting it to 1 yields the second request,
        // "LoadLevel 1".
        Application.loadedLevel = 1;
        Input.keysDown.Add(KeyCode.R);
        Engine.Frame();
        Assert.Equal(0, SkeletonController.bones);
        controller.QuitApplikation();
        Assert.Equal(new[] { "LoadLevel 0", "LoadLevel 1", "Quit" }, Application.requests);
    }

    [Fact]
    public void LevelOneRemovesTheHeroAndPlacesTheNewOne()
    {
        // Application.LoadLevel removes every object, so the old hero reference converts to false.
        GameObject.Find("GameController").SendMessage("LoadLevel", 1);
        Assert.False(level.hero);
        Assert.Equal(new[] { "LoadLevel 1" }, Application.requests);

        // A fresh controller and Hero in the emptied scene; with loadedLevel now 1, the
        // controller's Start is expected to place the hero at (6, 12, 0).
        new GameObject("GameController").AddComponent<GameController>();
        var hero = new GameObject("Hero");
        Engine.Frame();
        Assert.Equal(new Vector3(6, 12, 0), hero.transform.position);

        // Level 3, which the door loads, has no start position of its own: the origin.
        Application.loadedLevel = 3;
        new GameObject("GameController").AddComponent<GameController>();
        Engine.Frame();
        Assert.Equal(new Vector3(0, 0, 0), hero.transform.position);
    }

    [Fact]
    public void MenuButtonsLoadThroughGameControllerAndQuit()
    {
        var menu = level.menu.GetComponent<MenuController>();
        menu.LoadLevel(2);
        menu.QuitApplikation();
        Assert.Equal(new[] { "LoadLevel 2", "Quit" }, Application.requests);
    }

    [Fact]
    public void LevelAddsSceneOneAtStart()
    {
        // Load already cleared the request of the level's own Level object, so only this new one's
        // Start is counted.
        new GameObject("Level").AddComponent<Level>();
        Engine.Frame();
        Assert.Equal(new[] { "LoadLevelAdditive 1" }, Application.requests);
    }

    [Fact]
    public void ParallaxFollowsItsParentScaled()
    {
        // The parallax layer is the hero's child, so its world position is the hero's (4, 4) plus
        // its own local offset.
        level.hero.transform.position = new Vector3(4, 4, 0);
        Engine.Frame();
        Assert.Equal(new Vector3(2, 12, 0), level.parallax.transform.position);
    }

    [Fact]
    public void MarkerIsHiddenAtStart()
    {
        // Load's first frame has already run AutoHide's Start.
        Assert.False(level.marker.renderer.enabled);
    }

    [Fact]
    public void LevelEditorDrawsCellsAndCursor()
    {
        var editor = level.editor.GetComponent<LevelEditor>();
        editor.levelSize = new Vector2(3, 2);
        editor.gridColor = Color.red;
        editor.cursor = new Vector2(5, 6);
        level.editor.SendMessage("OnDrawGizmos");
        // A 3 by 2 level gives one red cube per cell, 6 in all.
        Assert.Equal(6, Gizmos.drawn.Count(d => d.shape == "cube" && d.color.Equals(Color.red)));
        // The cursor cube is drawn last, in white, whatever the grid colour.
        Assert.Equal(("cube", new Vector3(5, 6, 0), new Vector3(1, 1, 0), Color.white), Gizmos.drawn.Last());

        Gizmos.drawn.Clear();
        editor.showGrid = false;
        editor.showCursor = false;
        level.editor.SendMessage("OnDrawGizmos");
        Assert.Empty(Gizmos.drawn);
    }

    [Fact]
    public void EditorGridDrawsALineAtEveryCellBoundary()
    {
        var grid = level.grid.GetComponent<EditorLogic>();
        grid.CellHeight = 2;
        level.grid.SendMessage("OnDrawGizmos");
        var rows = Gizmos.drawn.Where(d => d.from.y == d.to.y).ToList();
        // Sixteen horizontal lines at a cell height of 2 mark 15 rows over a height of 30,
        // matching the last row ending at y 30.
        Assert.Equal(16, rows.Count);
        Assert.Equal(new Vector3(20, 30, 0), rows.Last().to);
        // The remaining 21 vertical lines mark 20 columns, matching the last row ending at x 20.
        Assert.Equal(21, Gizmos.drawn.Count - rows.Count);

        Gizmos.drawn.Clear();
        // With a cell width of 0, nothing at all may be drawn.
        grid.CellWidth = 0;
        level.grid.SendMessage("OnDrawGizmos");
        Assert.Empty(Gizmos.drawn);
    }
}
