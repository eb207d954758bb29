/*
 * Exercises the game scene in several areas: solo start, continue and restart from MenuSingle,
 * wave timing and enemy counts, the end of a match and its rewards, player spawning and camera
 * following, weapon pickups, colour-based damage, colour skins, and managePartie's network
 * serialization. The Solo helper sets the map and builds the single-player menu, and each test
 * calls its start, continue or restart method. Progress is read from the "Panneau" TextMesh, which
 * also carries managePartie, and from CommunData. Displayed waves are one above comm.getWave(),
 * for example 4 shows as "Wave 5".
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class PartieTests : SceneTest
{
    /// <summary>
    /// managePartie is found on the "Panneau" object whose TextMesh shows the wave panel.
    /// </summary>
    static managePartie Partie() { return GameObject.Find("Panneau").GetComponent<managePartie>(); }
    static GameObject[] Enemies() { return GameObject.FindGameObjectsWithTag("Enemy"); }
    static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

    // A solo game hosted from MenuSingle, as its start button does.
    static GestionBouton Solo(CommunData comm, int map)
    {
        // The map is set before the menu is built, so the start methods load that map's scene.
        comm.setMap(map);
        if (GameObject.Find("GestionNetwork") == null) Host.Network();
        var menu = Host.Ui<GestionBouton>("MenuSingle", "afficheArgent", "affichePourServeur");
        Engine.Frame();
        return menu;
    }

    [Fact]
    public void SoloStartContinueAndRestartHostTheMapScene()
    {
        CommunData comm = Host.Start();
        comm.setWave(7);
        comm.setReseau(2);
        Solo(comm, 9).StartSingle();
        // Starting solo overrides the preset values: mode 1, wave 0 and reseau 0, with a local
        // host that is both server and client.
        Assert.Equal(("Jeu09-garden", 1, 0, 0), (Application.loadedLevelName, comm.getMode(), comm.getWave(), comm.getReseau()));
        Assert.True(NetworkServer.active && NetworkClient.active);
        Assert.NotNull(Host.LocalPlayer());

        NetworkManager net = GameObject.Find("GestionNetwork").GetComponent<NetworkManager>();
        net.StopHost();
        // savedWave2 is the saved wave for map 2; ContinueSingle turns the 5 into wave 4, which
        // the panel shows as "Wave 5".
        PlayerPrefs.SetInt("savedWave2", 5);
        Solo(comm, 2).ContinueSingle();
        Assert.Equal(("Jeu02-foret", 4), (Application.loadedLevelName, comm.getWave()));
        Engine.Frame();
        Assert.Equal("Wave 5\nNext wave in 10 s", Text("Panneau"));

        // offlineScene is set first so stopping the host returns to MenuSingle, where RestartWave
        // reloads the map with exactly one player.
        net.offlineScene = "MenuSingle";
        net.StopHost();
        Solo(comm, 2).RestartWave();
        Assert.Equal("Jeu02-foret", Application.loadedLevelName);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
    }

    [Fact]
    public void WaveMatchCountsDownSpawnsSavesAndRevives()
    {
        CommunData comm = Host.Start();
        Solo(comm, 3).StartSingle();
        Engine.Frame();
        Assert.Null(GameObject.Find("logos"));
        // The two weapon pickups spawn at x = 5 and x = -5, one unit up.
        Assert.Equal(new Vector3(5, 1, 0), GameObject.Find("Arme2(Clone)").transform.position);
        Assert.Equal(new Vector3(-5, 1, 0), GameObject.Find("Arme3(Clone)").transform.position);
        Assert.Equal(("Wave 1\nNext wave in 10 s", "Next wave in 10 s"), (Text("Panneau"), Text("InfoBulle")));
        // Starting a wave saves it as the progress for map 3.
        Assert.Equal(1, PlayerPrefs.GetInt("savedWave3"));
        // The countdown is ten seconds: no enemy at 9.8 s, one at 10.1 s for wave 1.
        Engine.Run(9.8f);
        Assert.Empty(Enemies());
        Engine.Run(0.3f);
        Assert.Single(Enemies());
        Assert.Equal(("Wave 1\nEnemies to kill ; 1/1", ""), (Text("Panneau"), Text("InfoBulle")));

        Health health = Host.LocalPlayer().GetComponent<Health>();
        // A player at zero health is revived to 100 when the last enemy dies and the next wave's
        // countdown starts.
        health.currentHealth = 0;
        Object.Destroy(Enemies()[0]);
        Engine.Run(0.3f);
        Assert.Equal(("Wave 2\nNext wave in 10 s", 100f), (Text("Panneau"), health.currentHealth));
        Assert.Equal(1, comm.getWave());
    }

    [Fact]
    public void WaveTenSpawnsEighteenAndStuckEnemiesMoveAfterAMinute()
    {
        CommunData comm = Host.Start();
        PlayerPrefs.SetInt("savedWave1", 10);
        Solo(comm, 1).ContinueSingle();
        // Wave 10 spawns 18 enemies once its 10-second countdown ends.
        Engine.Run(10.2f);
        Assert.Equal(18, Enemies().Length);
        Assert.Equal("Wave 10\nEnemies to kill ; 18/18", Text("Panneau"));
        Vector3[] before = Enemies().Select(e => e.transform.position).ToArray();
        // For just under a minute enemies keep their positions; just after the minute they are
        // placed within 10 units of the origin on x and z.
        Engine.Run(59.8f);
        Assert.Equal(before, Enemies().Select(e => e.transform.position));
        Engine.Run(0.3f);
        Assert.All(Enemies(), e => Assert.True(System.Math.Abs(e.transform.position.x) <= 10 && System.Math.Abs(e.transform.position.z) <= 10));
    }

    [Fact]
    public void OnlineWavesEndAfterWaveTwentyAndCoopEndsWhenAllAreDead()
    {
        CommunData comm = Host.Start();
        Solo(comm, 1);
        comm.setReseau(2);
        comm.setWave(20);
        NetworkManager net = GameObject.Find("GestionNetwork").GetComponent<NetworkManager>();
        net.onlineScene = "Jeu01-entrainement";
        // Online with comm wave 20, the match ends within 4.3 s on FinPartieVR with a red score of
        // 20.
        net.StartHost();
        Engine.Run(4.3f);
        Assert.Equal(("FinPartieVR", 20), (Application.loadedLevelName, comm.getScoreRouge()));

        comm.setReseau(1);
        comm.setWave(3);
        net.StartHost();
        // The added player is not the local one, so its FirstPersonController stays disabled.
        GameObject other = Object.Instantiate(net.playerPrefab);
        Engine.Frame();
        Assert.False(other.GetComponent<FirstPersonController>().enabled);
        // In COOP the match goes on while another player lives; only after the second death does
        // it end, with a red score of 4 for comm wave 3.
        Host.Hit(Host.LocalPlayer(), 0, 5);
        Engine.Run(6);
        Assert.Equal("Jeu01-entrainement", Application.loadedLevelName);
        Host.Hit(other, 0, 5);
        Engine.Run(5);
        Assert.Equal(("FinPartieVR", 4), (Application.loadedLevelName, comm.getScoreRouge()));
    }

    [Fact]
    public void PlayerSpawnsAtARespawnFollowsTheCameraAndPicksUpWeapons()
    {
        CommunData comm = Host.Start();
        Solo(comm, 1).StartSingle();
        GameObject.Find("JoueurCamera").transform.rotation = Quaternion.Euler(20, 90, 0);
        Engine.Run(0.2f);
        GameObject player = Host.LocalPlayer();
        Vector3 at = player.transform.position;
        // The spawn point is one of two positions, so either is accepted.
        Assert.True(at == new Vector3(10, 1, 10) || at == new Vector3(-10, 1, -10));
        Assert.Equal(at + new Vector3(0, 1.5f, 0), GameObject.Find("JoueurCamera").transform.position);
        // The body takes only the camera's yaw, while the head takes its full pitch and yaw.
        Assert.Equal(new Vector3(0, 90, 0), player.transform.eulerAngles);
        Transform tete = player.GetComponentsInChildren<Transform>().First(t => t.name == "Tete");
        Assert.Equal(new Vector3(20, 90, 0), tete.eulerAngles);
        Assert.True(player.GetComponent<FirstPersonController>().enabled);

        GameObject arme = GameObject.Find("Arme2(Clone)");
        arme.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        // A picked-up weapon is moved to y = 80 out of play and returns to its spawn point about
        // 30 s later.
        Assert.Equal(80, arme.transform.position.y);
        Input.SetButton("Fire1", true);
        Engine.Run(0.2f);
        // Holding Fire1 for 0.2 s produces two bullets.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "Bullet(Clone)"));
        Input.SetButton("Fire1", false);
        Engine.Run(29.7f);
        Assert.Equal(80, arme.transform.position.y);
        Engine.Run(0.3f);
        Assert.Equal(new Vector3(5, 1, 0), arme.transform.position);
    }

    [Fact]
    public void HitsFollowTheColourRulesAndKillWithAnExplosion()
    {
        CommunData comm = Host.Start();
        Solo(comm, 1).StartSingle();
        Engine.Run(10.1f);
        GameObject enemy = Enemies()[0];
        Host.Hit(enemy, 0);
        // A colour 0 hit leaves the enemy at 50; the colour 2 hits bring it to 10, and one more
        // kills it.
        Assert.Equal(50f, enemy.GetComponent<EnemyHealh>().currentHealth);
        Host.Hit(enemy, 2, 4);
        Assert.Equal(10f, enemy.GetComponent<EnemyHealh>().currentHealth);
        Host.Hit(enemy, 2);
        Assert.True(enemy == null);
        GameObject boum = GameObject.Find("Boum(Clone)");
        // Death spawns a Boum explosion at scale 3 that is gone within 0.2 s.
        Assert.Equal(new Vector3(3, 3, 3), boum.transform.localScale);
        Engine.Run(0.2f);
        Assert.True(boum == null);

        GameObject player = Host.LocalPlayer();
        Health health = player.GetComponent<Health>();
        Host.Hit(player, 2);
        // In mode 1 a colour 2 hit does no harm, while a colour 0 hit removes 20.
        Assert.Equal(100f, health.currentHealth);
        Host.Hit(player, 0);
        Assert.Equal(80f, health.currentHealth);
        // The health bar depth is 0.002 per health point: 80 health gives 0.16.
        Assert.Equal(0.16f, health.laBarreVie.transform.localScale.z, 4);
        comm.setMode(2);
        // In mode 2 a colour 1 hit is ignored and a colour 3 hit removes 20.
        Host.Hit(player, 1);
        Assert.Equal(80f, health.currentHealth);
        Host.Hit(player, 3);
        Assert.Equal(60f, health.currentHealth);

        comm.setMode(1);
        player.GetComponent<ControlSuite>().setNumArme(3);
        Host.Hit(player, 0, 3);
        // A death with weapon 3 sets health to 0, moves the player to (0, 100, 0) and spawns an
        // explosion.
        Assert.Equal((0f, new Vector3(0, 100, 0)), (health.currentHealth, player.transform.position));
        Assert.NotNull(GameObject.Find("Boum(Clone)"));
        Host.Press("Fire2");
        // After death, Fire2 does not turn aiming on.
        Assert.False(player.GetComponent<ControlSuite>().getVising());

        var spawner = new GameObject("Spawner").AddComponent<EnemySpawner>();
        spawner.enemyPrefab = Partie().enemyPrefab;
        // Spawning the spawner on the server leaves three enemies in the scene.
        NetworkServer.Spawn(spawner.gameObject);
        Assert.Equal(3, Enemies().Length);
    }

    [Fact]
    public void PlayerColourPaintsTheBodyAndTheGoldGunSkinsTheWeapon()
    {
        CommunData comm = Host.Start();
        comm.setCouleur(4);
        comm.setGoldGun(1);
        Solo(comm, 1).StartSingle();
        Engine.Frame();
        var renderers = Host.LocalPlayer().GetComponentsInChildren<Renderer>();
        // Colour 4 gives "Mvert" to the three body renderers, and the gold gun gives "Mor" to the
        // first.
        Assert.Equal(new[] { "Mor", "Mvert", "Mvert", "Mvert" }, renderers.Select(r => r.material.name));

        comm.setReseau(2);
        NetworkManager net = GameObject.Find("GestionNetwork").GetComponent<NetworkManager>();
        net.offlineScene = "MenuSingle";
        net.StopHost();
        net.StartHost();
        // The three added players hold colours 1, 2 and 1 before the frame step.
        foreach (int c in new[] { 1, 2, 1 }) Object.Instantiate(net.playerPrefab).GetComponent<GestionCouleur>().couleurJoueur = c;
        Engine.Frame();
        // The local player ends on colour 3, which none of the others holds, and CommunData
        // records it.
        Assert.Equal((3, 3), (Host.LocalPlayer().GetComponent<GestionCouleur>().GetCouleur(), comm.getCouleur()));
        Assert.Null(Host.LocalPlayer().GetComponentsInChildren<Renderer>()[0].material);
    }

    [Fact]
    public void SoloDeathEndsTheMatchWithWaveSquaredCoinsAndItsButtons()
    {
        CommunData comm = Host.Start();
        Solo(comm, 1).StartSingle();
        comm.setWave(2);
        Engine.Frame();
        Host.Hit(Host.LocalPlayer(), 0, 5);
        // Death shows the end screen after five seconds: the map is still loaded at 4.8 s and
        // FinPartieVR at 5 s.
        Engine.Run(4.8f);
        Assert.Equal("Jeu01-entrainement", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal(("FinPartieVR", 3), (Application.loadedLevelName, comm.getScoreRouge()));
        Engine.Frame();
        var fin = GameObject.Find("FinPartie").GetComponent<GestionFinPartie>();
        Assert.False(NetworkServer.active || NetworkClient.active);
        // The gain is the reached wave squared: wave 3 gives +9, and the money starts at 9.
        Assert.Equal(("+9", "9", "-< CONGRATULATION >-"), (fin.afficheGain.text, fin.afficheArgent.text, fin.afficheTitreBravo.text));
        Assert.StartsWith("You have reached the wave 3, choose 'Back to Title'", fin.affichePhraseBravo.text);
        Assert.NotNull(GameObject.Find("StartRetry"));
        Assert.Null(GameObject.Find("BackList"));
        // Solo offers StartRetry and not BackList, and shows the scene camera instead of the
        // player camera.
        Assert.True(fin.obCamera.activeSelf && !fin.obJoueurCamera.activeSelf);

        fin.RestartWave();
        Assert.Equal("Jeu01-entrainement", Application.loadedLevelName);
        Engine.Frame();
        Assert.Equal("Wave 3\nNext wave in 10 s", Text("Panneau"));
        Host.Hit(Host.LocalPlayer(), 0, 5);
        Engine.Run(5);
        // reseau 2 is set before the end screen appears, so it shows the online buttons; the money
        // reaches 18 from the two +9 gains.
        comm.setReseau(2);
        Engine.Frame();
        fin = GameObject.Find("FinPartie").GetComponent<GestionFinPartie>();
        Assert.Equal(("+9", "18"), (fin.afficheGain.text, fin.afficheArgent.text));
        Assert.NotNull(GameObject.Find("BackList"));
        Assert.Null(GameObject.Find("StartRetry"));
        fin.LaunchMultiOnline();
        Engine.Frame();
        Assert.Equal("MenuMultiOnline", Application.loadedLevelName);
        // Going back to the online menu leaves no GestionNetwork in the scene.
        Assert.Null(GameObject.Find("GestionNetwork"));
        fin.LaunchTitre();
        Assert.Equal("Titre", Application.loadedLevelName);
    }

    [Fact]
    public void NetworkStateRoundTripsInFullAndChangedOnly()
    {
        Host.Start();
        var a = new GameObject("A").AddComponent<managePartie>();
        var b = new GameObject("B").AddComponent<managePartie>();
        a.NetworkTextAffiche = "Wave 3";
        a.NetworkmodeJeu = 2;
        a.Networkwinner = 4;
        a.NetworkscoreVert = 300;
        var w = new NetworkWriter();
        // With initialState true, every synced field is written and read back into the second
        // object.
        Assert.True(a.OnSerialize(w, true));
        b.OnDeserialize(new NetworkReader(w.ToArray()), true);
        Assert.Equal(("Wave 3", 2, 4, 300), (b.NetworkTextAffiche, b.NetworkmodeJeu, b.Networkwinner, b.NetworkscoreVert));

        var c = new GameObject("C").AddComponent<managePartie>();
        w = new NetworkWriter();
        Assert.False(c.OnSerialize(w, false));
        // With nothing changed, OnSerialize returns false and writes only a zero change mask.
        Assert.Equal(new byte[] { 0 }, w.ToArray());
        c.NetworkpartieFinie = true;
        c.NetworkscoreRouge = 20;
        w = new NetworkWriter();
        Assert.True(c.OnSerialize(w, false));
        // Only the two changed fields are sent; the fields not sent keep their earlier values on
        // the receiver.
        b.OnDeserialize(new NetworkReader(w.ToArray()), false);
        Assert.Equal(("Wave 3", true, 20, 300), (b.NetworkTextAffiche, b.NetworkpartieFinie, b.NetworkscoreRouge, b.NetworkscoreVert));
    }
}
