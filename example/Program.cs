// The start: does the Unity host's part for the game's scripts. It builds the scene in code, runs
// frames on the engine stand-in, delivers contacts through SendMessage and prints what changed.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// Each GameObject joins Engine.scene and runs its scripts' Awake inside its constructor; Start
// waits for the first Frame.
var scene = new Scene();
// Destruction only sets a flag, so Report can still read this component's fields after boss ==
// null turns true.
var boss = scene.wizard.GetComponent<Wizard>();
float time = 0;

// Frame(0) advances no timer but still runs Start, Update and the destroys queued since the last
// frame.
void Frame(float seconds)
{
    Engine.RunFrame(seconds);
    time += seconds;
}

void Report(string what)
{
    var wizard = scene.wizard.transform.position;
    var camera = scene.camera.transform.position;
    // Only Bullets on active objects in the scene are counted, so the projectile prefab never is.
    Console.WriteLine($"{time,4:0.0} s {what,-26} wizard ({wizard.x:0.0}, {wizard.y:0.0}) dir {boss.direction} health {boss.health}, " +
        $"projectiles {Object.FindObjectsOfType<Bullet>().Length}, waves active {scene.WavesActive}, " +
        $"player health {scene.player.GetComponent<PlayerMovment>().currentHealth}, camera ({camera.x}, {camera.y}, {camera.z})");
}

scene.music.GetComponent<Music>().PlayMusic();
for (int second = 1; second <= 3; second++)
{
    for (int i = 0; i < 10; i++) Frame(0.1f);
    Report("");
}
// Collide and Trigger call the scripts at once, outside any frame; destroys they ask for wait for
// the next Frame.
Scene.Collide(scene.wizard, scene.wall);
Report("wizard hits the Wall");
Scene.Collide(scene.wizard, scene.player);
Report("wizard touches the Player");
// Indexing needs a live projectile; the tests give each one a two-second life and expect shots
// every half second.
Scene.Trigger(Object.FindObjectsOfType<Bullet>()[0].gameObject, scene.wall);
// Removes the projectile before the report counts it.
Frame(0);
Report("projectile hits the Wall");
// The overloaded != turns false once the wizard is destroyed; at one health per hit, as tested,
// that takes 16 swings.
while (scene.wizard != null)
{
    Scene.Trigger(scene.wizard, scene.Swing());
    Frame(0.1f);
    Report("sword hits the wizard");
}
// Removes every object not marked by DontDestroyOnLoad; the tests expect the music object to be
// among those kept.
Engine.LoadScene();
Console.WriteLine($"scene changed: music kept {scene.music != null}, playing {scene.music.GetComponent<AudioSource>().isPlaying}");

/// <summary>The game's scene, built in code from the real scripts.</summary>
public class Scene
{
    public readonly GameObject player, camera, music, wall, wizard, projectile, burst, sword;
    public readonly GameObject[] blueCrabs, moreCrabs, dragons;

    /// <summary>
    /// Awake runs inside each constructor, before the tags and fields set after it here, so scripts
    /// see those values only from Start on.
    /// </summary>
    public Scene()
    {
        player = new GameObject("Player", typeof(PlayerMovment), typeof(Animator), typeof(Collider2D)) { tag = "Player" };
        player.transform.position = new Vector3(1, 2, 0);
        player.GetComponent<PlayerMovment>().currentHealth = 5;
        camera = new GameObject("Camera", typeof(CamFollow));
        music = new GameObject("Music", typeof(AudioSource), typeof(Music));
        wall = new GameObject("Wall", typeof(Collider2D)) { tag = "Wall" };

        // A prefab leaves the scene, so no frame or search reaches it; Instantiate clones it with
        // its scripts' awake and started flags reset.
        burst = Engine.Prefab(new GameObject("Burst", typeof(ParticleSystem), typeof(ParticlesTimer)));
        burst.GetComponent<ParticlesTimer>().timer = 1;
        var spark = Engine.Prefab(new GameObject("Spark", typeof(ParticlesTimer)));
        spark.GetComponent<ParticlesTimer>().timer = 0.5f;
        projectile = Engine.Prefab(new GameObject("Bullet", typeof(Bullet), typeof(Rigidbody2D)));
        projectile.GetComponent<Bullet>().particleEffect = spark;
        sword = Engine.Prefab(new GameObject("Sword", typeof(Sword), typeof(Collider2D)) { tag = "Sword" });
        sword.GetComponent<Sword>().swordParticles = burst;
        // Scripts set this system and then clone its prefab; the clone copies the colour and size
        // as they stand at that moment.
        sword.GetComponent<Sword>().ps = burst.GetComponent<ParticleSystem>();

        // Minions start inactive, so no frame runs them and WavesActive reads 0/0/0.
        blueCrabs = new[] { Crab(), Crab() };
        moreCrabs = new[] { Crab() };
        dragons = new[] { Dragon() };

        wizard = new GameObject("Wizard", typeof(Wizard), typeof(Animator), typeof(Collider2D));
        var boss = wizard.GetComponent<Wizard>();
        boss.health = 16;
        boss.speed = 1;
        boss.thrust = 5;
        boss.projectile = projectile;
        boss.swordParticles = burst;
        boss.ps = burst.GetComponent<ParticleSystem>();
        boss.wizardDeathParticlesSize = 3;
        boss.BlueCrabs = blueCrabs;
        boss.MoreCrabs = moreCrabs;
        boss.Dragons = dragons;
    }

    /// <summary>How many minions of each wave are active, as "blue/more/dragons".</summary>
    public string WavesActive =>
        string.Join("/", new[] { blueCrabs, moreCrabs, dragons }.Select(w => w.Count(m => m != null && m.activeSelf)));

    /// <summary>A new swing of the Player's sword.</summary>
    public GameObject Swing() => Object.Instantiate(sword, player.transform.position, Quaternion.identity);

    /// <summary>
    /// Calls OnTriggerEnter2D on each script of target with the other object's Collider2D; scripts
    /// lacking that method are passed over.
    /// </summary>
    public static void Trigger(GameObject target, GameObject other) =>
        target.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());

    public static void Collide(GameObject target, GameObject other) =>
        target.SendMessage("OnCollisionEnter2D", new Collision2D(other));

    GameObject Crab()
    {
        var crab = new GameObject("Crab", typeof(Crab)) { tag = "Crab" };
        var script = crab.GetComponent<Crab>();
        script.swordParticles = burst;
        script.ps = burst.GetComponent<ParticleSystem>();
        script.crabDeathParticlesSize = 0.5f;
        crab.SetActive(false);
        return crab;
    }

    GameObject Dragon()
    {
        var dragon = new GameObject("Dragon", typeof(Dragon));
        var script = dragon.GetComponent<Dragon>();
        script.swordParticles = burst;
        script.ps = burst.GetComponent<ParticleSystem>();
        script.dragonDeathParticlesSize = 1.5f;
        dragon.SetActive(false);
        return dragon;
    }
}
