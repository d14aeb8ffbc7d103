// Does Unity's part for one level: builds the level from the scripts' components, wires
// their events as the scene would and plays it: runs frames, feeds input, moves the droid by its
// velocity, sends the trigger messages of 2D physics (a trigger touches the droid while the droid's x
// is inside its box) and the menu's animator state exit.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Every trigger box that Place makes, and only those. Frames tests each one against the droid's x
// every frame, so a collider added directly with AddComponent, such as the gate lock's, never gets
// trigger messages.
var triggers = new List<BoxCollider2D>();
// Holds the triggers the droid was inside at the last check. Add returning true marks its first
// frame inside (enter) and Remove returning true its first frame outside (exit), so each enter and
// exit is sent once.
var touching = new HashSet<BoxCollider2D>();
void Say(string line) => System.Console.WriteLine("> " + line);

// Makes a trigger box 2 tall centred at x and registers it before adding T, so T's Awake, which
// AddComponent runs, already finds the box on its object. Example: Place<Bush>("Bush", 3) covers 2
// < x < 4.
T Place<T>(string name, float x, float width = 2) where T : Component, new()
{
    var gameObject = new GameObject(name);
    gameObject.transform.position = new Vector3(x, 0, 0);
    var box = gameObject.AddComponent<BoxCollider2D>();
    box.size = new Vector2(width, 2);
    box.isTrigger = true;
    triggers.Add(box);
    return gameObject.AddComponent<T>();
}
GameObject Hidden(string name)
{
    var gameObject = new GameObject(name);
    gameObject.SetActive(false);
    return gameObject;
}
// The alpha is where the fade starts: 1 to fade in from black, 0 to fade out to black.
Image Overlay(float alpha)
{
    var image = new GameObject("Black").AddComponent<Image>();
    image.color = new Color(0, 0, 0, alpha);
    return image;
}

// The camera, the droid, the flashlight, the menu, the fades, the timer and the scene loader.
var camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
camera.gameObject.AddComponent<ResolutionScaleToCameraSize>();
var cameraFollow = camera.gameObject.AddComponent<CameraFollow>();
// NameToLayer reads the layer list in ProjectSettings/TagManager.asset beside the program and
// gives -1 when Player is not in it.
var droid = new GameObject("Droid") { tag = "Player", layer = LayerMask.NameToLayer("Player") };
var droidCollider = droid.AddComponent<BoxCollider2D>();
var body = droid.AddComponent<Rigidbody2D>();
var droidState = droid.AddComponent<DroidState>();
droidState.spriteRenderer = droid.AddComponent<SpriteRenderer>();
var movement = droid.AddComponent<movement3>();
movement.moveSpeed = 3;
movement.anim = droid.AddComponent<Animator>();
var inventory = droid.AddComponent<PlayerInventory>();
cameraFollow.objectToFollow = droid;
var flashlight = new GameObject("Flashlight").AddComponent<flashlight>();
var sceneLoader = new GameObject("SceneLoader").AddComponent<SceneLoader>();
var menuFade = new GameObject("MenuFade").AddComponent<ReversedFade>();
menuFade.Black = Overlay(1);
// Made with new, not AddComponent, so nothing fills its UnityEvent field and it is created here;
// the OnStateExit call before the first frame plays the animator leaving the state.
var menu = new onexitmenu { onStateEnd = new UnityEngine.Events.UnityEvent() };
menu.onStateEnd.AddListener(() => menuFade.StartCoroutine(menuFade.FadeBlack(false)));
var fadeIn = new GameObject("FadeIn").AddComponent<Fading>();
fadeIn.Black = Overlay(1);
fadeIn.FadeTime = 1;
var fadeOut = new GameObject("FadeOut").AddComponent<FadingOut>();
fadeOut.Black = Overlay(0);
// Disabled, so the host runs neither its Start nor its Update until the onPlayerWon listener below
// enables it.
fadeOut.enabled = false;
// Loading Menu replaces the scene's object list, and Frames' loop ends because the active scene is
// no longer Level.
fadeOut.onFadeEnd.AddListener(() => sceneLoader.ChangeScene("Menu"));
var timer = new GameObject("Timer").AddComponent<Timer>();
timer.time = 120;
timer.onTimerEnd.AddListener(() => sceneLoader.ChangeScene("GameOver"));

