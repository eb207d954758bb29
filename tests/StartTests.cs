/*
 * Checks the splash scene's defaults and delay, then the shooting and sniper aiming of a player
 * hosted on the training map.
 */
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void SplashSetsDefaultsThenLoadsMenuChoixVRAfterFourSeconds()
    {
        CommunData comm = Host.Start();
        comm.setControle(3);
        comm.setMode(2);
        new GameObject("BralaLixScene").AddComponent<BralaLixScene>();
        Engine.Run(3.9f);
        Assert.Equal("", Application.loadedLevelName);
        // Before four seconds no scene is loaded, but controle, couleur and mode are already reset
        // to 1.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { comm.getControle(), comm.getCouleur(), comm.getMode() });
        Engine.Run(0.2f);
        Assert.Equal("MenuChoixVR", Application.loadedLevelName);
        // ManageCommun survives the scene change.
        Assert.True(GameObject.Find("ManageCommun") != null);
    }

    [Fact]
    public void PlayerFiresBulletsOfItsColourAndAimsWithTheSniper()
    {
        CommunData comm = Host.Start();
        comm.setCouleur(3);
        NetworkManager net = Host.Network();
        net.onlineScene = "Jeu01-entrainement";
        net.StartHost();
        Engine.Frame();
        GameObject player = Host.LocalPlayer();

        Host.Press("Fire1");
        Engine.Frame();
        var bullet = GameObject.Find("Bullet(Clone)").GetComponent<MouvementBullet>();
        // The bullet takes the player's colour 3, shown with the Mjaune material.
        Assert.Equal(3, bullet.couleurbullet);
        Assert.Equal("Mjaune", bullet.GetComponent<Renderer>().material.name);
        // The bullet flies along the player's facing at speed 6.
        Assert.Equal(player.transform.forward * 6, bullet.GetComponent<Rigidbody>().velocity);

        // Picking up Arme3 lets Fire2 turn on aiming, and the sight then sits at the camera
        // position.
        GameObject.Find("Arme3(Clone)").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Host.Press("Fire2");
        Engine.Frame();
        Assert.True(player.GetComponent<ControlSuite>().getVising());
        Vector3 aim = player.GetComponentsInChildren<GestionViseur>()[0].transform.position;
        Assert.Equal(aim, GameObject.Find("JoueurCamera").transform.position);
    }
}
