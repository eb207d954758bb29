/*
 * Handles the buttons of several menus from one component; which parts run depends on which
 * buttons are assigned in the scene. Every choice is read from and written to the CommunData
 * object found in Start: control, colour, map, mode, wave and network role. Each selection method
 * stores a value and then repaints its button group from the stored value. Launch methods play the
 * click sound and load a menu scene. Start methods copy the stored map into the NetworkManager's
 * online scene and then start a host.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
public class GestionBouton : MonoBehaviour
{
	/// <summary>
	/// Looked up on the "GestionNetwork" object each time a game starts, which replaces any value
	/// set in the Inspector.
	/// </summary>
	public NetworkManager manager;
	/// <summary>
	/// Also taken from "GestionNetwork"; its GUI is hidden before it is used.
	/// </summary>
	public MyNetManager netDisco;
	
	
	private CommunData myComm;
	
	public Button btCont;
	public Sprite btContinue;
	
	public Button btManette;
	public Button btOnlyCardboard;
	public Button btSmartManette;
	public Button btSmartphone;
	
	public Sprite btManetteDesactive;
	public Sprite btManetteActive;
	public Sprite btOnlyDesactive;
	public Sprite btOnlyActive;
	
	public Sprite btSmartManDesactive;
	public Sprite btSmartManActive;
	public Sprite btSmartphoneDesactive;
	public Sprite btSmartphoneActive;
	
	public Button btRouge;
	public Button btBleu;
	public Button btJaune;
	public Button btVert;
	
	public Sprite btRougeDesactive;
	public Sprite btRougeActive;
	public Sprite btBleuDesactive;
	public Sprite btBleuActive;
	
	public Sprite btJauneDesactive;
	public Sprite btJauneActive;
	public Sprite btVertDesactive;
	public Sprite btVertActive;
	
	/// <summary>
	/// A single button whose sprite shows the stored map, with one sprite for each map from 1 to
	/// 10.
	/// </summary>
	public Button btMap;
	public Sprite btMap1;
	public Sprite btMap2;
	public Sprite btMap3;
	public Sprite btMap4;
	public Sprite btMap5;
	public Sprite btMap6;
	public Sprite btMap7;
	public Sprite btMap8;
	public Sprite btMap9;
	public Sprite btMap10;
	
	public Button btCOOP;
	public Button btVERSUS;

	public Sprite btCOOPDesactive;
	public Sprite btCOOPActive;
	public Sprite btVERSUSDesactive;
	public Sprite btVERSUSActive;
	
	/// <summary>
	/// Receives the saved-wave message on the single-player screen.
	/// </summary>
	public Text affichePourServeur; 
	public InputField SaisirPourServeur; 
	public Text afficheArgent;
	
	void Start ()
	{	
		myComm = GameObject.Find("ManageCommun").GetComponent<CommunData>();
		afficheArgent.text = myComm.getArgent().ToString();
		
		// Each group is repainted only when its buttons are assigned, so the same component works
		// on screens that lack some of them.
		if(btManette != null)
		{
			SelectBTControl();
		}
		if(btRouge != null)
		{
			SelectBTCouleur();
		}
		if(btMap != null)
		{
			SelectBTMap();
		}
		// Assigned mode buttons mark the multiplayer screen: the screen code "M" is stored and the
		// network GUI is hidden.
		if(btCOOP != null)
		{
			myComm.setScreen("M");
			netDisco = GameObject.Find( "GestionNetwork" ).GetComponent<MyNetManager>();
			netDisco.showGUI = false;
			SelectBTMode();
			afficheIPServeur();
		}
		// Colour buttons without mode buttons mark the single-player screen "S", which shows the
		// saved wave for the current map.
		if(btRouge != null && btCOOP == null)
		{
			myComm.setScreen("S");
			afficheNumWave();
		}
		
		pourLeGold();
	}
	
	void Update ()
	{
		// Refreshed every frame, so money changed elsewhere shows without reopening the menu.
		afficheArgent.text = myComm.getArgent().ToString();
	}
	
	public void pourLeGold()
	{
		if(btCont != null)
		{
			btCont.image.sprite = btContinue;
			
		}
		// Without gold, "TitreGold" is hidden. GameObject.Find returns only active objects, so
		// once the object is hidden, later calls find nothing and skip this step.
		if(!myComm.getGold())
		{
			if(GameObject.Find("TitreGold") != null)
			{
				GameObject.Find("TitreGold").SetActive(false);
			}
		}
	}
	
	public void LaunchSingle()
	{
		GetComponent<AudioSource>().Play();
		// The tryAds counter is advanced before the scene changes; LaunchMulti, LaunchShop and
		// LaunchHowToPlay do the same.
		gestionTryAds();
		Application.LoadLevel("MenuSingle");
	}
	
	public void LaunchMulti()
	{
		GetComponent<AudioSource>().Play();
		gestionTryAds();
		Application.LoadLevel("MenuMultiChoix");
	}
	
	public void LaunchMultiLocal()
	{
		GetComponent<AudioSource>().Play();
		Application.LoadLevel("MenuMultijoueur");
	}
	
	public void LaunchMultiOnline()
	{
		GetComponent<AudioSource>().Play();
		Application.LoadLevel("MenuMultiOnline");
	}
	
	public void LaunchShop()
	{
		GetComponent<AudioSource>().Play();
		gestionTryAds();
		Application.LoadLevel("MenuShop");
	}
	
	public void LaunchTitre()
	{
		GetComponent<AudioSource>().Play();
		Application.LoadLevel("Titre");
	}
	
	public void LaunchMap()
	{
		GetComponent<AudioSource>().Play();
		Application.LoadLevel("MenuMap");
	}
	
	public void LaunchHowToPlay()
	{
		GetComponent<AudioSource>().Play();
		gestionTryAds();
		Application.LoadLevel("MenuHowToPlay");
	}
	
	/// <summary>
	/// Starts a fresh single-player game with mode 1, wave 0 and network 0, then lets the map
	/// choose the scene. A map value outside 1 to 10 leaves onlineScene as the NetworkManager
	/// already had it.
	/// </summary>
	public void StartSingle()
	{
		GetComponent<AudioSource>().Play();
		myComm.setMode(1);
		myComm.setWave(0);
		myComm.setReseau(0);
		manager = GameObject.Find( "GestionNetwork" ).GetComponent<NetworkManager>();
		
		if(myComm.getMap()==1)
		{
			manager.onlineScene = "Jeu01-entrainement";
		}
		if(myComm.getMap()==2)
		{
			manager.onlineScene = "Jeu02-foret";
		}
		if(myComm.getMap()==3)
		{
			manager.onlineScene = "Jeu03-chateau";
		}
		if(myComm.getMap()==4)
		{
			manager.onlineScene = "Jeu04-maze";
		}
		if(myComm.getMap()==5)
		{
			manager.onlineScene = "Jeu05-hiver";
		}
		if(myComm.getMap()==6)
		{
			manager.onlineScene = "Jeu06-spaceship";
		}
		if(myComm.getMap()==7)
		{
			manager.onlineScene = "Jeu07-city";
		}
		if(myComm.getMap()==8)
		{
			manager.onlineScene = "Jeu08-room";
		}
		if(myComm.getMap()==9)
		{
			manager.onlineScene = "Jeu09-garden";
		}
		if(myComm.getMap()==10)
		{
			manager.onlineScene = "Jeu10-temple";
		}
		// StartHost runs last so that the scene assigned above is the one that loads.
		manager.StartHost();
	}
	
	
	public void ContinueSingle()
	{
		GetComponent<AudioSource>().Play();
		
		myComm.setMode(1);
		// Saved waves are stored per map; for example, map 3 reads the key "savedWave3".
		if (PlayerPrefs.HasKey("savedWave"+myComm.getMap()))
		{
			// One is subtracted from the saved number, so a saved 5 stores wave 4.
			myComm.setWave(PlayerPrefs.GetInt("savedWave"+myComm.getMap())-1);
		}
		else
		{
			myComm.setWave(0);
		}
		myComm.setReseau(0);
		// Relies on AfterAds to pick the scene from the map and start the host.
		AfterAds();
	}
	
	public void AfterAds()
	{
		manager = GameObject.Find( "GestionNetwork" ).GetComponent<NetworkManager>();
		
		if(myComm.getMap()==1)
		{
			manager.onlineScene = "Jeu01-entrainement";
		}
		if(myComm.getMap()==2)
		{
			manager.onlineScene = "Jeu02-foret";
		}
		if(myComm.getMap()==3)
		{
			manager.onlineScene = "Jeu03-chateau";
		}
		if(myComm.getMap()==4)
		{
			manager.onlineScene = "Jeu04-maze";
		}
		if(myComm.getMap()==5)
		{
			manager.onlineScene = "Jeu05-hiver";
		}
		if(myComm.getMap()==6)
		{
			manager.onlineScene = "Jeu06-spaceship";
		}
		if(myComm.getMap()==7)
		{
			manager.onlineScene = "Jeu07-city";
		}
		if(myComm.getMap()==8)
		{
			manager.onlineScene = "Jeu08-room";
		}
		if(myComm.getMap()==9)
		{
			manager.onlineScene = "Jeu09-garden";
		}
		if(myComm.getMap()==10)
		{
			manager.onlineScene = "Jeu10-temple";
		}
		
		manager.StartHost();
	}
	
	/// <summary>
	/// Starts the host again without touching map, wave or onlineScene, so it reuses whatever the
	/// NetworkManager and CommunData already hold.
	/// </summary>
	public void RestartWave()
	{
		GetComponent<AudioSource>().Play();
		
		manager = GameObject.Find( "GestionNetwork" ).GetComponent<NetworkManager>();
		
		manager.StartHost();
	}
	
	public void StartServeur()
	{
		GetComponent<AudioSource>().Play();
		
		myComm.setWave(0);
		myComm.setReseau(1);
		// Role 2 marks the server; StartClient stores role 1.
		myComm.setClientouserveur(2);
		
		manager = GameObject.Find( "GestionNetwork" ).GetComponent<NetworkManager>();
		netDisco = GameObject.Find( "GestionNetwork" ).GetComponent<MyNetManager>();
		netDisco.showGUI = false;
		// Initialize is called on the discovery component before StartAsServer.
		netDisco.Initialize();
		netDisco.StartAsServer();
		// Allows up to 8 connections, set before StartHost so that the host starts with this
		// limit.
		manager.maxConnections = 8;
		
		if(myComm.getMap()==1)
		{
			manager.onlineScene = "Jeu01-entrainement";
		}
		if(myComm.getMap()==2)
		{
			manager.onlineScene = "Jeu02-foret";
		}
		if(myComm.getMap()==3)
		{
			manager.onlineScene = "Jeu03-chateau";
		}
		if(myComm.getMap()==4)
		{
			manager.onlineScene = "Jeu04-maze";
		}
		if(myComm.getMap()==5)
		{
			manager.onlineScene = "Jeu05-hiver";
		}
		if(myComm.getMap()==6)
		{
			manager.onlineScene = "Jeu06-spaceship";
		}
		if(myComm.getMap()==7)
		{
			manager.onlineScene = "Jeu07-city";
		}
		if(myComm.getMap()==8)
		{
			manager.onlineScene = "Jeu08-room";
		}
		if(myComm.getMap()==9)
		{
			manager.onlineScene = "Jeu09-garden";
		}
		if(myComm.getMap()==10)
		{
			manager.onlineScene = "Jeu10-temple";
		}
		manager.StartHost();
	}
	
	/// <summary>
	/// Joins as a client by storing wave 0, network 1 and role 1, then starting MyNetManager as a
	/// client. The NetworkManager itself is not started here.
	/// </summary>
	public void StartClient()
	{
		GetComponent<AudioSource>().Play();
		
		
		myComm.setWave(0);
		myComm.setReseau(1);
		myComm.setClientouserveur(1);
		
		manager = GameObject.Find( "GestionNetwork" ).GetComponent<NetworkManager>();
		netDisco = GameObject.Find( "GestionNetwork" ).GetComponent<MyNetManager>();
		netDisco.showGUI = false;
		netDisco.Initialize();
		netDisco.StartAsClient();
	}
	
	public void selectControle(int choix)
	{
		GetComponent<AudioSource>().Play();
		
		myComm.setControle(choix);
		SelectBTControl();
	}
	
	/// <summary>
	/// As with control and mode, the value is stored first because the repaint reads it back from
	/// myComm.
	/// </summary>
	public void selectCouleur(int choix)
	{
		GetComponent<AudioSource>().Play();
		
		myComm.setCouleur(choix);
		SelectBTCouleur();
	}
	
	public void selectMode(int choix)
	{
		GetComponent<AudioSource>().Play();
		
		myComm.setMode(choix);
		SelectBTMode();
	}
	
	public void afficheIPServeur()
	{
	}
	
	/// <summary>
	/// Shows the number as it was saved: a saved 5 reads "Saved wave ; 5", while ContinueSingle
	/// starts from wave 4.
	/// </summary>
	public void afficheNumWave()
	{
		if (PlayerPrefs.HasKey("savedWave"+myComm.getMap()))
		{
			affichePourServeur.text = "Saved wave ; "+PlayerPrefs.GetInt("savedWave"+myComm.getMap());
		}
		else
		{
			affichePourServeur.text = "No Saved wave";
		}
	}
	
	
	/// <summary>
	/// Maps 1 to 10 each select their own sprite; any other value leaves the button unchanged. Each
	/// independent check calls getMap again.
	/// </summary>
	public void SelectBTMap()
	{
		if(myComm.getMap() == 1)
		{
			btMap.image.sprite = btMap1;
		}
		if(myComm.getMap() == 2)
		{
			btMap.image.sprite = btMap2;
		}
		if(myComm.getMap() == 3)
		{
			btMap.image.sprite = btMap3;
		}
		if(myComm.getMap() == 4)
		{
			btMap.image.sprite = btMap4;
		}
		if(myComm.getMap() == 5)
		{
			btMap.image.sprite = btMap5;
		}
		if(myComm.getMap() == 6)
		{
			btMap.image.sprite = btMap6;
		}
		if(myComm.getMap() == 7)
		{
			btMap.image.sprite = btMap7;
		}
		if(myComm.getMap() == 8)
		{
			btMap.image.sprite = btMap8;
		}
		
		
		if(myComm.getMap() == 9)
		{
			btMap.image.sprite = btMap9;
		}
		if(myComm.getMap() == 10)
		{
			btMap.image.sprite = btMap10;
		}
	}
	
	/// <summary>
	/// For control values 1 to 4, one sprite is set active and the other three inactive; any other
	/// value changes nothing.
	/// </summary>
	public void SelectBTControl()
	{
		int choix = myComm.getControle();
		if(choix == 1)
		{
			btManette.image.sprite = btManetteActive;
			btOnlyCardboard.image.sprite = btOnlyDesactive;
			btSmartManette.image.sprite = btSmartManDesactive;
			btSmartphone.image.sprite = btSmartphoneDesactive;
		}
		
		if(choix == 2)
		{
			btManette.image.sprite = btManetteDesactive;
			btOnlyCardboard.image.sprite = btOnlyActive;
			btSmartManette.image.sprite = btSmartManDesactive;
			btSmartphone.image.sprite = btSmartphoneDesactive;
		}
		
		if(choix == 3)
		{
			btManette.image.sprite = btManetteDesactive;
			btOnlyCardboard.image.sprite = btOnlyDesactive;
			btSmartManette.image.sprite = btSmartManActive;
			btSmartphone.image.sprite = btSmartphoneDesactive;
		}
		
		if(choix == 4)
		{
			btManette.image.sprite = btManetteDesactive;
			btOnlyCardboard.image.sprite = btOnlyDesactive;
			btSmartManette.image.sprite = btSmartManDesactive;
			btSmartphone.image.sprite = btSmartphoneActive;
		}
	}
	
	/// <summary>
	/// Colour 1 activates btRouge, 2 btBleu, 3 btJaune and 4 btVert, and the other three are set
	/// inactive. Any other value changes nothing.
	/// </summary>
	public void SelectBTCouleur()
	{
		int choix = myComm.getCouleur();
		if(choix == 1)
		{
			btRouge.image.sprite = btRougeActive;
			btBleu.image.sprite = btBleuDesactive;
			btJaune.image.sprite = btJauneDesactive;
			btVert.image.sprite = btVertDesactive;
		}
		
		if(choix == 2)
		{
			btRouge.image.sprite = btRougeDesactive;
			btBleu.image.sprite = btBleuActive;
			btJaune.image.sprite = btJauneDesactive;
			btVert.image.sprite = btVertDesactive;
		}
		
		if(choix == 3)
		{
			btRouge.image.sprite = btRougeDesactive;
			btBleu.image.sprite = btBleuDesactive;
			btJaune.image.sprite = btJauneActive;
			btVert.image.sprite = btVertDesactive;
		}
		
		if(choix == 4)
		{
			btRouge.image.sprite = btRougeDesactive;
			btBleu.image.sprite = btBleuDesactive;
			btJaune.image.sprite = btJauneDesactive;
			btVert.image.sprite = btVertActive;
		}
	}
	
	/// <summary>
	/// Mode 1 activates btCOOP and 2 activates btVERSUS; any other value leaves both unchanged.
	/// </summary>
	public void SelectBTMode()
	{
		int choix = myComm.getMode();
		if(choix == 1)
		{
			btCOOP.image.sprite = btCOOPActive;
			btVERSUS.image.sprite = btVERSUSDesactive;
		}
		
		if(choix == 2)
		{
			btCOOP.image.sprite = btCOOPDesactive;
			btVERSUS.image.sprite = btVERSUSActive;
		}
	}
	
	/// <summary>
	/// GetInt returns 0 for a missing key, so only a stored 1 is moved to 2; 0, 2 and any other
	/// value stay as they are.
	/// </summary>
	private void gestionTryAds(){
		int triAds = PlayerPrefs.GetInt("tryAds");
		if(triAds == 1)
		{
			PlayerPrefs.SetInt("tryAds",2);
		}
	}
}
}