// The bush, a hiding place, and the guard, whose cone of view walks with it.
var bush = Place<Bush>("Bush", 3);
bush.thisRend = bush.gameObject.AddComponent<SpriteRenderer>();
bush.colorToSet = Color.white;
bush.PreferredAlphaValue = 0.5f;
var hidingPlace = bush.gameObject.AddComponent<OnTriggerEnterEvent>();
hidingPlace.onTriggerEnter.AddListener(() => droidState.SetHidden(true));
hidingPlace.onTriggerExit.AddListener(() => droidState.SetHidden(false));
var guard = new GameObject("Guard").AddComponent<Patrol>();
guard.transform.position = new Vector3(8, 0, 0);
// Width 6 covers 5 < x < 11. SetParent keeps the world position, so with both at 8 the cone's
// localPosition becomes 0 and it stays centred on the guard as the guard walks.
guard.coneOfView = Place<ConeOfView>("ConeOfView", 8, 6);
guard.coneOfView.transform.SetParent(guard.transform);
guard.waypoints = new List<Transform> { new GameObject("Right").transform, new GameObject("Left").transform };
guard.waypoints[0].position = new Vector3(8, 0, 0);
guard.waypoints[1].position = new Vector3(-1, 0, 0);
guard.speed = 1.5f;

// The key, the gate and its lock, a camera zone.
var keyPickup = Place<pickup>("KeyPickup", 6);
keyPickup.text = Hidden("PickupText");
// A trigger 1 wide at 6 (5.5 < x < 6.5). While it is inactive, Frames counts it as outside, so it
// gets no messages until the pickup shows it.
keyPickup.key = Place<itemkey>("Key", 6, 1).gameObject;
keyPickup.key.SetActive(false);
var gate = Place<Gate>("Gate", 9);
gate.key = keyPickup.key;
gate.gatetext = Hidden("GateText");
gate.opendoortext = Hidden("OpenDoorText");
gate.gateopen = Hidden("GateOpen");
gate.gateclosed = new GameObject("GateClosed");
// Not made by Place, so Frames never tests its collider. Simulated false holds the lock up until
// the gate turns it on.
var gateLock = new GameObject("GateLock").AddComponent<GateLock>();
gateLock.droid = droid;
gate.gatelock = gateLock.gameObject;
gateLock.gameObject.AddComponent<BoxCollider2D>();
gate.gatelockfalling = gateLock.gameObject.AddComponent<Rigidbody2D>();
gate.gatelockfalling.simulated = false;
var cameraZone = Place<RetargetCameraFollow>("CameraZone", 12);
cameraZone.cameraFollow = cameraFollow;
cameraZone.playerTarget = droid;
cameraZone.cameraSpeed = 0.2f;
cameraZone.desiredCameraSize = 8;

// The coin and the jukebox, each reachable while the droid is in its trigger.
InteractableItem Reachable(string name, float x)
{
    // The item is reachable only between this trigger's enter and exit.
    var area = Place<OnTriggerEnterEvent>(name, x);
    var item = area.gameObject.AddComponent<InteractableItem>();
    area.onTriggerEnter.AddListener(() => item.reachable = true);
    area.onTriggerExit.AddListener(() => item.reachable = false);
    return item;
}
var coin = Reachable("Coin", 15);
coin.onCollect.AddListener(() => inventory.coin = true);
// Once the coin is inactive, Frames counts it as outside. On the next frame it still gets
// OnTriggerExit2D, because SendMessage here does not check active state, and reachable goes back
// to false.
coin.onCollect.AddListener(() => coin.gameObject.SetActive(false));
var jukeboxItem = Reachable("Jukebox", 17);
var jukebox = jukeboxItem.gameObject.AddComponent<Jukebox>();
jukebox.inventory = inventory;
jukebox.jukeboxAudioSource = jukebox.gameObject.AddComponent<AudioSource>();
jukebox.clips = new List<AudioClip> { new AudioClip { name = "Song A" }, new AudioClip { name = "Song B" } };
jukeboxItem.onCollect.AddListener(jukebox.Interact);
jukebox.onJukeboxPay.AddListener(jukebox.PlayRandomClip);

// The managers, the door and the win zone.
var gameManager = new GameObject("GameManager").AddComponent<GameManager>();
var audioManager = new GameObject("AudioManager").AddComponent<AudioManager>();
audioManager.audioSource = audioManager.gameObject.AddComponent<AudioSource>();
audioManager.doorOpenClip = new AudioClip { name = "DoorOpen" };
var doorAnimator = new GameObject("Door").AddComponent<Animator>();
doorAnimator.gameObject.AddComponent<Door>();
Place<WinZone>("WinZone", 20);
gameManager.onPlayerWon.AddListener(() => fadeOut.enabled = true);

