/*
 * Drives the multiplayer menus and network scenes by stepping the engine with Engine.Frame and
 * Engine.Run. The tests then assert on the UI text, the loaded scene and the values held in the
 * shared CommunData returned by Host.Start. LanMenu and OnlineMenu create GestionNetwork only when
 * it is absent, build the menu and step one frame so the menu's start-up code has run before it is
 * used. LAN tests add NetworkDiscovery broadcasters, online tests register matches with
 * NetworkMatch, and versus tests instantiate the player prefab to add players. Timed assertions
 * use Run lengths chosen to fall just before or just after the game's delays.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.UI;
using Xunit;

public class MultiTests : SceneTest
{
    /// <summary>
    /// Reads the TextMesh text of a named scene object; GameObject.Find returns null for a missing
    /// name, so a missing object surfaces as a NullReferenceException rather than a failed
    /// assertion.
    /// </summary>
    static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

    static GestionBouton LanMenu(CommunData comm)
    {
        // Reusing an existing GestionNetwork keeps a second call, made after StopHost, from adding
        // a second network object.
        if (GameObject.Find("GestionNetwork") == null) Host.Network();
        var menu = Host.Ui<GestionBouton>("MenuMultijoueur", "afficheArgent", "btCOOP", "btVERSUS", "btMap");
        Engine.Frame();
        return menu;
    }

    /// <summary>
    /// Starts a separate discovery broadcaster as a server, so the client's listener sees another
    /// host on the LAN.
    /// </summary>
    static void Announce(string name)
    {
        var other = new GameObject(name).AddComponent<NetworkDiscovery>();
        other.Initialize();
        other.StartAsServer();
    }

    [Fact]
    public void LanHostAnnouncesItselfAndAClientJoinsTheFirstHostHeard()
    {
        CommunData comm = Host.Start();
        comm.setMap(5);
        GestionBouton menu = LanMenu(comm);
        var disco = GameObject.Find("GestionNetwork").GetComponent<MyNetManager>();
        var net = GameObject.Find("GestionNetwork").GetComponent<NetworkManager>();
        // Opening state: screen "M", discovery GUI hidden, and COOP highlighted as the default
        // mode.
        Assert.Equal(("M", false, "btCOOPActive"), (comm.getScreen(), disco.showGUI, menu.btCOOP.image.sprite.name));
        menu.selectMode(2);
        Assert.Equal("btVERSUSActive", menu.btVERSUS.image.sprite.name);
        menu.StartServeur();
        // Map 5, set above, selects Jeu05-hiver; reseau 1 and role 2 mark a LAN server, with eight
        // connections allowed.
        Assert.Equal((1, 2, 8, "Jeu05-hiver"), (comm.getReseau(), comm.getClientouserveur(), net.maxConnections, Application.loadedLevelName));
        Assert.True(disco.running && NetworkServer.active);

        // With offlineScene set first, StopHost lands on Titre; the frame step lets that scene
        // change complete before the menu is built again.
        net.offlineScene = "Titre";
        net.StopHost();
        new GameObject("Menage").AddComponent<menage>().laWaitZone = new GameObject("WaitZone");
        Engine.Frame();
        menu = LanMenu(comm);
        menu.StartClient();
        // Looked up again after the restart so the assertions read the current GestionNetwork
        // components.
        disco = GameObject.Find("GestionNetwork").GetComponent<MyNetManager>();
        net = GameObject.Find("GestionNetwork").GetComponent<NetworkManager>();
        // The client is listening for broadcasts but has not connected yet.
        Assert.True(disco.running && !NetworkClient.active);
        Announce("Host1");
        Announce("Host2");
        // Two hosts announce, but the client connects once to the loopback address, takes role 1,
        // and stops listening.
        Assert.Equal(("127.0.0.1", 1, false), (net.networkAddress, comm.getClientouserveur(), disco.running));
        Assert.True(NetworkClient.active && !NetworkServer.active);
    }

    [Fact]
    public void VersusCountsKillsPerColourRevivesAndEndsAtTwenty()
    {
        CommunData comm = Host.Start();
        comm.setMode(2);
        LanMenu(comm).StartServeur();
        // A second player of colour 2 joins; both frames are needed before the versus logos and
        // the score panel appear.
        GameObject other = Object.Instantiate(GameObject.Find("GestionNetwork").GetComponent<NetworkManager>().playerPrefab);
        other.GetComponent<GestionCouleur>().couleurJoueur = 2;
        Engine.Frame();
        Engine.Frame();
        Assert.True(GameObject.Find("logos") != null);
        Assert.Equal("VERSUS\n \n 0      0\n \n 0      0\n \n", Text("Panneau"));
        GameObject me = Host.LocalPlayer();
        // Twenty kills by colour 2; the first one is checked in detail for the kill notice, the
        // score change and the revive to 100 health.
        for (int kill = 1; kill <= 20; kill++)
        {
            Host.Hit(me, 2, 5);
            if (kill == 1)
            {
                Assert.Equal("<color=blue>blue</color> kill <color=red>red</color>", Text("InfoBulle"));
                Assert.Equal("VERSUS\n \n 0      1\n \n 0      0\n \n", Text("Panneau"));
                Assert.Equal(100f, me.GetComponent<Health>().currentHealth);
            }
        }
        // After the wait and one more hit, the match ends on FinPartieVR with colour 2 as winner
        // and blue at 20 against red at 0.
        Engine.Run(1.2f);
        Host.Hit(me, 2, 5);
        Engine.Run(1f);
        Assert.Equal(("FinPartieVR", 2, 20, 0), (Application.loadedLevelName, comm.getWinner(), comm.getScoreBleu(), comm.getScoreRouge()));
        Engine.Frame();
        var fin = GameObject.Find("FinPartie").GetComponent<GestionFinPartie>();
        // The local player lost, so the title reads "YOU LOSE" and the gain is +10.
        Assert.Equal(("-< YOU LOSE !! >-", "+10"), (fin.afficheTitreBravo.text, fin.afficheGain.text));
        Assert.False(NetworkServer.active || NetworkClient.active);
        // With the local colour set to the winner, reloading the end scene shows a win of +200;
        // the total of 210 is the earlier 10 plus 200.
        comm.setCouleur(2);
        Application.LoadLevel("FinPartieVR");
        Engine.Frame();
        fin = GameObject.Find("FinPartie").GetComponent<GestionFinPartie>();
        Assert.Equal(("-< YOU WIN !! >-", "+200", "210"), (fin.afficheTitreBravo.text, fin.afficheGain.text, fin.afficheArgent.text));
    }

    [Fact]
    public void OnlineVersusCountsPlayersAndNoticesJoinsAndLeaves()
    {
        CommunData comm = Host.Start();
        comm.setMode(2);
        LanMenu(comm).StartServeur();
        // reseau 2 switches the panel to the online player count out of eight.
        comm.setReseau(2);
        Engine.Run(1.2f);
        Assert.EndsWith("Player online ; 1/8", Text("Panneau"));
        GameObject other = Object.Instantiate(GameObject.Find("GestionNetwork").GetComponent<NetworkManager>().playerPrefab);
        Engine.Run(0.6f);
        Assert.Equal("New player joins the game", Text("InfoBulle"));
        Assert.EndsWith("Player online ; 2/8", Text("Panneau"));
        // After three seconds the join notice has cleared, so the leave notice that follows is a
        // fresh message.
        Engine.Run(3);
        Assert.Equal("", Text("InfoBulle"));
        Object.Destroy(other);
        Engine.Run(0.6f);
        Assert.Equal("One player left the game", Text("InfoBulle"));
    }

    static void Match(string name, uint size)
    {
        // The first character of the name is read back as the map index and the rest as the shown
        // name; the empty password and the callback that ignores its result only register the
        // match.
        new GameObject("Other").AddComponent<NetworkMatch>().CreateMatch(name, size, true, "", "", "", 0, 4, (ok, info, m) => { });
    }

    static GestionBoutonMultiOnline OnlineMenu()
    {
        if (GameObject.Find("GestionNetwork") == null) Host.Network();
        var menu = Host.Ui<GestionBoutonMultiOnline>("MenuMultiOnline");
        Engine.Frame();
        return menu;
    }

    [Fact]
    public void OnlineMenuListsJoinsAndCreatesMatches()
    {
        CommunData comm = Host.Start();
        Match("9COOP-Bob", 8);
        Match("0VS-Full", 1);
        GestionBoutonMultiOnline menu = OnlineMenu();
        Assert.Equal(("Please Wait ...", true, "No Match"), (menu.TxtFondWait.text, menu.ImgFondWait.gameObject.activeSelf, menu.NameMatch1.text));
        Engine.Run(2);
        Assert.False(menu.ImgFondWait.gameObject.activeSelf);
        // "9COOP-Bob" shows as "COOP-Bob" with sprite btMapX10, and "0VS-Full" with btMapX1: the
        // sprite number is the leading digit plus one.
        Assert.Equal(("COOP-Bob", "1/8", "btMapX10"), (menu.NameMatch1.text, menu.NbJoueurMatch1.text, menu.MapMatch1.sprite.name));
        Assert.Equal(("VS-Full", "btMapX1", "No Match"), (menu.NameMatch2.text, menu.MapMatch2.sprite.name, menu.NameMatch3.text));
        // The limit reads in waves for COOP; after setMode(2) it reads "20 pts".
        Assert.Equal("20 waves", menu.TxtLimit.text);

        // The match of size 1 already holds its creator, so joining is refused; the error panel
        // closes within 3.1 s and no client is started.
        menu.JoinPartieEnLigne(1);
        Assert.Equal(("Error\nMatch is full", true), (menu.TxtFondWait.text, menu.ImgFondWait.gameObject.activeSelf));
        Engine.Run(3.1f);
        Assert.False(menu.ImgFondWait.gameObject.activeSelf || NetworkClient.active);
        menu.JoinPartieEnLigne(0);
        // A successful join sets reseau 2 (online) and role 1 (client).
        Assert.Equal(("Join COOP-Bob\nPlease wait ...", 2, 1), (menu.TxtFondWait.text, comm.getReseau(), comm.getClientouserveur()));
        Assert.True(NetworkClient.active && !NetworkServer.active);

        // selectionMap(8) leaves the map at 1 and the picker open, while map 9 is accepted once
        // unlock9 is set, closing the picker and updating the map button.
        PlayerPrefs.SetInt("unlock9", 1);
        menu.LaunchShowMap();
        menu.selectionMap(8);
        Assert.Equal((1, true), (comm.getMap(), menu.ImgFondMap.gameObject.activeSelf));
        menu.selectionMap(9);
        Assert.Equal((9, false, "btMapX9"), (comm.getMap(), menu.ImgFondMap.gameObject.activeSelf, menu.btMap.image.sprite.name));
        // A failed creation callback puts its message on the wait panel after "Error".
        menu.OnMatchCreate(false, "Refused", null);
        Assert.Equal("Error\nRefused", menu.TxtFondWait.text);
        comm.setMode(2);
        Engine.Frame();
        Assert.Equal("20 pts", menu.TxtLimit.text);
        menu.LaunchCreateMatch();
        // The proposed server name is "BG-" followed by five digits.
        Assert.Matches("^BG-[0-9]{5}$", menu.SaisirNomServeur.text);
        Assert.True(menu.ImgFondCreate.gameObject.activeSelf);
        menu.createPartieEnLigne();
        Assert.Equal(("Jeu09-garden", 2), (Application.loadedLevelName, comm.getClientouserveur()));
        Assert.True(NetworkServer.active);
        // The created match name starts with "8", which is map 9 minus one, the form the list
        // decodes back into btMapX9, followed by the mode tag "VS-".
        Assert.StartsWith("8VS-BG-", GameObject.Find("GestionNetwork").GetComponent<NetworkManager>().matchName);
    }

    [Fact]
    public void OnlineListPagesFiveMatchesAtATime()
    {
        Host.Start();
        for (int i = 1; i <= 6; i++) Match("0COOP-" + i, 8);
        GestionBoutonMultiOnline menu = OnlineMenu();
        Engine.Run(2);
        // With six matches only the right arrow shows, so a page holds five.
        Assert.True(menu.BtDroite.gameObject.activeSelf && !menu.BtGauche.gameObject.activeSelf);
        menu.changePage(1);
        Assert.Equal(("COOP-6", "No Match"), (menu.NameMatch1.text, menu.NameMatch2.text));
        Assert.True(menu.BtGauche.gameObject.activeSelf && !menu.BtDroite.gameObject.activeSelf);
        for (int i = 7; i <= 11; i++) Match("0COOP-" + i, 8);
        // The list is refreshed with eleven matches; after it, one changePage(1) lands on the page
        // that starts with COOP-6, so the view is back on the first page.
        menu.refreshPartieEnLigne();
        Engine.Run(2);
        menu.changePage(1);
        Assert.True(menu.BtDroite.gameObject.activeSelf);
        menu.JoinPartieEnLigne(0);
        // The join index counts from the top of the visible page: index 0 on the second page joins
        // COOP-6.
        Assert.Equal(("COOP-6", "Join COOP-6\nPlease wait ..."), (menu.NameMatch1.text, menu.TxtFondWait.text));
        menu.changePage(1);
        // The third page holds only COOP-11, so the right arrow hides.
        Assert.Equal(("COOP-11", false), (menu.NameMatch1.text, menu.BtDroite.gameObject.activeSelf));
    }
}
