// The start. Unity would load the game's scene and run its player loop; here the scene is built in code
// and the stand-in for the Unity engine (stubs/UnityEngine) runs the frames. The player walks right as the
// keyboard would move it, physics messages are sent when the player reaches or leaves an object, the
// player sneezes at the boss until it is beaten, then the menu is used and its exit button quits.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

// Sets the world position first and then parents with SetParent's default of keeping the world
// position, so x and y stay world coordinates under any parent; a null parent leaves the object at
// the scene root.
GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, GameObject parent = null)
{
    var gameObject = new GameObject(name) { tag = tag };
    gameObject.transform.position = new Vector3(x, y, 0);
    gameObject.transform.SetParent(parent?.transform);
    return gameObject;
}

// Prototypes live under this inactive root: activeInHierarchy checks every parent, so tag searches
// and the Frame loop below see only objects outside it.
GameObject prefabs = Make("Prefabs");
prefabs.SetActive(false);
GameObject shot = Make("Shot", "Shot", parent: prefabs);
shot.AddComponent<Rigidbody>();
GameObject Turret(string name, float x, GameObject parent = null)
{
    GameObject turret = Make(name, "Enemy", x, 0, parent);
    turret.AddComponent<AudioSource>();
    turret.AddComponent<Enemy_Turret>().projectileObject = shot;
    Make("Muzzle", "Untagged", x - 1, 0, turret);
    // GetChild(0) is the Muzzle made on the line above, so the Gun with the Animator nests under
    // the muzzle.
    Make("Gun", "Untagged", x - 1, 0, turret.transform.GetChild(0).gameObject).AddComponent<Animator>();
    return turret;
}
GameObject Chaser(float x, GameObject parent = null)
{
    GameObject chaser = Make("Chaser", "Enemy", x, 0, parent);
    chaser.AddComponent<Enemy_Follow>().speed = 3;
    chaser.AddComponent<Enemy_Follow_Hit>();
    return chaser;
}

GameObject player = Make("Player", "Player");
// The player's one Collider is the argument of every trigger message that Frame sends.
Collider playerCollider = player.AddComponent<Collider>();

GameObject camera = Make("Main Camera", "MainCamera");
var view = camera.AddComponent<Camera>();
var follow = camera.AddComponent<CharacterCamera>();
follow.player = player;
follow.xBossPosition = 90;
follow.bossMusic = new AudioClip { name = "Boss theme" };
follow.mainSource = camera.AddComponent<AudioSource>();
var generator = camera.AddComponent<BackgroundGenerator>();
generator.characterCamera = view;
generator.levelSize = 4;
GameObject background = Make("Background", "Background");
background.AddComponent<SpriteRenderer>().size = new Vector2(20, 10);
generator.initialBackgroundObjects = new List<GameObject> { background };
generator.primaryBackgroundTransitions = new List<GameObject> { Make("Trees", "Transition", 0, 2, prefabs), Make("Houses", "Transition", 0, 2, prefabs) };
generator.secondaryBackgroundTransitions = new List<GameObject> { Make("Grass", "Transition", 0, -2, prefabs), Make("Road", "Transition", 0, -2, prefabs) };
generator.enemies = new List<GameObject> { Turret("Turret", 0, prefabs), Chaser(0, prefabs) };
generator.finalScene = Make("Final scene", "Untagged", 200);
Make("Hospital", parent: generator.finalScene).AddComponent<SpriteRenderer>().size = new Vector2(30, 10);

GameObject controller = Make("Game Controller", "GameController");
var items = controller.AddComponent<PlayerController>();
controller.AddComponent<AudioSource>();
Make("Pill", "Pill", 15).AddComponent<ItemInteraction>();
GameObject chaser = Chaser(30);
GameObject syringe = Make("Syringe", "Syringe", 45, 3);
syringe.AddComponent<Animator>();
GameObject drop = Make("Drop", "Drop", 45, 3, syringe);
drop.SetActive(false);
syringe.AddComponent<Syringe_Animation>().drop = drop;

GameObject winUI = Make("Win UI");
winUI.SetActive(false);
var boss = Make("Boss", "BossController").AddComponent<BossController>();
boss.winUI = winUI;
boss.bossElements = new List<GameObject> { Turret("Boss head", 100), Turret("Boss arm", 104) };
foreach (GameObject part in boss.bossElements)
{
    part.AddComponent<Collider>();
    part.AddComponent<Animator>();
    part.AddComponent<BossElement>().enemyTurret = part.GetComponent<Enemy_Turret>();
}

