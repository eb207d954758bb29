// The host's part for the tests: builds each scene's objects as Unity would load them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each builder makes a fresh object by name and wires it the way the scripts under test expect.
/// The objects that several scenes or hits reuse are handed to Engine.Prefab, and the value it
/// returns is what gets stored.
/// </summary>
static class Host
{
    // A new run: empty engine and saves, ManageCommun started, map and end scenes built when loaded.
    public static CommunData Start()
    {
        // The engine and PlayerPrefs are static and last for the whole process, so each test
        // clears both before anything is built. Otherwise one test's saves would leak into the
        // next.
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        // A fixed seed makes every call to Random.Range give the same sequence in each run, so
        // tests that depend on random spawns repeat exactly.
        UnityEngine.Random.InitState(7);
        // SceneManager.Loaded raises this on each level load. Any name starting with "Jeu" builds
        // a map, and "FinPartieVR" builds the end screen.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name.StartsWith("Jeu")) Map();
            if (scene.name == "FinPartieVR") FinPartie();
        };
        // CommunData sits on an object named ManageCommun. One frame is then run, so the caller
        // gets it after the engine's first frame.
        var comm = new GameObject("ManageCommun").AddComponent<CommunData>();
        Engine.Frame();
        return comm;
    }

    // A screen object: its public sprite fields get sprites; its UI and GameObject fields get fresh
    // objects, all of them or only those named.
    public static T Ui<T>(string name, params string[] fields) where T : Component
    {
        var go = new GameObject(name);
        // The AudioSource goes on before T, so T and the tests find one on the same object, for
        // example through son.GetComponent<AudioSource>().
        go.AddComponent<AudioSource>();
        T c = go.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            // Sprites are set whatever names are passed, and each is named after its field. A
            // field called x gets a sprite named "x", and an x array gets ten sprites, "x1" to
            // "x10". The tests read these names to tell which sprite a script chose.
            if (t == typeof(Sprite)) f.SetValue(c, new Sprite(f.Name));
            else if (t == typeof(Sprite[])) f.SetValue(c, Enumerable.Range(1, 10).Select(i => new Sprite(f.Name + i)).ToArray());
            else if (fields.Length > 0 && !fields.Contains(f.Name)) continue;
            else if (t == typeof(GameObject)) f.SetValue(c, new GameObject(f.Name));
            else if (t.Namespace == "UnityEngine.UI") f.SetValue(c, new GameObject(f.Name).AddComponent(t));
        }
        return c;
    }

    public static NetworkManager Network()
    {
        var go = new GameObject("GestionNetwork");
        go.AddComponent<MyNetManager>();
        // The player prefab built below becomes the NetworkManager's playerPrefab.
        var net = go.AddComponent<NetworkManager>();
        net.playerPrefab = Player();
        return net;
    }

    static GameObject Child(GameObject parent, string name, Vector3 at)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        // The position is set after parenting, so it is measured from the parent.
        go.transform.localPosition = at;
        return go;
    }

    static GameObject Explosion()
    {
        var boum = new GameObject("Boum");
        boum.AddComponent<AudioSource>();
        boum.AddComponent<BoumAnimation>();
        return Engine.Prefab(boum);
    }

    static T Mats<T>(T c) where T : Component
    {
        // GetFields() with no flags returns public fields. Each Material field gets a new Material
        // named after the field.
        foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.FieldType == typeof(Material))) f.SetValue(c, new Material(f.Name));
        return c;
    }

    public static GameObject Player()
    {
        // The "Player" tag is how LocalPlayer finds the players afterwards.
        var p = new GameObject("Player") { tag = "Player" };
        p.AddComponent<NetworkIdentity>();
        p.AddComponent<AudioSource>();
        p.AddComponent<Collider>();
        p.AddComponent<FirstPersonController>();
        var health = p.AddComponent<Health>();
        health.BoumPrefab = Explosion();
        // The life bar is a child placed two units above the player's origin.
        health.laBarreVie = Child(p, "BarreVie", new Vector3(0, 2, 0));
        Mats(p.AddComponent<GestionCouleur>());
        p.AddComponent<IsMine>();
        Child(p, "Tete", new Vector3(0, 1.5f, 0));
        var bras = Child(p, "BrasArme", new Vector3(0.3f, 1.2f, 0.2f));
        Mats(bras.AddComponent<GestionGunGold>());
        Child(bras, "Canon", new Vector3(0, 0, 0.5f)).AddComponent<Renderer>();
        Child(p, "AccrocheViseur", new Vector3(0, 1.4f, 0.6f)).AddComponent<GestionViseur>();
        foreach (var part in new[] { "Corps", "BrasGauche", "BrasDroit" }) Child(p, part, Vector3.zero).AddComponent<Renderer>();
        var control = p.AddComponent<ControlSuite>();
        // The bullet spawn point hangs under the weapon arm, one unit ahead, so it follows the
        // arm.
        control.bulletSpawn = Child(bras, "BulletSpawn", new Vector3(0, 0, 1)).transform;
        var bullet = new GameObject("Bullet");
        bullet.AddComponent<NetworkIdentity>();
        bullet.AddComponent<AudioSource>();
        bullet.AddComponent<Renderer>();
        bullet.AddComponent<Rigidbody>();
        Mats(bullet.AddComponent<MouvementBullet>());
        // Hit reads this bullet prefab back through ControlSuite.bulletPrefab.
        control.bulletPrefab = Engine.Prefab(bullet);
        return Engine.Prefab(p);
    }

    static GameObject Enemy(string name)
    {
        var e = new GameObject(name) { tag = "Enemy" };
        e.AddComponent<NetworkIdentity>();
        e.AddComponent<AudioSource>();
        e.AddComponent<EnemyHealh>().BoumPrefab = Explosion();
        return Engine.Prefab(e);
    }

    static GameObject Weapon(int num)
    {
        var w = new GameObject("Arme" + num);
        w.AddComponent<AudioSource>();
        w.AddComponent<GestionArme>().numeroArme = num;
        return Engine.Prefab(w);
    }

    // A map scene: Panneau with managePartie, InfoBulle, Respawn and weapon points, camera, aim, logos.
    public static void Map()
    {
        var panneau = new GameObject("Panneau");
        panneau.AddComponent<NetworkIdentity>();
        panneau.AddComponent<TextMesh>();
        var partie = panneau.AddComponent<managePartie>();
        partie.InfoBulleObj = new GameObject("InfoBulle").AddComponent<TextMesh>();
        partie.enemyPrefab = Enemy("Enemy1");
        partie.enemyPrefab2 = Enemy("Enemy2");
        partie.enemyPrefab3 = Enemy("Enemy3");
        partie.enemyPrefab4 = Enemy("Enemy4");
        partie.enemyPrefabFly1 = Enemy("EnemyFly1");
        partie.enemyPrefabFly2 = Enemy("EnemyFly2");
        partie.armePrefab2 = Weapon(2);
        partie.armePrefab3 = Weapon(3);
        // Two "Respawn" points sit at opposite corners, (10, 1, 10) and (-10, 1, -10).
        new GameObject("Respawn1") { tag = "Respawn" }.transform.position = new Vector3(10, 1, 10);
        new GameObject("Respawn2") { tag = "Respawn" }.transform.position = new Vector3(-10, 1, -10);
        new GameObject("SpawnArme2") { tag = "SpawnArme2" }.transform.position = new Vector3(5, 1, 0);
        new GameObject("SpawnArme3") { tag = "SpawnArme3" }.transform.position = new Vector3(-5, 1, 0);
        new GameObject("JoueurCamera").AddComponent<GestionCamera>();
        new GameObject("JoueurViseur");
        new GameObject("logos");
    }

    // The end scene: GestionFinPartie with its texts, rigs and the four buttons it finds by name.
    public static void FinPartie()
    {
        // The four buttons exist before GestionFinPartie is added, so it can find each of them by
        // name.
        foreach (var b in new[] { "BackTitle", "StartRetry", "StartContinue", "BackList" }) new GameObject(b);
        Ui<GestionFinPartie>("FinPartie");
    }

    public static GameObject LocalPlayer()
    {
        // Single throws unless exactly one Player-tagged object has a NetworkIdentity reporting
        // isLocalPlayer. A test therefore fails loudly when there is no local player, or more than
        // one.
        return GameObject.FindGameObjectsWithTag("Player").Single(p => p.GetComponent<NetworkIdentity>().isLocalPlayer);
    }

    // Hits the target with fresh bullets of the given colour, as the physics contact would, then runs a frame.
    public static void Hit(GameObject target, int couleur, int times = 1)
    {
        GameObject prefab = LocalPlayer().GetComponent<ControlSuite>().bulletPrefab;
        for (int i = 0; i < times; i++)
        {
            // Every hit uses its own bullet instance, so the colour and any state of one bullet
            // never carry over to the next.
            GameObject bullet = UnityEngine.Object.Instantiate(prefab);
            bullet.GetComponent<MouvementBullet>().setCouleur(couleur);
            bullet.SendMessage("OnCollisionEnter", new Collision(target));
        }
        // One frame runs after all the hits, not one per hit.
        Engine.Frame();
    }

    // Runs a short press of a button: pressed for one frame, then released.
    public static void Press(string button)
    {
        // SetButton stores the next frame number, so GetButtonDown is true only during the frame
        // run here.
        Input.SetButton(button, true);
        Engine.Frame();
        // Releasing removes the entry. Without it a later SetButton(true) would be skipped and
        // never register a new press.
        Input.SetButton(button, false);
    }
}

// Every test fails when a script threw during its frames.
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// xUnit calls Dispose after each test, so any error a script logged during its frames fails
    /// that test.
    /// </summary>
    public void Dispose() { Assert.Empty(Engine.errors); }
}
