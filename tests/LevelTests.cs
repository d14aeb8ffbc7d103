/*
 * Builds one small scene per test from the engine classes under stubs, delivers trigger messages
 * by hand through Send, runs Host frames and checks the values the scripts leave. The constructor
 * loads an empty scene before each test. Tests run one at a time because Host's object list, Time,
 * Input and Physics2D are static and shared. Input values stay set after a test, so the one test
 * that holds an axis and a button releases them at its end.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test joins the scripts as a scene joins them.</summary>
public class LevelTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this load runs before each one and replaces the
    /// object list. Host.time and ignored collision pairs carry over from earlier tests.
    /// </summary>
    public LevelTests() => SceneManager.LoadScene("Test");

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static GameObject Inactive(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>
    /// Send passes this BoxCollider2D as the droid's Collider2D. The Player tag is what sets the
    /// droid apart from the untagged Rock and Guard colliders, which the tests expect the scripts
    /// to ignore.
    /// </summary>
    static DroidState Droid()
    {
        var droid = new GameObject("Droid") { tag = "Player", layer = LayerMask.NameToLayer("Player") };
        droid.AddComponent<BoxCollider2D>();
        var state = droid.AddComponent<DroidState>();
        state.spriteRenderer = droid.AddComponent<SpriteRenderer>();
        return state;
    }

    /// <summary>
    /// Calls the message on every behaviour of target, passing other's first Collider2D, or null
    /// when it has none.
    /// </summary>
    static void Send(Component target, string message, Component other) =>
        target.gameObject.SendMessage(message, other.GetComponent<Collider2D>());

    static Image Black(float alpha)
    {
        var black = Add<Image>("Black");
        black.color = new Color(0, 0, 0, alpha);
        return black;
    }

    /// <summary>
    /// Camera.main finds this camera by its MainCamera tag, as long as the object is active and the
    /// camera enabled.
    /// </summary>
    static Camera MainCamera() => new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();

    [Fact]
    public void DroidWalksAndSprintsWhileStaminaLasts()
    {
        var droid = Add<movement3>("Droid");
        var body = droid.gameObject.AddComponent<Rigidbody2D>();
        droid.anim = droid.gameObject.AddComponent<Animator>();
        droid.stamina = 1;
        Input.SetAxis("Horizontal", 1);
        body.velocity = new Vector2(0, -3);
        Host.RunFrames(0.25f);
        // Moving right at the default speed, the test expects velocity x 100, y kept at -3, and a
        // scale of 1.08 facing right.
        Assert.Equal((100, -3, 1.08f), (body.velocity.x, body.velocity.y, droid.transform.localScale.x));
        Assert.True(droid.anim.GetBool("Moving"));
        Input.SetButton("Sprint", true);
        Input.SetAxis("Horizontal", -1);
        Host.RunFrames(0.25f);
        // Sprinting left gives -140, drains 0.25 stamina in a 0.25 s frame (one unit a second) and
        // flips the scale to -1.08.
        Assert.Equal((-140, 0.75f, -1.08f), (body.velocity.x, droid.stamina, droid.transform.localScale.x));
        // Three of these four frames take the remaining 0.75 stamina to 0, so the sprint ends and
        // the speed falls back to -100.
        Host.RunFrames(0.25f, 4);
        Assert.Equal(-100, body.velocity.x);
        Input.SetButton("Sprint", false);
        Input.SetAxis("Horizontal", 0);
        // After 25 idle seconds, stamina is back at 1 and no higher, and the scale still faces
        // left.
        Host.RunFrames(0.25f, 100);
        Assert.Equal((0, 1, -1.08f), (body.velocity.x, droid.stamina, droid.transform.localScale.x));
        Assert.False(droid.anim.GetBool("Moving"));
    }

    [Fact]
    public void HidingPlaceHidesTheDroidFromTheConeOfView()
    {
        var droid = Droid();
        var hidingPlace = Add<OnTriggerEnterEvent>("HidingPlace");
        hidingPlace.onTriggerEnter.AddListener(() => droid.SetHidden(true));
        hidingPlace.onTriggerExit.AddListener(() => droid.SetHidden(false));
        var cone = Add<ConeOfView>("Cone");
        Send(cone, "OnTriggerStay2D", Add<BoxCollider2D>("Rock"));
        Send(hidingPlace, "OnTriggerEnter2D", droid);
        Send(cone, "OnTriggerStay2D", droid);
        // Inside the hiding place, the droid in the cone goes unspotted and is drawn at half
        // alpha.
        Assert.False(cone.alerted);
        Assert.Equal(0.5f, droid.spriteRenderer.color.a);
        Send(hidingPlace, "OnTriggerExit2D", droid);
        Send(cone, "OnTriggerStay2D", droid);
        Assert.True(cone.alerted);
        Assert.Equal(Color.white, droid.spriteRenderer.color);
    }

    [Fact]
    public void BushEasesToItsAlphaForThePlayerOnly()
    {
        var bush = Add<Bush>("Bush");
        bush.thisRend = bush.gameObject.AddComponent<SpriteRenderer>();
        bush.colorToSet = Color.white;
        bush.PreferredAlphaValue = 0.4f;
        // The untagged Rock starts no fade: the alpha is still 1 after a frame.
        Send(bush, "OnTriggerEnter2D", Add<BoxCollider2D>("Rock"));
        Host.RunFrames(0.1f);
        Assert.Equal(1, bush.thisRend.color.a);
        var droid = Droid();
        Send(bush, "OnTriggerEnter2D", droid);
        Host.RunFrames(0.05f);
        // After 0.05 s the alpha is expected halfway from 1 to 0.4, at 0.7. It is back at 1 within
        // 0.1 s of the droid leaving.
        Assert.Equal(0.7f, bush.thisRend.color.a, 5);
        Send(bush, "OnTriggerExit2D", droid);
        Host.RunFrames(0.1f);
        Assert.Equal(1, bush.thisRend.color.a, 5);
    }

    /// <summary>
    /// The guard starts at 0, which is waypoint B, with A at 2. At speed 2, a 0.5 s frame moves it
    /// 1. It is at 1 facing -1 on the way to A and at 2 through its wait there. It is back at 1
    /// facing 1, then after reaching 0 and waiting it is at 1 facing -1 again. Once the cone is
    /// alerted, it stays put.
    /// </summary>
    [Fact]
    public void GuardLoopsThroughWaypointsWaitingAtEachUntilAlerted()
    {
        var guard = Add<Patrol>("Guard");
        guard.coneOfView = guard.gameObject.AddComponent<ConeOfView>();
        guard.waypoints = new List<Transform> { new GameObject("A").transform, new GameObject("B").transform };
        guard.waypoints[0].position = new Vector3(2, 0, 0);
        guard.maxWaitTime = 1;
        guard.speed = 2;
        Host.RunFrames(0.5f);
        Assert.Equal((1, -1), (guard.transform.position.x, guard.transform.localScale.x));
        Host.RunFrames(0.5f, 3);
        Assert.Equal(2, guard.transform.position.x);
        Host.RunFrames(0.5f);
        Assert.Equal((1, 1), (guard.transform.position.x, guard.transform.localScale.x));
        Host.RunFrames(0.5f, 4);
        Assert.Equal((1, -1), (guard.transform.position.x, guard.transform.localScale.x));
        guard.coneOfView.alerted = true;
        Host.RunFrames(0.5f);
        Assert.Equal(1, guard.transform.position.x);
    }

    [Fact]
    public void KeyFromThePickupDropsTheGateLockThenOpensTheGate()
    {
        var droid = Droid();
        droid.transform.position = new Vector3(3, 1, 0);
        var pickup = Add<pickup>("Pickup");
        pickup.text = Inactive("PickupText");
        var key = (pickup.key = Inactive("Key")).AddComponent<itemkey>();
        var gate = Add<Gate>("Gate");
        gate.key = pickup.key;
        gate.gatetext = Inactive("GateText");
        gate.opendoortext = Inactive("OpenDoorText");
        gate.gateopen = Inactive("GateOpen");
        gate.gateclosed = new GameObject("GateClosed");
        var gateLock = Add<GateLock>("GateLock");
        gateLock.droid = droid.gameObject;
        gate.gatelock = gateLock.gameObject;
        gate.gatelockfalling = gateLock.gameObject.AddComponent<Rigidbody2D>();
        gate.gatelockfalling.simulated = false;
        var lockCollider = gateLock.gameObject.AddComponent<BoxCollider2D>();
        void PressE()
        {
            Input.Press(KeyCode.E);
            Host.RunFrames(0.1f);
        }
        // The first E, with nothing in reach, is only there to run frames. By then GateLock is
        // expected to have made the droid's and the lock's colliders ignore each other.
        PressE();
        Assert.True(Physics2D.GetIgnoreCollision(droid.GetComponent<Collider2D>(), lockCollider));
        Send(gate, "OnTriggerEnter2D", droid);
        Assert.True(gate.gatetext.activeInHierarchy);
        // Without the key, E at the gate leaves the lock held and the key hidden.
        PressE();
        Assert.False(gate.gatelockfalling.simulated || pickup.key.activeInHierarchy);
        Send(gate, "OnTriggerExit2D", droid);
        Send(pickup, "OnTriggerEnter2D", droid);
        Assert.True(pickup.text.activeInHierarchy && !gate.gatetext.activeInHierarchy);
        Send(pickup, "OnTriggerExit2D", droid);
        Assert.False(pickup.text.activeInHierarchy);
        Send(pickup, "OnTriggerEnter2D", droid);
        // In the pickup, E shows the key and hides the pickup itself.
        PressE();
        Assert.True(pickup.key.activeInHierarchy);
        Assert.False(pickup.gameObject.activeInHierarchy);
        Send(key, "OnTriggerEnter2D", droid);
        // Touching the key makes the droid hold it at local (0.25, 0.06). World x is the droid's 3
        // plus 0.25, since a child's position adds its parent's.
        Assert.Equal(new Vector3(0.25f, 0.06f, 0), key.transform.localPosition);
        Assert.Equal(3.25f, key.transform.position.x);

        Send(gate, "OnTriggerEnter2D", droid);
        // With the key, E drops the lock, shows the open-door text and hides the key and the gate
        // text. A second E opens the gate.
        PressE();
        Assert.True(gate.gatelockfalling.simulated && gate.opendoortext.activeInHierarchy);
        Assert.False(key.gameObject.activeInHierarchy || gate.gatetext.activeInHierarchy || gate.gateopen.activeInHierarchy);
        PressE();
        Assert.True(gate.gateopen.activeInHierarchy);
        Assert.False(gate.gateclosed.activeInHierarchy);
    }

    [Fact]
    public void PlayerInTheWinZoneOpensTheRegisteredDoorWithItsSound()
    {
        var game = Add<GameManager>("GameManager");
        var audio = Add<AudioManager>("AudioManager");
        audio.audioSource = audio.gameObject.AddComponent<AudioSource>();
        audio.doorOpenClip = new AudioClip();
        var door = Add<Door>("Door").gameObject.AddComponent<Animator>();
        var winZone = Add<WinZone>("WinZone");
        int won = 0;
        game.onPlayerWon.AddListener(() => won++);
        // The test never calls RegisterDoor, so the door must be registered with GameManager
        // during this first frame, or in Awake, for PlayerWon to reach it.
        Host.RunFrames(0.1f);
        // An untagged collider is ignored: the door stays shut and no sound plays.
        Send(winZone, "OnTriggerEnter2D", Add<BoxCollider2D>("Guard"));
        Assert.False(door.GetBool("Open") || audio.audioSource.isPlaying);
        Send(winZone, "OnTriggerEnter2D", Droid());
        Assert.True(door.GetBool("Open") && audio.audioSource.isPlaying);
        Assert.Same(audio.doorOpenClip, audio.audioSource.clip);
        // onPlayerWon is raised exactly once.
        Assert.Equal(1, won);
    }

    [Fact]
    public void CameraFollowsTheDroidThenTheZoneWhileTheDroidIsInIt()
    {
        var follow = MainCamera().gameObject.AddComponent<CameraFollow>();
        var droid = Droid();
        droid.transform.position = new Vector3(4, 2, 0);
        var zone = Add<RetargetCameraFollow>("CameraZone");
        zone.cameraFollow = follow;
        zone.playerTarget = follow.objectToFollow = droid.gameObject;
        zone.cameraSpeed = 0.5f;
        zone.desiredCameraSize = 9;
        Host.RunFrames(0.1f, 2);
        // The camera keeps z -10. Two frames take it three quarters of the way to the droid at (4,
        // 2): x 3 and y 1.5.
        Assert.Equal(new Vector3(3, 1.5f, -10), follow.transform.position);
        Send(zone, "OnTriggerEnter2D", droid);
        Host.RunFrames(0.1f, 2);
        Assert.Same(zone.gameObject, follow.objectToFollow);
        // From the default size 5, the expected sizes match closing half the remaining gap per
        // frame: 5 to 7 to 8 toward 9, then 8 to 6.5 back toward 5 after the exit.
        Assert.Equal(8, Camera.main.orthographicSize);
        Send(zone, "OnTriggerExit2D", droid);
        Host.RunFrames(0.1f);
        Assert.Same(droid.gameObject, follow.objectToFollow);
        Assert.Equal(6.5f, Camera.main.orthographicSize);
    }

    [Fact]
    public void ScreenRatioSetsTheCameraSizeFor16To9And16To10Only()
    {
        var camera = MainCamera();
        // 16:9 expects 5 and 16:10 expects 5.5, while 1024×768 leaves the size at the 3 set before
        // each pass. Each pass adds a fresh component, because Awake and Start run only once per
        // behaviour.
        foreach (var (width, height, size) in new[] { (1920, 1080, 5), (1920, 1200, 5.5f), (1024, 768, 3f) })
        {
            camera.orthographicSize = 3;
            Screen.SetResolution(width, height, true);
            camera.gameObject.AddComponent<ResolutionScaleToCameraSize>();
            Host.RunFrames(0.1f);
            Assert.Equal(size, camera.orthographicSize);
        }
    }

    [Fact]
    public void FadingCrossFadesBlackAwayAfterFadeTime()
    {
        var fading = Add<Fading>("Fading");
        fading.Black = Black(1);
        fading.FadeTime = 1;
        // With FadeTime 1, the alpha is expected to stay 1 through 1.25 s, to be 0.5 at 2.25 s and
        // to reach 0 by 3.25 s.
        Host.RunFrames(0.25f, 5);
        Assert.Equal(1, fading.Black.color.a);
        Host.RunFrames(0.25f, 4);
        Assert.Equal(0.5f, fading.Black.color.a);
        Host.RunFrames(0.25f, 4);
        Assert.Equal(0, fading.Black.color.a);
    }

    [Fact]
    public void FadingOutDarkensThenRaisesOnFadeEndOnceAtOpaque()
    {
        var fadingOut = Add<FadingOut>("FadingOut");
        fadingOut.Black = Black(0);
        var alphasAtEnd = new List<float>();
        fadingOut.onFadeEnd.AddListener(() => alphasAtEnd.Add(fadingOut.Black.color.a));
        Host.RunFrames(0.25f, 3);
        // The alpha rises one unit a second: 0.75 after three 0.25 s frames.
        Assert.Equal(0.75f, fadingOut.Black.color.a);
        Assert.Empty(alphasAtEnd);
        Host.RunFrames(0.25f, 10);
        // Ten more frames pass full opacity, yet onFadeEnd is raised only once, with alpha 1.
        Assert.Equal(new[] { 1f }, alphasAtEnd);
    }

    [Fact]
    public void FadeBlackFadesToBlackOrBackThenStops()
    {
        var fade = Add<ReversedFade>("ReversedFade");
        fade.Black = Black(0);
        // This frame sets Time.deltaTime to 0.25. StartCoroutine takes its first step at once with
        // that value, so the alpha is 0.5 before the next frame: two units a second.
        Host.RunFrames(0.25f);
        fade.StartCoroutine(fade.FadeBlack());
        Assert.Equal(0.5f, fade.Black.color.a);
        Host.RunFrames(0.25f, 2);
        Assert.Equal(1, fade.Black.color.a);
        fade.Black.color = new Color(0, 0, 0, 0.75f);
        Host.RunFrames(0.25f);
        // The coroutine ended at 1, so a changed alpha stays.
        Assert.Equal(0.75f, fade.Black.color.a);
        fade.StartCoroutine(fade.FadeBlack(false));
        Host.RunFrames(0.25f);
        // Fading back, the first step takes 0.75 to 0.25 and the next frame stops at 0, not below.
        Assert.Equal(0, fade.Black.color.a);
    }

    [Fact]
    public void TimerRaisesOnTimerEndOnceAfterItsTime()
    {
        var timer = Add<Timer>("Timer");
        timer.time = 1;
        int ended = 0;
        timer.onTimerEnd.AddListener(() => ended++);
        Host.RunFrames(0.25f, 4);
        // Four 0.25 s frames add up to exactly 1 s, yet the event has not fired yet. It fires once
        // by 2 s.
        Assert.Equal(0, ended);
        Host.RunFrames(0.25f, 4);
        Assert.Equal(1, ended);
    }

    [Fact]
    public void SceneLoaderLoadsTheNamedScene()
    {
        Add<SceneLoader>("SceneLoader").ChangeScene("Level2");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void InteractingPaysTheJukeboxOnlyWhenReachableWithACoin()
    {
        var jukebox = Add<Jukebox>("Jukebox");
        jukebox.inventory = Add<PlayerInventory>("Droid");
        jukebox.jukeboxAudioSource = jukebox.gameObject.AddComponent<AudioSource>();
        jukebox.clips = new List<AudioClip> { new AudioClip(), new AudioClip() };
        var item = jukebox.gameObject.AddComponent<InteractableItem>();
        item.onCollect.AddListener(jukebox.Interact);
        jukebox.onJukeboxPay.AddListener(jukebox.PlayRandomClip);
        int refused = 0;
        jukebox.onNotEnoughMoney.AddListener(() => refused++);
        foreach (bool reachable in new[] { false, true })
        {
            item.reachable = reachable;
            Input.Press("Interact");
            Host.RunFrames(0.1f);
        }
        // The unreachable press does nothing. The reachable one without a coin is refused once and
        // plays nothing.
        Assert.Equal(1, refused);
        Assert.False(jukebox.jukeboxAudioSource.isPlaying);
        jukebox.inventory.coin = true;
        Input.Press("Interact");
        Host.RunFrames(0.1f);
        Assert.True(jukebox.jukeboxAudioSource.isPlaying);
        var played = Enumerable.Range(0, 50).Select(_ => { jukebox.PlayRandomClip(); return jukebox.jukeboxAudioSource.clip; });
        // Fifty random plays are expected to pick each of the two clips at least once.
        Assert.Equal(2, played.Distinct().Count());
    }

    [Fact]
    public void LeavingTheMenuStateRaisesOnStateEnd()
    {
        // Made with new, not AddComponent, so its UnityEvent is created by hand.
        var menu = new onexitmenu { onStateEnd = new UnityEvent() };
        int ended = 0;
        menu.onStateEnd.AddListener(() => ended++);
        menu.OnStateExit(Add<Animator>("Menu"), new AnimatorStateInfo(), 0);
        Assert.Equal(1, ended);
    }

    [Fact]
    public void FlashlightBuildsItselfThenTakesTheLogo()
    {
        var flashlight = Add<flashlight>("Flashlight");
        var box = flashlight.GetComponent<BoxCollider2D>();
        // Checked before any frame, so the renderer colour, the 1.3-wide trigger box and the
        // kinematic body come from the flashlight's Awake. The sprite and its x 4 and scale 2 show
        // up only after a frame.
        Assert.Equal((0.9f, 1.3f, true), (flashlight.GetComponent<SpriteRenderer>().color.r, box.size.x, box.isTrigger));
        Assert.Equal(RigidbodyType2D.Kinematic, flashlight.GetComponent<Rigidbody2D>().bodyType);
        Host.RunFrames(0.1f);
        Assert.Equal("logo", flashlight.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal((4, 2f), (flashlight.transform.position.x, flashlight.transform.localScale.x));
    }
}