// Holds the objects now within trigger range, so enter and exit are each sent once per crossing;
// touched is never emptied, so each object gets at most one collision.
var inside = new HashSet<GameObject>();
var touched = new HashSet<GameObject>();
void Frame()
{
    // ToList collects the tagged active objects before any message runs, so objects that messages
    // add, hide or remove change the next frame's list, not this one.
    foreach (GameObject o in new[] { "Enemy", "Pill", "Syringe" }.SelectMany(GameObject.FindGameObjectsWithTag).ToList())
    {
        float distance = Math.Abs(o.transform.position.x - player.transform.position.x);
        // Enter is sent when the horizontal gap first drops below 5 and exit when it reaches 5
        // again; the pill at 15, for example, gets enter when the player steps to 11, a gap of 4.
        if (distance < 5 && inside.Add(o)) o.SendMessage("OnTriggerEnter", playerCollider);
        else if (distance >= 5 && inside.Remove(o)) o.SendMessage("OnTriggerExit", playerCollider);
        if (distance < 1 && touched.Add(o)) o.SendMessage("OnCollisionEnter", new Collision { gameObject = player });
    }
    // Each frame advances the stub's clock by 0.1 seconds.
    PlayerLoop.RunFrame(0.1f);
}

// Steps the player 1 unit per frame from 1 to 96, which takes 96 frames and ends 4 short of the
// boss head at 100, so the head is in range while the arm at 104 is not.
while (player.transform.position.x < 96)
{
    player.transform.position += new Vector3(1, 0, 0);
    Frame();
}
int sneezes = 0;
while (!winUI.activeSelf)
{
    // Sneezes at the first part whose Collider is still enabled, which the boss test treats as a
    // live part; First throws if every collider is off before the win UI shows.
    GameObject target = boss.bossElements.First(part => part.GetComponent<Collider>().enabled);
    target.SendMessage("OnCollisionEnter", new Collision { gameObject = Make("Sneeze", "Sneeze") });
    sneezes++;
    // Six frames, or 0.6 seconds, pass between sneezes.
    for (int i = 0; i < 6; i++) Frame();
}

// Lists each active object with the tag as its name and x, with at most one decimal, for example
// Background 20.
string Xs(string tag) => string.Join(", ", GameObject.FindGameObjectsWithTag(tag).Select(o => $"{o.name} {o.transform.position.x:0.#}"));
Console.WriteLine($"1. Level: rows {Xs("Background")}; transitions {Xs("Transition")}; final scene at {generator.finalScene.transform.position}");
Console.WriteLine($"2. Camera: x {camera.transform.position.x}, size {view.orthographicSize}, playing {follow.mainSource.clip.name}: {follow.mainSource.isPlaying}");
Console.WriteLine($"3. Enemies: {Xs("Enemy")}; the scene's chaser moved from 30 to {chaser.transform.position.x:0.#}");
Console.WriteLine($"4. Turrets: {GameObject.FindGameObjectsWithTag("Shot").Length} shots fired");
// A part counts as dead when its Collider is disabled.
Console.WriteLine($"5. Boss: {sneezes} sneezes, parts dead: {boss.bossElements.Count(p => !p.GetComponent<Collider>().enabled)}, win UI shown: {winUI.activeSelf}");
Console.WriteLine($"6. Items: {string.Join(", ", items.items.Select(item => item.Key + " x" + item.Value))}");
Console.WriteLine($"7. Syringe: {GameObject.FindGameObjectsWithTag("Drop").Length} drops");

GameObject cube = Make("Cube");
cube.AddComponent<Renderer>();
GameObject lamp = Make("Lamp");
lamp.AddComponent<Light>();
// The same colour script is tried on a Renderer's material and on a Light.
foreach (var colour in new[] { cube.AddComponent<ChangeColor>(), lamp.AddComponent<ChangeColor>() })
{
    colour.SetRed(0.8f);
    colour.SetGreen(0.3f);
    colour.SetBlue(0.1f);
}
Console.Write($"8. Colour: slid to {cube.GetComponent<Renderer>().material.color} and {lamp.GetComponent<Light>().color}");
cube.GetComponent<ChangeColor>().OnPointerClick(new PointerEventData());
Console.WriteLine($", clicked to {cube.GetComponent<Renderer>().material.color}");

GameObject menu = Make("Menu");
var panel = Make("Options panel", parent: menu).AddComponent<ActiveStateToggler>();
Make("Quit button", parent: menu).AddComponent<ApplicationManager>();
var exit = Make("Exit button", parent: menu).AddComponent<ExitMenuButtonOnClick>();
panel.ToggleActive();
Console.WriteLine($"9. Panel: active {panel.gameObject.activeSelf} after one toggle");
// Printed before item 10 because the quit handler ends the process, so nothing after CloseGame
// prints when quitting works.
Console.WriteLine("11. Contact log: the chaser's lines above");
Application.quitting += () =>
{
    Console.WriteLine("10. Quit: the exit button closed the game");
    Environment.Exit(0);
};
// If CloseGame reaches Application.Quit, the handler exits with code 0; otherwise the program
// reports it and returns 1.
exit.CloseGame();
Console.WriteLine("The game did not quit");
return 1;
