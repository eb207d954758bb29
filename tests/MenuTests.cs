/*
 * Tests that drive the menu screens one at a time. Each starts a fresh run with Host.Start and
 * builds the screen's objects with Host.Ui. It then runs a frame so the screen can set itself up,
 * calls the screen's button methods directly, and checks CommunData's getters, PlayerPrefs, the
 * level loaded and the address opened. Host.Ui names every sprite after its field, so an expected
 * name such as "btSonOn" tells which sprite field a script put on a button.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// The address every store link in these screens is expected to hand to Application.OpenURL.
    /// </summary>
    const string Store = "https://play.google.com/store/apps/details?id=com.BralaLix.BattleGunVRGold";

    /// <summary>
    /// This reads the sprite on the button's own Image. If no sprite was set, the test ends with an
    /// exception rather than a failed assertion.
    /// </summary>
    static string Shown(Button b) { return b.image.sprite.name; }

    [Fact]
    public void MenuChoiceSetsTheRigAndTheFreeEditionGoesToGoldScreen()
    {
        CommunData comm = Host.Start();
        var menu = Host.Ui<GestionBoutonMenuVR>("Menu");
        Engine.Frame();
        // Classic choice 3 keeps the menu out of VR, stores control 3 and loads GoldScreen.
        menu.choixMenuEnClassic(3);
        Assert.Equal((false, 3, "GoldScreen"), (comm.getMenuVR(), comm.getControle(), Application.loadedLevelName));
        // The VR choice is made on a new menu object, and control is still expected to be 3.
        menu = Host.Ui<GestionBoutonMenuVR>("Menu");
        Engine.Frame();
        menu.choixMenuEnVR();
        Assert.Equal((true, 3, "GoldScreen"), (comm.getMenuVR(), comm.getControle(), Application.loadedLevelName));
    }

    [Fact]
    public void VrMenuRigClicksTheGazedButtonOnFire1OrJump()
    {
        CommunData comm = Host.Start();
        var rig = Host.Ui<GestionMenuManette>("Rig");
        rig.obEventSystemVR = new GameObject("EventSystemVR");
        // The gaze module reports this object as the one looked at, and its Button counts the
        // clicks.
        var gaze = rig.obEventSystemVR.AddComponent<GazeInputModule>();
        gaze.gazedObject = new GameObject("Bouton");
        int clicks = 0;
        gaze.gazedObject.AddComponent<Button>().onClick.AddListener(() => clicks++);
        Engine.Frame();
        // On a fresh run the VR camera, event system and backdrop are on, and their non-VR
        // counterparts are off.
        Assert.True(rig.obJoueurCamera.activeSelf && rig.obEventSystemVR.activeSelf && rig.obFondVR.activeSelf);
        Assert.False(rig.obCamera.activeSelf || rig.obEventSystem.activeSelf || rig.obFond.activeSelf);
        // Each Press holds the button for exactly one frame, so Jump and Fire1 give one click
        // each, two in all.
        Host.Press("Jump");
        Host.Press("Fire1");
        Assert.Equal(2, clicks);

        // With VR turned off, a newly built rig is expected to show the plain camera and backdrop
        // instead.
        comm.setMenuVR(false);
        rig = Host.Ui<GestionMenuManette>("Rig2");
        Engine.Frame();
        Assert.True(rig.obCamera.activeSelf && !rig.obJoueurCamera.activeSelf && rig.obFond.activeSelf);
    }

    [Fact]
    public void GoldScreenFlipsItsSaveShowsPub2AndGoesToTitleAfterSevenSeconds()
    {
        CommunData comm = Host.Start();
        var gold = Host.Ui<GestionGold>("Gold");
        Host.Ui<GestionGoldAds>("GoldAds");
        Engine.Frame();
        // On the first GoldScreen the adsSAVE save is expected to read 1, with Pub2 shown and Pub1
        // hidden.
        Assert.Equal(1, PlayerPrefs.GetInt("adsSAVE"));
        Assert.True(gold.Pub2.activeSelf && !gold.Pub1.activeSelf);
        gold.AppuiLogo();
        Assert.Equal(Store, Application.lastURL);
        // At 6.9 seconds no level has loaded yet. The next 0.1 second reaches 7.0, and Titre
        // loads.
        Engine.Run(6.9f);
        Assert.Equal("", Application.loadedLevelName);
        Engine.Run(0.1f);
        Assert.Equal(("Titre", 1), (Application.loadedLevelName, comm.getVarScreenGold()));
        // A second GoldScreen is expected to flip adsSAVE back to 0.
        Host.Ui<GestionGold>("Gold");
        Engine.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("adsSAVE"));
    }

    [Fact]
    public void TitleShowsMoneyHidesTitreGoldAndLeadsToEachMenu()
    {
        CommunData comm = Host.Start();
        // These objects are found by name, and after the first frame TitreGold and GestionNetwork
        // are expected to be gone.
        new GameObject("GestionNetwork");
        var waitZone = new GameObject("WaitZone");
        new GameObject("TitreGold");
        new GameObject("Menage").AddComponent<menage>().laWaitZone = waitZone;
        var titre = Host.Ui<GestionBouton>("Titre", "afficheArgent");
        // The amount is set before the frame, and the display is checked afterwards. After
        // addArgent(5) the text reads "45" only once the next frame has run.
        comm.setArgent(40);
        Engine.Frame();
        Assert.Equal("40", titre.afficheArgent.text);
        Assert.Null(GameObject.Find("TitreGold"));
        Assert.Null(GameObject.Find("GestionNetwork"));
        Assert.Equal(new Vector3(10000, 10000, -5028), waitZone.transform.position);
        comm.addArgent(5);
        Engine.Frame();
        Assert.Equal("45", titre.afficheArgent.text);

        // Opening the shop takes tryAds from 1 to 2.
        PlayerPrefs.SetInt("tryAds", 1);
        titre.LaunchShop();
        Assert.Equal(("MenuShop", 2), (Application.loadedLevelName, PlayerPrefs.GetInt("tryAds")));
        // All four launchers are called in turn, and only the last level, MenuMap, is checked.
        foreach (var go in new System.Action[] { titre.LaunchSingle, titre.LaunchMulti, titre.LaunchHowToPlay, titre.LaunchMap })
            go();
        Assert.Equal("MenuMap", Application.loadedLevelName);
    }

    [Fact]
    public void MusicPlaysPerSettingAndTheButtonFlipsIt()
    {
        CommunData comm = Host.Start();
        var son = Host.Ui<GestionSon>("Musique");
        Engine.Frame();
        var audio = son.GetComponent<AudioSource>();
        Assert.True(audio.isPlaying);
        Assert.Equal("btSonOn", Shown(son.btSon));
        // Each call flips the music, the saved setting and the button sprite together. Two calls
        // return all three to on.
        son.choixSon();
        Assert.Equal((false, false, "btSonOff"), (audio.isPlaying, comm.getSon(), Shown(son.btSon)));
        son.choixSon();
        Assert.Equal((true, true, "btSonOn"), (audio.isPlaying, comm.getSon(), Shown(son.btSon)));
    }

    [Fact]
    public void SingleMenuShowsTheChoicesAndTheSavedWave()
    {
        CommunData comm = Host.Start();
        comm.setControle(2);
        comm.setMap(4);
        // The saved wave is kept under "savedWave" plus the map number, so map 4 reads 6 here.
        PlayerPrefs.SetInt("savedWave4", 6);
        var menu = Host.Ui<GestionBouton>("MenuSingle", "afficheArgent", "affichePourServeur", "btManette", "btOnlyCardboard",
                                          "btSmartManette", "btSmartphone", "btRouge", "btBleu", "btJaune", "btVert", "btMap");
        Engine.Frame();
        Assert.Equal("S", comm.getScreen());
        Assert.Equal("Saved wave ; 6", menu.affichePourServeur.text);
        // Control 2 is expected to light only the Cardboard button, and with no colour chosen, red
        // is the one lit.
        Assert.Equal(new[] { "btManetteDesactive", "btOnlyActive", "btSmartManDesactive", "btSmartphoneDesactive" },
                     new[] { Shown(menu.btManette), Shown(menu.btOnlyCardboard), Shown(menu.btSmartManette), Shown(menu.btSmartphone) });
        Assert.Equal(new[] { "btRougeActive", "btBleuDesactive", "btJauneDesactive", "btVertDesactive" },
                     new[] { Shown(menu.btRouge), Shown(menu.btBleu), Shown(menu.btJaune), Shown(menu.btVert) });
        Assert.Equal("btMap4", Shown(menu.btMap));
        menu.selectCouleur(4);
        menu.selectControle(1);
        Assert.Equal(("btVertActive", "btRougeDesactive", "btManetteActive"), (Shown(menu.btVert), Shown(menu.btRouge), Shown(menu.btManette)));
        // Map 5 has no savedWave5 key, so the text changes to "No Saved wave".
        comm.setMap(5);
        menu.afficheNumWave();
        Assert.Equal("No Saved wave", menu.affichePourServeur.text);
    }

    [Fact]
    public void StandAlonePickersStoreAndLightTheChoice()
    {
        CommunData comm = Host.Start();
        var control = Host.Ui<GestionBoutonControl>("Control");
        var mode = Host.Ui<GestionBoutonMode>("Mode");
        Engine.Frame();
        // On a fresh run the first control and the COOP mode are expected to be lit.
        Assert.Equal(("btManetteActive", "btCOOPActive"), (Shown(control.btManette), Shown(mode.btCOOP)));
        control.selectControle(4);
        mode.selectMode(2);
        Assert.Equal((4, 2), (comm.getControle(), comm.getMode()));
        Assert.Equal(("btSmartphoneActive", "btManetteDesactive"), (Shown(control.btSmartphone), Shown(control.btManette)));
        Assert.Equal(("btCOOPDesactive", "btVERSUSActive"), (Shown(mode.btCOOP), Shown(mode.btVERSUS)));
    }

    [Fact]
    public void MapChoiceOpensMapOneOnlyAndLeadsBack()
    {
        CommunData comm = Host.Start();
        // The unlock3 save is preset to 1, and a Cadena3 padlock object exists, to see what the
        // map screen does with them.
        PlayerPrefs.SetInt("unlock3", 1);
        new GameObject("Cadena3");
        var map = Host.Ui<GestionMap>("Maps");
        Engine.Frame();
        // After the first frame only map 1 is unlocked, and unlock3 is expected to be reset to 0
        // while the padlock stays in place.
        Assert.Equal((1, 0, 0), (comm.getUnlock(0), comm.getUnlock(2), PlayerPrefs.GetInt("unlock3")));
        Assert.NotNull(GameObject.Find("Cadena3"));

        // Choosing locked map 3 plays a sound, leaves map 1 selected and loads no level.
        map.selectionMap(3);
        Assert.True(map.GetComponent<AudioSource>().isPlaying);
        Assert.Equal((1, ""), (comm.getMap(), Application.loadedLevelName));

        // Watching the advert for map 3 opens the store page. AfterAds then saves unlock3 as 1 and
        // reloads MenuMap.
        map.regarderPub(3);
        Assert.Equal(Store, Application.lastURL);
        map.AfterAds();
        Assert.Equal(("MenuMap", 1), (Application.loadedLevelName, PlayerPrefs.GetInt("unlock3")));

        map = Host.Ui<GestionMap>("Maps");
        Engine.Frame();
        map.selectionMap(1);
        Assert.Equal("MenuSingle", Application.loadedLevelName);
        // The screen code "M" is expected to make BackPrevious return to the multiplayer menu
        // rather than the single one.
        comm.setScreen("M");
        map.BackPrevious();
        Assert.Equal("MenuMultijoueur", Application.loadedLevelName);
    }

    [Fact]
    public void MultiplayerChoiceGoesLocalOrToTheStorePage()
    {
        CommunData comm = Host.Start();
        var choix = Host.Ui<GestionBoutonMultiChoix>("Choix");
        Engine.Frame();
        Assert.Equal("btOnlineOnly", Shown(choix.btOnline));
        // Online play only opens the store page and loads nothing, while local play goes to
        // MenuMultijoueur.
        choix.LaunchMultiOnline();
        Assert.Equal((Store, ""), (Application.lastURL, Application.loadedLevelName));
        choix.LaunchMultiLocal();
        Assert.Equal("MenuMultijoueur", Application.loadedLevelName);
    }

    [Fact]
    public void ShopSellsTheGoldGunAndTheJetpackWhenTheCoinsSuffice()
    {
        CommunData comm = Host.Start();
        comm.setArgent(1600);
        Host.Ui<GestionShop>("Shop");
        var gun = Host.Ui<GestionShopUnAchat>("Item1");
        gun.myNumAchat = 1;
        var jetpack = Host.Ui<GestionShopUnAchat>("Item2");
        jetpack.myNumAchat = 2;
        Host.Ui<GestionShopUnAds>("Ads");
        Engine.Frame();
        // With 1600 coins the gun is priced at 500 and the jetpack at 1500.
        Assert.Equal(("500", "1500"), (gun.myZonePrix.text, jetpack.myZonePrix.text));

        gun.launchBuy();
        // Buying the gun takes 1600 - 500 = 1100, marks option 1 as bought and shows "Sold".
        Assert.Equal((1100, 1, "Sold"), (comm.getArgent(), comm.getOptionAchat(1), gun.myZonePrix.text));
        Assert.True(gun.myBoutonSelect.activeSelf && !gun.myBoutonBuy.activeSelf && !gun.myBoutonSelectCheck.activeSelf);
        gun.launchSelect(true);
        Engine.Frame();
        Assert.Equal(1, comm.getGoldGun());
        Assert.True(gun.myBoutonSelectCheck.activeSelf && !gun.myBoutonSelect.activeSelf);

        jetpack.launchBuy();
        // 1100 is below 1500, so the jetpack purchase changes nothing and plays no sound.
        Assert.Equal((1100, 0, "1500"), (comm.getArgent(), comm.getOptionAchat(2), jetpack.myZonePrix.text));
        Assert.True(jetpack.myBoutonBuy.activeSelf);
        Assert.False(jetpack.GetComponent<AudioSource>().isPlaying);
        // Adding 400 gives 1100 + 400 = 1500, exactly the price, so the purchase goes through and
        // leaves 0.
        comm.addArgent(400);
        jetpack.launchBuy();
        jetpack.launchSelect(true);
        Assert.Equal((0, 1, 1), (comm.getArgent(), comm.getOptionAchat(2), comm.getJetpack()));
    }

    [Fact]
    public void HowToWrapsNinePagesBothWaysAndGoesBack()
    {
        Host.Start();
        var how = Host.Ui<GestionHowTo>("HowTo");
        Engine.Frame();
        Assert.Equal(("Game mode 1/9", "Help1"), (how.afficheTitre.text, how.afficheImage.sprite.name));
        // Paging back from page 1 wraps to page 9, and paging forward from 9 wraps to 1.
        how.LaunchChangePage(-1);
        Assert.Equal(("Weapon 9/9", "Help9"), (how.afficheTitre.text, how.afficheImage.sprite.name));
        how.LaunchChangePage(1);
        Assert.Equal("Game mode 1/9", how.afficheTitre.text);
        // Three steps forward from page 1 reach page 4.
        for (int i = 0; i < 3; i++) how.LaunchChangePage(1);
        Assert.Equal(("Control 4/9", "Help4"), (how.afficheTitre.text, how.afficheImage.sprite.name));
        how.LaunchTitre();
        Assert.Equal("Titre", Application.loadedLevelName);
    }

    [Fact]
    public void MoneyAndBoughtOptionsSurviveARestart()
    {
        CommunData comm = Host.Start();
        comm.addArgent(700);
        comm.setOptionAchat(2, 1);
        // After a restart the money is expected to be 700, the addArgent total, not this later
        // setArgent(5). Bought option 2 is kept, and option 1 stays 0.
        comm.setArgent(5);
        Object.Destroy(comm.gameObject);
        Engine.Frame();
        var again = new GameObject("ManageCommun").AddComponent<CommunData>();
        Engine.Frame();
        Assert.Equal((700, 1, 0), (again.getArgent(), again.getOptionAchat(2), again.getOptionAchat(1)));
    }
}
