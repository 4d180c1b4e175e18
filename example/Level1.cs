/*
 * Builds the Level1 scene in code, along with the small helpers that builder uses; Register hands
 * Level1 to the engine, and Engine.Load runs it. It lays down the floor and end walls, two
 * players, the camera, the UI panels and the GameManager. It then places each puzzle piece from
 * left to right, and the hazards last. Objects are made with Obj, given boxes by Box or Solid, and
 * wired together through Set, which writes fields by name the way the loader fills serialized
 * fields. Solid and Crate put their objects on GroundLayer, the one layer in each player's ground
 * mask.
 */
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level1: one floor (its top at y 0) with the pieces one after another from left to right and the
/// hazards last; the README has its map. Art and sound are blank placeholders.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Layer index for ground. Player turns it into the mask 1 &lt;&lt; 8 = 256 for its ground
    /// check.
    /// </summary>
    const int GroundLayer = 8;

    static void Level1()
    {
        // Centre x 65 with width 150 makes the floor run from x -10 to 140. Centre y -0.5 with
        // height 1 puts its top at y 0, where the pieces below stand.
        Solid("Floor", 65, -0.5f, 150, 1);
        // Both walls span y 0 to 10. The left one covers x -6.5 to -5.5, left of both players; the
        // right one covers 139.5 to 140.5, at the floor's right end.
        Solid("LeftWall", -6, 5, 1, 10);
        Solid("RightWall", 140, 5, 1, 10);
        // This source is shared: the sandwich plays its eat sound through it.
        var sfx = Source(Obj("AudioManager", 0, 0, "AudioManager"));
        Obj("SpawnPoint", 0, 0.5f, "SpawnPoint");
        var player1 = Player("Player1", 0);
        // Player1 keeps the Player script's own key fields. Player2, two units to its left, has
        // each of its six keys replaced below; Set returns the component, so the calls chain.
        var player2 = Player("Player2", -2);
        player2.GetComponent<Player>().Set("moveLeft", KeyCode.LeftArrow).Set("moveRight", KeyCode.RightArrow)
            .Set("jump", KeyCode.RightShift).Set("climb", KeyCode.UpArrow).Set("climbDown", KeyCode.DownArrow)
            .Set("interact", KeyCode.Return);

        var camera = Obj("MainCamera", 0, 3, "MainCamera");
        // Obj always places at z 0, so the camera's z of -10 is set here separately.
        camera.transform.position = new Vector3(0, 3, -10);
        camera.AddComponent<Camera>();
        // The virtual camera sits on the main camera's own object, and GameManager receives it
        // below as cinemaMachineCamera.
        var virtualCamera = camera.AddComponent<CinemachineVirtualCamera>();
        var zoom = camera.AddComponent<DynamicCameraZoom>();
        zoom.player1 = player1.transform;
        zoom.player2 = player2.transform;
        // Both indicators are hidden children of the camera; DynamicCameraZoom also gets both
        // players' transforms.
        zoom.player1Indicator = Hidden(Obj("Player1Indicator", 0, 0, parent: camera));
        zoom.player2Indicator = Hidden(Obj("Player2Indicator", 0, 0, parent: camera));
        zoom.player1Indicator.AddComponent<ProfileSpriteManager>();
        zoom.player2Indicator.AddComponent<ProfileSpriteManager>();

        var ui = Obj("UI", 0, 0);
        var inGameUI = Obj("InGameUI", 0, 0, parent: ui);
        // The pause menu, help panel and end game panel start hidden, as siblings of the shown
        // InGameUI under one UI root.
        var pauseMenu = Hidden(Obj("PauseMenu", 0, 0, parent: ui));
        var helpPanel = Hidden(Obj("HelpPanel", 0, 0, parent: ui));
        var endGamePanel = Hidden(Obj("EndGamePanel", 0, 0, parent: ui));
        var gameManager = Obj("GameManager", 0, 0).AddComponent<GameManager>();
        gameManager.cinemaMachineCamera = virtualCamera;
        // GameManager and UI_Core receive the same PauseMenu object. The coin and death texts for
        // play sit under InGameUI, while the end totals sit under the end game panel.
        gameManager.Set("player1", player1).Set("player2", player2).Set("PauseMenu", pauseMenu)
            .Set("totalCoinsText", Text("CoinsText", inGameUI)).Set("totalDeathsText", Text("DeathsText", inGameUI))
            .Set("sandwhichUI", Hidden(Obj("SandwichUI", 0, 0, parent: inGameUI)))
            .Set("keyUI", Hidden(Obj("KeyUI", 0, 0, parent: inGameUI)));
        // UI_Core's end texts, including the four Digit texts as one array in order Digit1 to
        // Digit4, all live under the end game panel. Its win sound plays through a source on the
        // UI root.
        var core = ui.AddComponent<UI_Core>().Set("PauseMenu", pauseMenu).Set("helpPanel", helpPanel)
            .Set("inGameUI", inGameUI).Set("endGamePanel", endGamePanel)
            .Set("totalCoinTxt", Text("TotalCoins", endGamePanel)).Set("totalDeathsTxt", Text("TotalDeaths", endGamePanel))
            .Set("totalTimeTxt", Text("TotalTime", endGamePanel))
            .Set("individualScoreValues", new[] { Text("Digit1", endGamePanel), Text("Digit2", endGamePanel), Text("Digit3", endGamePanel), Text("Digit4", endGamePanel) })
            .Set("winAudioSource", Source(ui)).Set("winSound", Clip("win"));
        // Each pair names a UI_Core field and a button made for it under the pause menu, so five
        // pause buttons exist.
        foreach (var (field, name) in new[] { ("settingsButton", "SettingsButton"), ("restartButton", "RestartButton"),
            ("helpButton", "HelpButton"), ("closeButton", "CloseButton"), ("exitButton", "ExitButton") })
            core.Set(field, Button(name, pauseMenu));
        core.Set("closeHelpButton", Button("CloseHelpButton", helpPanel))
            .Set("endGameRestartButton", Button("EndRestartButton", endGamePanel))
            .Set("endGameExitButton", Button("EndExitButton", endGamePanel));
        // Six hidden rank images under the end game panel, each set into the field named for its
        // rank.
        foreach (var rank in new[] { "RankA", "RankB", "RankC", "RankD", "RankS", "RankSS" })
            core.Set(rank, Hidden(Obj(rank, 0, 0, parent: endGamePanel)).AddComponent<Image>());

        // Coins: a plain one, a floating one and a solid one, each of the last two with its pickup effect.
        Box(Obj("Coin1", 5, 0.5f, "GoldCoin"), 0.5f, 0.5f, true);
        // The floating coin's anchors sit at y 0.5 and 2.5, straight above its x of 8.
        var floating = Obj("FloatingCoin", 8, 1, "GoldCoin");
        Box(floating, 0.5f, 0.5f, true);
        floating.AddComponent<GoldCoinFloat>().Set("bottomAnchor", Obj("CoinBottomAnchor", 8, 0.5f))
            .Set("topAnchor", Obj("CoinTopAnchor", 8, 2.5f)).Set("pickupEffect", PickupEffect("FloatingCoinEffect"));
        // The solid coin has no tag and a box that is not a trigger, 0.6 high around y 0.3. So it
        // rests on the floor, and a player meets it by collision rather than by trigger.
        var solidCoin = Obj("SolidCoin", 11, 0.3f);
        Box(solidCoin, 0.6f, 0.6f);
        solidCoin.AddComponent<GoldCoinV2>().Set("pickupEffect", PickupEffect("SolidCoinEffect"));

        // The golden key, and the door it opens.
        Box(Obj("GoldenKey", 15, 0.5f, "GoldenKey"), 0.5f, 0.5f, true);
        // Solid gives the door a ground-layer box from x 19.25 to 19.75 and y 0 to 4, tall enough
        // to block both players; DoorOpen receives it as its door field.
        var door = Solid("Door", 19.5f, 2, 0.5f, 4);
        door.AddComponent<SpriteRenderer>().sprite = new Sprite("door");
        // This trigger covers x 18 to 19 and y 0 to 2, the stretch just left of the door.
        var doorOpen = Obj("DoorTrigger", 18.5f, 1);
        Box(doorOpen, 1, 2, true);
        // Set returns the DoorOpen script, so the sound is set on that same script.
        doorOpen.AddComponent<DoorOpen>().Set("door", door).doorOpenSound = Clip("door open");

        var sandwich = Obj("Sandwich", 24, 0.5f, "Sandwich");
        Box(sandwich, 0.5f, 0.5f, true);
        var food = sandwich.AddComponent<EatFood>();
        food.globalAudioSource = sfx;
        food.eatSound = Clip("eat");

        // The ladder up to a platform with a coin on it.
        Box(Obj("Ladder", 28, 2.25f, "Ladder"), 1, 4.5f, true);
        // The platform spans x 29 to 34 and y 3.5 to 4. The ladder, y 0 to 4.5, ends 0.5 to its
        // left, and Coin2's box (y 4.25 to 4.75) sits on the platform.
        Solid("LadderPlatform", 31.5f, 3.75f, 5, 0.5f);
        Box(Obj("Coin2", 31.5f, 4.5f, "GoldCoin"), 0.5f, 0.5f, true);

        // The elevator: its top is flush with the floor, its plate rides on it.
        var elevator = Solid("Elevator", 38, -0.1f, 2, 0.2f);
        // A kinematic body moves only by its velocity and is never pushed out of solid boxes. So
        // the elevator's overlap with the floor beneath it (y -0.2 to 0) has no effect, while its
        // box still stops other bodies.
        elevator.AddComponent<Rigidbody2D>().isKinematic = true;
        // The plate is a trigger child of the elevator, from y 0 to 0.5, resting on the elevator's
        // top.
        var plate = Obj("ElevatorPlate", 38, 0.25f, parent: elevator);
        Box(plate, 1.6f, 0.5f, true);
        plate.AddComponent<ElevatorButton>().elevator = elevator;
        // An elevator centred at ElevatorTop's y of 3.9 with height 0.2 would have its top at 4.0,
        // level with UpperPlatform's top (3.75 + 0.25).
        plate.GetComponent<ElevatorButton>().Set("topAnchor", Obj("ElevatorTop", 38, 3.9f))
            .Set("rotatingGear", Obj("ElevatorGear", 36, 1)).Set("audioSource", Source(elevator))
            .Set("elevatorSound", Clip("elevator")).Set("anim", plate.AddComponent<Animator>());
        // UpperPlatform spans x 39 to 44, starting at the elevator's right edge (38 + 1).
        Solid("UpperPlatform", 41.5f, 3.75f, 5, 0.5f);

        // Two levers; both on together open the exit door and show the level exit.
        var exitDoor = Obj("ExitDoor", 54.5f, 1.5f);
        exitDoor.AddComponent<SpriteRenderer>().sprite = new Sprite("exit door closed");
        var exit = Hidden(Obj("LevelExit", 54.5f, 1));
        Box(exit, 3, 2, true);
        // The black screen is a hidden child of the camera.
        var blackScreen = Hidden(Obj("BlackScreen", 0, 0, parent: camera));
        blackScreen.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0);
        exit.AddComponent<END_LEVEL>().Set("linkedDoorSpawnPoint", Obj("ExitSpawnPoint", 62, 0.5f)).Set("blackScreen", blackScreen);
        // Each lever is passed to LeverController twice: as its object and as its
        // LeverInteraction.
        var lever1 = Lever("Lever1", 48);
        var lever2 = Lever("Lever2", 51);
        Obj("LeverController", 49.5f, 3).AddComponent<LeverController>()
            .Set("lever1", lever1.gameObject).Set("lever1Interaction", lever1)
            .Set("lever2", lever2.gameObject).Set("lever2Interaction", lever2)
            .Set("endLevel", exit).Set("door", exitDoor).Set("doorOpenSprite", new Sprite("exit door open"));

        // The lift cage between its two turners.
        var turner1 = Turner("CageTurner1", 64);
        // The turners stand at x 64 and 68, and the cage stands midway between them at 66.
        var turner2 = Turner("CageTurner2", 68);
        var cage = Obj("LiftCage", 66, 2);
        cage.AddComponent<LiftCage_Controller>().Set("turner1", turner1.gameObject).Set("turner1Interaction", turner1)
            .Set("turner2", turner2.gameObject).Set("turner2Interaction", turner2).Set("cageAnimator", cage.AddComponent<Animator>())
            .Set("soundSource", Source(cage)).Set("cageClip", Clip("cage")).Set("lockSound", Clip("cage lock"));

        // The wheel on its hinge.
        var wheel = Obj("Wheel", 74, 3);
        // The physics here only turns a hinged body and never moves it. With no box on the wheel
        // there is no pendulum swing, so the wheel turns only while its hinge motor is on.
        wheel.AddComponent<Rigidbody2D>();
        wheel.AddComponent<HingeJoint2D>();
        var wheelController = Obj("WheelController", 74, 3).AddComponent<WheelController>();
        wheelController.wheel = wheel;
        wheelController.globalAudioSource = Source(wheel);
        // This clip is given length 2, not the default 0.5.
        wheelController.globalAudioSource.clip = Clip("wheel", 2);
        // The trigger covers x 73 to 75 and y 0 to 2, beneath the wheel.
        var wheelTrigger = Obj("WheelTrigger", 74, 1);
        Box(wheelTrigger, 2, 2, true);
        wheelTrigger.AddComponent<RotateWheel>().wheelController = wheelController;

        // The pressure block on a ledge, over the trigger that replaces it when it falls.
        Solid("Ledge", 82, 0.5f, 4, 1);
        // The ledge spans x 80 to 84 and y 0 to 1. The block, 1 unit square at x 83, rests on it
        // from y 1 to 2.
        Crate(Obj("PressureBlock", 83, 1.5f, "PressureBlock"));
        // This trigger covers the floor from x 84 to 88 up to y 0.6, just right of the ledge,
        // where a block pushed off that edge comes down.
        var respawn = Obj("CrateRespawn", 86, 0.3f);
        Box(respawn, 4, 0.6f, true);
        // Crate gives the prefab the same setup as the placed block, and Engine.Prefab keeps it
        // out of the scene so it does not run. CrateSpawnPoint, at (81, 1.5), is over the ledge's
        // left part.
        respawn.AddComponent<RespawnCrate>().Set("crateSpawnPoint", Obj("CrateSpawnPoint", 81, 1.5f).transform)
            .Set("cratePrefab", Crate(Engine.Prefab("PressureBlock")));

        // The hazards: spikes, the crusher and the swinging obstacle.
        var icon = Engine.Prefab("RespawnIcon");
        icon.AddComponent<RespawnIcon>().Set("animator", icon.AddComponent<Animator>());
        var spikes = Obj("Spikes", 100, 0.25f);
        Box(spikes, 1.5f, 0.5f, true);
        spikes.AddComponent<KillZones>().Set("respawnIconPrefab", icon);
        // The crusher's trigger has no body. Trigger events still reach it, because every player
        // has one; a pair with no body on either side is skipped.
        var crusher = Obj("Crusher", 108, 5);
        Box(crusher, 1.5f, 1, true);
        crusher.AddComponent<KillZones>().Set("respawnIconPrefab", icon);
        // The range box covers x 104 to 112 and y 0 to 5, the ground around the crusher.
        var range = Obj("CrusherRange", 108, 2.5f);
        Box(range, 8, 5, true);
        range.AddComponent<WithinRangeEnableSound>();
        crusher.AddComponent<KillObstacle>().Set("targetY", Obj("CrusherTarget", 108, 0.5f)).Set("withinRangeObject", range)
            .Set("obstacleAudioSource", Source(crusher)).Set("obstacleAudioClip", Clip("crush"));
        var swing = Obj("SwingingObstacle", 116, 5);
        swing.transform.eulerAngles = new Vector3(0, 0, 60);
        swing.AddComponent<HingeJoint2D>();
        // At 60 degrees the offset (0, -4) turns to about (3.46, -2), so the box starts near
        // (119.46, 3), swung out to the right. A hinged body with an offset box swings as a
        // pendulum here, pulled back towards hanging straight down at about 122 degrees per second
        // squared from this angle.
        Box(swing, 1, 1, true).offset = new Vector2(0, -4);
        swing.AddComponent<KillZones>().Set("respawnIconPrefab", icon);
        // This must be 10f, not 10: Set writes the field by reflection, which does not accept a
        // boxed int for a float field.
        var swinging = swing.AddComponent<SwingingObstacle>().Set("swooshPlayerDistance", 10f);
        swinging.torqueAmount = 80;
        swinging.rb = swing.AddComponent<Rigidbody2D>();
        swinging.swooshSound = Source(swing);
        swinging.swooshSound.clip = Clip("swoosh");

        // The chest, and the coins after it that end the game.
        var chest = Obj("Chest", 126, 0.5f);
        Box(chest, 1, 1, true);
        chest.AddComponent<Chest>().Set("coinsToCollect", 3);
        foreach (var x in new[] { 129, 131, 133 }) Box(Obj("ChestCoin" + x, x, 0.5f, "GoldCoin"), 0.5f, 0.5f, true);
    }

    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates; z is always 0.
    /// </summary>
    static GameObject Obj(string name, float x, float y, string tag = "Untagged", GameObject parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, y);
        return g;
    }

    /// <summary>
    /// Sizes the box collider that every collider here is. Without trigger the box is solid and
    /// stops bodies.
    /// </summary>
    static Collider2D Box(GameObject g, float width, float height, bool trigger = false)
    {
        var box = g.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A solid box with no body, so it never moves. Its ground layer lets players stand on it.
    /// </summary>
    static GameObject Solid(string name, float x, float y, float width, float height)
    {
        var g = Obj(name, x, y);
        g.layer = GroundLayer;
        Box(g, width, height);
        return g;
    }

    /// <summary>
    /// Deactivates the object and returns it, so it can wrap Obj. A hidden object and its children
    /// take no part in frames.
    /// </summary>
    static GameObject Hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    static AudioSource Source(GameObject g) => g.AddComponent<AudioSource>();
    static AudioClip Clip(string name, float length = 0.5f) => new AudioClip(name, length);

    static TextMeshProUGUI Text(string name, GameObject parent) => Obj(name, 0, 0, parent: parent).AddComponent<TextMeshProUGUI>();

    static GameObject Button(string name, GameObject parent)
    {
        var button = Obj(name, 0, 0, parent: parent);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        return button;
    }

    /// <summary>
    /// The box is 1 high around y 0.5, so the feet start on the floor at y 0, where groundCheck
    /// sits. gravityScale 2.5 gives a fall of 9.81 × 2.5 ≈ 24.5 per second squared, and frozen
    /// rotation keeps the body upright.
    /// </summary>
    static GameObject Player(string name, float x)
    {
        var g = Obj(name, x, 0.5f, "Player");
        var player = g.AddComponent<Player>();
        player.rb = g.AddComponent<Rigidbody2D>();
        player.rb.gravityScale = 2.5f;
        player.rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        Box(g, 0.8f, 1);
        player.groundCheck = Obj(name + "GroundCheck", x, 0, parent: g).transform;
        player.groundLayer = 1 << GroundLayer;
        player.Set("animator", g.AddComponent<Animator>()).Set("playerAudioManager", Source(g));
        player.pickupSound = Clip("pickup");
        player.jumpSound = Clip("jump");
        player.deathSound = Clip("death");
        player.landSound = Clip("land");
        player.ladderSound = Clip("ladder");
        return g;
    }

    /// <summary>A pickup effect, hidden, under a parent of its own that it removes.</summary>
    static GameObject PickupEffect(string name)
    {
        // The Holder is made first as a root object, with the effect as its hidden child; both sit
        // at the origin.
        var effect = Hidden(Obj(name, 0, 0, parent: Obj(name + "Holder", 0, 0)));
        effect.AddComponent<Animator>();
        effect.AddComponent<PickupEffect>().pickupSound = Clip("coin");
        return effect;
    }

    static LeverInteraction Lever(string name, float x)
    {
        // The lever's trigger stands on the floor from y 0 to 2.
        var g = Obj(name, x, 1);
        Box(g, 1, 2, true);
        var lever = g.AddComponent<LeverInteraction>();
        lever.animator = g.AddComponent<Animator>();
        lever.leverSound = Clip("lever");
        return lever;
    }

    static LiftCage_Turner Turner(string name, float x)
    {
        var g = Obj(name, x, 1);
        Box(g, 1, 2, true);
        // The turner's trigger spans y 0 to 2; its gear sits above it at y 2.5.
        return g.AddComponent<LiftCage_Turner>().Set("gear", Obj(name + "Gear", x, 2.5f));
    }

    /// <summary>
    /// Serves the placed block and the prefab alike. The ground layer lets players stand on the
    /// block, and the non-hinged body with a solid box lets a walking player push it sideways.
    /// </summary>
    static GameObject Crate(GameObject g)
    {
        g.tag = "PressureBlock";
        g.layer = GroundLayer;
        g.AddComponent<Rigidbody2D>();
        Box(g, 1, 1);
        g.AddComponent<PressureBlockMoving>().Set("soundSource", Source(g)).Set("blockClip", Clip("block"));
        return g;
    }
}
