/*
 * Runs the online lobby screen: it creates a match, lists the open matches five to a page, joins
 * one, and picks the map for a new match. Start hides every list widget, looks up the
 * NetworkManager and CommunData, and starts the matchmaker before the first refresh. pageListe and
 * matchParPage index into manager.matches, afficheLaListe draws the current page, and changePage
 * moves between pages. Creating or joining first writes the wave, the network mode and the
 * client/server flag into CommunData; the matchmaker callback then hands off to the NetworkManager
 * or shows the error for three seconds. Map unlocks are read from PlayerPrefs and copied into
 * CommunData, and selectionMap accepts only unlocked maps.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;

namespace UnityEngine.Networking
{
public partial class GestionBoutonMultiOnline : MonoBehaviour
{
	/// <summary>
	/// The inspector value is replaced in Start by the NetworkManager found on the "GestionNetwork"
	/// object.
	/// </summary>
	public NetworkManager manager;
	private CommunData myComm;
	//partie en cour//
	public Text NameMatch1;
	public Text NameMatch2;
	public Text NameMatch3;
	public Text NameMatch4;
	public Text NameMatch5;
	public Text NbJoueurMatch1;
	public Text NbJoueurMatch2;
	public Text NbJoueurMatch3;
	public Text NbJoueurMatch4;
	public Text NbJoueurMatch5;
	public Image MapMatch1;
	public Image MapMatch2;
	public Image MapMatch3;
	public Image MapMatch4;
	public Image MapMatch5;
	/// <summary>
	/// Slot n of the Name, NbJoueur, Map and But groups shows
	/// manager.matches[(pageListe-1)*matchParPage + n-1]; its image and button are visible only
	/// when that match exists.
	/// </summary>
	public Button ButMatch1;
	public Button ButMatch2;
	public Button ButMatch3;
	public Button ButMatch4;
	public Button ButMatch5;
	
	public Image ImgFondWait;
	public Text TxtFondWait;
	public Image ImgFondCreate;
	public Text TxtLimit;
	
	//partie en creation
	public Image ImgFondMap;
	public Button btMap;
	/// <summary>
	/// The index is the map number minus one: SelectBTMap uses getMap()-1, and the list uses the
	/// name's leading digit, which is already map-1. So map 10 uses btMapX[9] in both places.
	/// </summary>
	public Sprite[] btMapX;
	
	//usefull var
	private int pageListe;
	/// <summary>
	/// afficheLaListe fills exactly five slots, so this value has to stay 5 to match them.
	/// </summary>
	private int matchParPage;
	//bouton navigation
	public Button BtGauche;
	public Button BtDroite;
	
	public InputField SaisirNomServeur;
	
	
	public Text afficheArgent;
	
	//------------------------------------------//
	// BOUTON (ROOM) //
	//------------------------------------------//
	
	// INITALISATION //
	void Start () 
	{
		//Fen
		ImgFondWait.gameObject.SetActive(false);
		ImgFondCreate.gameObject.SetActive(false);
		
		ImgFondMap.gameObject.SetActive(false);
		//texte
		NameMatch1.text = "No Match";
		NameMatch2.text = "No Match";
		NameMatch3.text = "No Match";
		NameMatch4.text = "No Match";
		NameMatch5.text = "No Match";
		NbJoueurMatch1.text = "";
		NbJoueurMatch2.text = "";
		NbJoueurMatch3.text = "";
		NbJoueurMatch4.text = "";
		NbJoueurMatch5.text = "";
		
		//image
		MapMatch1.gameObject.SetActive(false);
		MapMatch2.gameObject.SetActive(false);
		MapMatch3.gameObject.SetActive(false);
		MapMatch4.gameObject.SetActive(false);
		MapMatch5.gameObject.SetActive(false);
		//bouton
		ButMatch1.gameObject.SetActive(false);
		ButMatch2.gameObject.SetActive(false);
		ButMatch3.gameObject.SetActive(false);
		ButMatch4.gameObject.SetActive(false);
		ButMatch5.gameObject.SetActive(false);
		
		//game
		manager = GameObject.Find ("GestionNetwork").GetComponent<NetworkManager>();
		
		myComm = GameObject.Find("ManageCommun").GetComponent<CommunData>();
		
		//Usefull var
		afficheArgent.text = myComm.getArgent().ToString();
		// pageListe starts at 1, so the first index on a page is (pageListe-1)*matchParPage.
		pageListe = 1;
		matchParPage = 5;
		
		//init
		manager.StartMatchMaker();
		// This comes after StartMatchMaker so that manager.matchMaker exists when the list is
		// requested.
		refreshPartieEnLigne();
	}
	
	void Update()
	{
		// The label is rewritten every frame from the current mode: mode 1 (coop) shows a wave
		// limit, and every other mode shows a points limit.
		if(myComm.getMode() == 1)
		{
			TxtLimit.text = "20 waves";
		}
		else
		{
			TxtLimit.text = "20 pts";
		}
	}
	
	// FUNCTION //
	//créer la partie
	
	public void createPartieEnLigne()
	{
		GetComponent<AudioSource>().Play();
		
		// The wave is reset and network mode 2 is set before the online scene loads.
		// GestionCouleur reads getReseau() and auto-picks a colour when it is 2.
		myComm.setWave(0);
		myComm.setReseau (2);
		//1 pour client, 2 pour serveur
		myComm.setClientouserveur (2);
		
		//creation d'une partie;
		//connection au serveur
		if(myComm.getMap() == 1)
		{
			manager.onlineScene = "Jeu01-entrainement";
		}
		if(myComm.getMap() == 2)
		{
			manager.onlineScene = "Jeu02-foret";
		}
		if(myComm.getMap() == 3)
		{
			manager.onlineScene = "Jeu03-chateau";
		}
		if(myComm.getMap() == 4)
		{
			manager.onlineScene = "Jeu04-maze";
		}
		if(myComm.getMap() == 5)
		{
			manager.onlineScene = "Jeu05-hiver";
		}
		if(myComm.getMap() == 6)
		{
			manager.onlineScene = "Jeu06-spaceship";
		}
		if(myComm.getMap() == 7)
		{
			manager.onlineScene = "Jeu07-city";
		}
		if(myComm.getMap() == 8)
		{
			manager.onlineScene = "Jeu08-room";
		}
		if(myComm.getMap() == 9)
		{
			manager.onlineScene = "Jeu09-garden";
		}
		if(myComm.getMap() == 10)
		{
			manager.onlineScene = "Jeu10-temple";
		}
		
		// Example: map 3 in coop with name "BG-12345" gives "2COOP-BG-12345". The list shows
		// "COOP-BG-12345" with thumbnail btMapX[2].
		if(myComm.getMode()==1)
		{
			manager.matchName = (myComm.getMap()-1) + "COOP-" + SaisirNomServeur.text;
		}
		else
		{
			manager.matchName = (myComm.getMap()-1) + "VS-" + SaisirNomServeur.text;
		}
		
		// The match name starts with the map number less one as a single digit, which the list reads
		// back with Substring(0,1) and Substring(1) to pick the thumbnail and the displayed name.
		// Size is 8 players, advertised publicly, no password.
		manager.matchMaker.CreateMatch (manager.matchName, 8, true,"", "", "", 0, myComm.getDomaineReseau(), OnMatchCreate);
	}
	
	public void OnMatchCreate (bool success, string extendedInfo, MatchInfo matchInfo)
	{
		// On success the NetworkManager's own OnMatchCreate runs, so its usual match-creation
		// handling takes over.
		if (success)
		{
			Debug.Log("Serveur Success");
			manager.OnMatchCreate (success, extendedInfo, matchInfo); 
		}
		else
		{
			// The error text is shown in the wait panel, which LaunchMessageConnexion shows and
			// then hides after three seconds.
			TxtFondWait.text = "Error\n" + extendedInfo;
			StartCoroutine (LaunchMessageConnexion());
		}
	}
	
	//rejoindre la partie
	public void JoinPartieEnLigne(int i)
	{
		GetComponent<AudioSource>().Play();
		
		myComm.setWave(0);
		// Flag 1 marks this player as a client, where createPartieEnLigne sets 2.
		myComm.setReseau (2);
		//1 pour client, 2 pour serveur
		myComm.setClientouserveur (1);
		
		// i is the slot on the current page, read as the list shows it.
		MatchInfoSnapshot match = manager.matches[((pageListe-1)*matchParPage)+i];
		manager.matchName = match.name;
		// The first character is the map digit, so it is cut from the name shown.
		TxtFondWait.text = "Join " + match.name.Substring(1) + "\nPlease wait ...";
		ImgFondWait.gameObject.SetActive(true);
		// The chosen snapshot is kept in CommunData so it is still available after the scene
		// changes.
		myComm.setMatch(match);
		
		manager.matchMaker.JoinMatch (match.networkId, "", "", "", 0, myComm.getDomaineReseau(), OnMatchJoined);
	}
	
	public void OnMatchJoined (bool success, string extendedInfo, MatchInfo matchInfo)
	{
		if (success)
		{
			// Network.connections belongs to the legacy networking API and is only logged here.
			Debug.Log ("Join Success : "+ Network.connections.Length);
			manager.OnMatchJoined (success, extendedInfo, matchInfo);
		}
		else
		{
			TxtFondWait.text = "Error\n" + extendedInfo;
			StartCoroutine (LaunchMessageConnexion());
		}
	}
	
	/// <summary>
	/// Both failure callbacks use this coroutine, so an error stays visible for three seconds and
	/// then the panel closes by itself.
	/// </summary>
	public IEnumerator LaunchMessageConnexion()
	{
		ImgFondWait.gameObject.SetActive(true);
		
		yield return new WaitForSeconds(3);
		
		ImgFondWait.gameObject.SetActive(false);
	}
	
	//refresh
	public IEnumerator LaunchRefresh()
	{
		// The slots are cleared and the wait panel is shown before the pause, so old entries never
		// stay on screen during a refresh.
		TxtFondWait.text = "Please Wait ...";
		ImgFondWait.gameObject.SetActive(true);
		//texte
		NameMatch1.text = "No Match";
		NameMatch2.text = "No Match";
		NameMatch3.text = "No Match";
		NameMatch4.text = "No Match";
		NameMatch5.text = "No Match";
		NbJoueurMatch1.text = "";
		NbJoueurMatch2.text = "";
		NbJoueurMatch3.text = "";
		NbJoueurMatch4.text = "";
		NbJoueurMatch5.text = "";
		
		//image
		MapMatch1.gameObject.SetActive(false);
		MapMatch2.gameObject.SetActive(false);
		MapMatch3.gameObject.SetActive(false);
		MapMatch4.gameObject.SetActive(false);
		MapMatch5.gameObject.SetActive(false);
		//bouton
		ButMatch1.gameObject.SetActive(false);
		ButMatch2.gameObject.SetActive(false);
		ButMatch3.gameObject.SetActive(false);
		ButMatch4.gameObject.SetActive(false);
		ButMatch5.gameObject.SetActive(false);
		
		// manager.matches is read only after this two-second pause. If it is still null, the slots
		// stay empty and the panel simply closes.
		yield return new WaitForSeconds(2);
		
		if(manager.matches == null)
		{
			
		}
		else
		{
			//preparation des données d'affichage
			pageListe = 1;
			BtGauche.gameObject.SetActive(false);
			// The left arrow is hidden because the view returns to page 1. The right arrow appears
			// only when there are more than five matches.
			if(manager.matches.Count > matchParPage) { BtDroite.gameObject.SetActive(true); }
			else { BtDroite.gameObject.SetActive(false); }
			
			//appel des données et de leur affichage
			afficheLaListe();
			Debug.Log ("nb partie :" + manager.matches.Count);
		}
		ImgFondWait.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Every slot is reset first, so slots beyond the end of the list show "No Match" instead of
	/// leftovers from the previous page.
	/// </summary>
	public void afficheLaListe()
	{
		//texte
		NameMatch1.text = "No Match";
		NameMatch2.text = "No Match";
		NameMatch3.text = "No Match";
		NameMatch4.text = "No Match";
		NameMatch5.text = "No Match";
		NbJoueurMatch1.text = "";
		NbJoueurMatch2.text = "";
		NbJoueurMatch3.text = "";
		NbJoueurMatch4.text = "";
		NbJoueurMatch5.text = "";
		
		//image
		MapMatch1.gameObject.SetActive(false);
		MapMatch2.gameObject.SetActive(false);
		MapMatch3.gameObject.SetActive(false);
		MapMatch4.gameObject.SetActive(false);
		MapMatch5.gameObject.SetActive(false);
		//bouton
		ButMatch1.gameObject.SetActive(false);
		ButMatch2.gameObject.SetActive(false);
		ButMatch3.gameObject.SetActive(false);
		ButMatch4.gameObject.SetActive(false);
		ButMatch5.gameObject.SetActive(false);
		
		// Each slot checks that Count reaches its position. Example: with pageListe 2 and Count 7,
		// slots 1 and 2 need 6 and 7 and show matches 5 and 6, while slots 3 to 5 stay empty.
		if(manager.matches.Count >= ((pageListe-1)*matchParPage)+1)
		{
			MatchInfoSnapshot match1 = manager.matches[((pageListe-1)*matchParPage)];
			//affichage des valeurs dans les cases
			NameMatch1.text = match1.name.Substring(1);
			NbJoueurMatch1.text = match1.currentSize + "/" + match1.maxSize;
			// The first character of the name is parsed as the map digit, so 0 gives btMapX[0]; a
			// name not starting with a digit makes int.Parse throw.
			MapMatch1.sprite = btMapX[int.Parse(match1.name.Substring(0,1))];
			
			//des game Objects
			MapMatch1.gameObject.SetActive(true);
			ButMatch1.gameObject.SetActive(true);
		}
		if(manager.matches.Count >= ((pageListe-1)*matchParPage)+2)
		{
			MatchInfoSnapshot match2 = manager.matches[(((pageListe-1)*matchParPage)+1)];
			//affichage des valeurs dans les cases
			NameMatch2.text = match2.name.Substring(1);
			NbJoueurMatch2.text = match2.currentSize + "/" + match2.maxSize;
			MapMatch2.sprite = btMapX[int.Parse(match2.name.Substring(0,1))];
			
			//des game Objects
			MapMatch2.gameObject.SetActive(true);
			ButMatch2.gameObject.SetActive(true);
		}
		if(manager.matches.Count >= ((pageListe-1)*matchParPage)+3)
		{
			MatchInfoSnapshot match3 = manager.matches[(((pageListe-1)*matchParPage)+2)];
			//affichage des valeurs dans les cases
			NameMatch3.text = match3.name.Substring(1);
			NbJoueurMatch3.text = match3.currentSize + "/" + match3.maxSize;
			MapMatch3.sprite = btMapX[int.Parse(match3.name.Substring(0,1))];
			
			//des game Objects
			MapMatch3.gameObject.SetActive(true);
			ButMatch3.gameObject.SetActive(true);
		}
		if(manager.matches.Count >= ((pageListe-1)*matchParPage)+4)
		{
			MatchInfoSnapshot match4 = manager.matches[(((pageListe-1)*matchParPage)+3)];
			//affichage des valeurs dans les cases
			NameMatch4.text = match4.name.Substring(1);
			NbJoueurMatch4.text = match4.currentSize + "/" + match4.maxSize;
			MapMatch4.sprite = btMapX[int.Parse(match4.name.Substring(0,1))];
			
			//des game Objects
			MapMatch4.gameObject.SetActive(true);
			ButMatch4.gameObject.SetActive(true);
		}
		if(manager.matches.Count >= ((pageListe-1)*matchParPage)+5)
		{
			MatchInfoSnapshot match5 = manager.matches[(((pageListe-1)*matchParPage)+4)];
			//affichage des valeurs dans les cases
			NameMatch5.text = match5.name.Substring(1);
			NbJoueurMatch5.text = match5.currentSize + "/" + match5.maxSize;
			MapMatch5.sprite = btMapX[int.Parse(match5.name.Substring(0,1))];
			
			//des game Objects
			MapMatch5.gameObject.SetActive(true);
			ButMatch5.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// pageListe is not bounded here; only the arrows' visibility keeps it between 1 and the last
	/// page. Example: with 12 matches, page 2 shows the right arrow (12 &gt; 10) and page 3 hides
	/// it (12 &gt; 15 is false).
	/// </summary>
	public void changePage(int change)
	{
		pageListe = pageListe + change;
		if(pageListe > 1) {BtGauche.gameObject.SetActive(true);}
		else {BtGauche.gameObject.SetActive(false);}
		if(manager.matches.Count > matchParPage * pageListe) {BtDroite.gameObject.SetActive(true);}
		else {BtDroite.gameObject.SetActive(false);}
		afficheLaListe();
	}
	
	
	//Button Interface
	
	public void LaunchMulti()
	{
		GetComponent<AudioSource>().Play();
		// Application.LoadLevel loads the multiplayer choice menu scene by name, which leaves this
		// lobby.
		Application.LoadLevel("MenuMultiChoix");
	}
	
	public void LaunchCreateMatch()
	{
		GetComponent<AudioSource>().Play();
		// A default server name is suggested with a number from 10000 to 99998, because the int
		// overload of Random.Range excludes its upper bound.
		SaisirNomServeur.text = "BG-" + Random.Range(10000,99999);
		ImgFondCreate.gameObject.SetActive(true);
		// The map button is refreshed so it shows the map currently stored in CommunData.
		SelectBTMap();
	}
	
	//bouton retour page liste
	public void LaunchBackList()
	{
		GetComponent<AudioSource>().Play();
		ImgFondCreate.gameObject.SetActive(false);
	}
	
	//bouton pour afficher le choix des maps
	public void LaunchShowMap()
	{
		GetComponent<AudioSource>().Play();
		ImgFondMap.gameObject.SetActive(true);
		gestionAffichage();
	}
	
	//selon si le joueur a acheté les maps
	public void gestionAffichage()
	{
		// Unlocks are recorded as setUnlock(1, map-1), matching getUnlock(val-1) in selectionMap.
		// Map 1 is marked as unlocked on every call.
		myComm.setUnlock(1,0);
		// With gold, every map key is written to PlayerPrefs, so the unlocks persist from then on.
		if(myComm.getGold()) 
		{
			PlayerPrefs.SetInt("unlock2",1);
			PlayerPrefs.SetInt("unlock3",1);
			PlayerPrefs.SetInt("unlock4",1);
			PlayerPrefs.SetInt("unlock5",1);
			PlayerPrefs.SetInt("unlock6",1);
			PlayerPrefs.SetInt("unlock7",1);
			PlayerPrefs.SetInt("unlock8",1);
			PlayerPrefs.SetInt("unlock9",1);
			PlayerPrefs.SetInt("unlock10",1);
		}
		if(PlayerPrefs.HasKey ("unlock2"))
		{
			if(PlayerPrefs.GetInt ("unlock2") == 1)
			{
				// GameObject.Find returns only active objects, so once a padlock is hidden later
				// calls find nothing, and the null check skips it.
				if(GameObject.Find("Cadena2") != null) {GameObject.Find("Cadena2").SetActive(false);}
				myComm.setUnlock(1,1);
			}
		}
		if(PlayerPrefs.HasKey ("unlock3"))
		{
			if(PlayerPrefs.GetInt ("unlock3") == 1)
			{
				if(GameObject.Find("Cadena3") != null) {GameObject.Find("Cadena3").SetActive(false);}
				myComm.setUnlock(1,2);
			}
		}
		if(PlayerPrefs.HasKey ("unlock4"))
		{
			if(PlayerPrefs.GetInt ("unlock4") == 1)
			{
				if(GameObject.Find("Cadena4") != null) {GameObject.Find("Cadena4").SetActive(false);}
				myComm.setUnlock(1,3);
			}
		}
		if(PlayerPrefs.HasKey ("unlock5"))
		{
			if(PlayerPrefs.GetInt ("unlock5") == 1)
			{
				if(GameObject.Find("Cadena5") != null) {GameObject.Find("Cadena5").SetActive(false);}
				myComm.setUnlock(1,4);
			}
		}
		if(PlayerPrefs.HasKey ("unlock6"))
		{
			if(PlayerPrefs.GetInt ("unlock6") == 1)
			{
				if(GameObject.Find("Cadena6") != null) {GameObject.Find("Cadena6").SetActive(false);}
				myComm.setUnlock(1,5);
			}
		}
		if(PlayerPrefs.HasKey ("unlock7"))
		{
			if(PlayerPrefs.GetInt ("unlock7") == 1)
			{
				if(GameObject.Find("Cadena7") != null) {GameObject.Find("Cadena7").SetActive(false);}
				myComm.setUnlock(1,6);
			}
		}
		if(PlayerPrefs.HasKey ("unlock8"))
		{
			if(PlayerPrefs.GetInt ("unlock8") == 1)
			{
				if(GameObject.Find("Cadena8") != null) {GameObject.Find("Cadena8").SetActive(false);}
				myComm.setUnlock(1,7);
			}
		}
		if(PlayerPrefs.HasKey ("unlock9"))
		{
			if(PlayerPrefs.GetInt ("unlock9") == 1)
			{
				if(GameObject.Find("Cadena9") != null) {GameObject.Find("Cadena9").SetActive(false);}
				myComm.setUnlock(1,8);
			}
		}
		if(PlayerPrefs.HasKey ("unlock10"))
		{
			if(PlayerPrefs.GetInt ("unlock10") == 1)
			{
				if(GameObject.Find("Cadena10") != null) {GameObject.Find("Cadena10").SetActive(false);}
				myComm.setUnlock(1,9);
			}
		}
	}
	
	//prendre et envoyé la valeur selon le choix du joueur
	public void selectionMap(int val)
	{
		GetComponent<AudioSource>().Play();
		// val is the map number from 1 to 10. For a locked map the click only plays the sound, and
		// the map panel stays open.
		if(myComm.getUnlock(val-1) == 1)
		{
			myComm.setMap(val);
			SelectBTMap();
			ImgFondMap.gameObject.SetActive(false);
		}
	}
	
	//affiche la map sur le bouton
	public void SelectBTMap()
	{
		// getMap() must be between 1 and btMapX.Length for this index to be valid.
		btMap.image.sprite = btMapX[myComm.getMap()-1];
	}
}
}