// Each step is one 0.1 s host frame. The loop stops early once another scene is active, since that
// scene's objects no longer run.
void Frames(int count)
{
    for (int i = 0; i < count && SceneManager.GetActiveScene().name == "Level"; i++)
    {
        Host.RunFrames(0.1f);
        // Nothing simulates physics, so the host moves the droid by the velocity its scripts set,
        // after they ran: 3 units a second moves it 0.3 per frame.
        droid.transform.position += (Vector3)body.velocity * 0.1f;
        foreach (var trigger in triggers)
        {
            // Only x counts, and strictly: the bush at 3, width 2, holds the droid for 2 < x < 4.
            bool inside = trigger.gameObject.activeInHierarchy && Mathf.Abs(trigger.transform.position.x - droid.transform.position.x) < trigger.size.x / 2;
            // A trigger entered this frame gets Enter and then Stay in the same frame.
            if (inside && touching.Add(trigger))
                trigger.gameObject.SendMessage("OnTriggerEnter2D", droidCollider);
            else if (!inside && touching.Remove(trigger))
                trigger.gameObject.SendMessage("OnTriggerExit2D", droidCollider);
            if (inside)
                trigger.gameObject.SendMessage("OnTriggerStay2D", droidCollider);
        }
    }
}
// Holds right until x reaches toX, so the droid can stop up to one frame's step past it. The frame
// after letting go lets the scripts see the release before the report.
void Walk(float toX, bool sprint = false)
{
    Input.SetButton("Sprint", sprint);
    Input.SetAxis("Horizontal", 1);
    while (droid.transform.position.x < toX)
        Frames(1);
    Input.SetAxis("Horizontal", 0);
    Input.SetButton("Sprint", false);
    Frames(1);
    Say($"droid at x {droid.transform.position.x:0.0}, stamina {movement.stamina:0.00}, hidden {droidState.isHidden}, bush alpha {bush.thisRend.color.a:0.00}");
}
void Press(string button)
{
    // The scripts read E as a KeyCode and the other inputs as named buttons. A press lasts only
    // the first of the two frames, because the host clears presses at the end of each frame.
    if (button == "E") Input.Press(KeyCode.E); else Input.Press(button);
    Frames(2);
}

menu.OnStateExit(movement.anim, new AnimatorStateInfo(), 0);
Frames(35);
Say($"menu left, fades at alpha {menuFade.Black.color.a} and {fadeIn.Black.color.a}, camera size {camera.orthographicSize}, flashlight at x {flashlight.transform.position.x} shows {flashlight.GetComponent<SpriteRenderer>().sprite.name}");
Walk(1);
Walk(3, sprint: true);
// Waits until the guard is left of x 2, so its cone, 3 to each side, has swept over the droid
// hidden in the bush near 3.
while (guard.transform.position.x > 2)
    Frames(1);
Say($"the guard passed the bush to x {guard.transform.position.x:0.0}, spotted {guard.coneOfView.alerted}");
// x 4.5 is past the bush's edge at 4, so the droid leaves it and the hiding place's exit unhides
// it.
Walk(4.5f);
Walk(6);
Press("E");
Say($"key taken {gate.key.activeInHierarchy}, at ({gate.key.transform.position.x:0.00}, {gate.key.transform.position.y:0.00})");
// At the gate, the tests expect the first E to drop the lock and show the open-door text, and the
// second E to open the gate.
Walk(9);
Press("E");
Say($"lock falls {gate.gatelockfalling.simulated}, open door text {gate.opendoortext.activeInHierarchy}");
Press("E");
Say($"gate open {gate.gateopen.activeInHierarchy}");
// x 12 is inside the camera zone (11 < x < 13). The 10 frames let the camera ease toward the zone.
Walk(12);
Frames(10);
Say($"camera follows {cameraFollow.objectToFollow.name}, size {camera.orthographicSize:0.00}");
// x 15 is past the zone and inside the coin's 14 < x < 16, so the camera goes back to the droid
// and the coin is reachable.
Walk(15);
Say($"camera follows {cameraFollow.objectToFollow.name}, size {camera.orthographicSize:0.00}");
Press("Interact");
Say($"coin taken {inventory.coin}");
Walk(17);
Press("Interact");
Say($"jukebox plays {jukebox.jukeboxAudioSource.clip.name}");
// The win zone covers 19 < x < 21.
Walk(20);
Say($"door opens {doorAnimator.GetBool("Open")} with {audioManager.audioSource.clip.name}");
// 2 seconds for the fade out to reach black and load Menu, which ends Frames early.
Frames(20);
Say($"scene now {SceneManager.GetActiveScene().name}");
