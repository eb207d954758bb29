/*
 * Runs the end-of-match screen. Start reads the shared game state from CommunData, switches to the
 * non-VR camera, event system and background, and stops the network host. It then credits the
 * player's reward and fills in the title, message, gain and balance texts. Which buttons show
 * depends on the network setting: value 2 keeps only the return-to-list button, and any other
 * value shows title, retry and continue. Each button handler stores an action code in
 * actionAfterAds and then calls AfterAds, which does the scene load or network restart for that
 * code.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class GestionFinPartie : MonoBehaviour {

	public NetworkManager manager;
	CommunData myComm;
	
	public Text afficheTitreBravo;
	public Text affichePhraseBravo;
	public Text afficheArgent;
	public Text afficheGain;
	int modeJeu;
	int reseauJeu;
	int clientouserveur;
	int controllerChoix;
	
	/// <summary>
	/// Action code read by AfterAds: 1 loads the title scene, 2 reconnects as client, 3 restarts as
	/// client or host, and 4 returns to the online multiplayer menu. Start sets it to 1.
	/// </summary>
	int actionAfterAds;

	public Button btCont; 
	public Sprite btContinue;

	public GameObject obJoueurCamera;
	public GameObject obCamera;
	public GameObject obEventSystemVR;
	public GameObject obEventSystem;
	public GameObject obFondVR;
	public GameObject obFond;
	
	
	void Start () 
	{
		myComm = GameObject.Find ("ManageCommun").GetComponent<CommunData>();
		
		int gain = 0;
		
		actionAfterAds = 1;

		controllerChoix = myComm.getControle();

        obJoueurCamera.SetActive(false);
        obCamera.SetActive(true);
        obEventSystemVR.SetActive(false);
        obEventSystem.SetActive(true);
		obFondVR.SetActive(false);
        obFond.SetActive(true);

		// The manager is found by object name, replacing any Inspector value. The host is stopped
		// here, so the retry handlers start a client or host from a stopped state.
		manager = GameObject.Find("GestionNetwork").GetComponent<NetworkManager>();
		manager.StopHost();
		
		modeJeu = myComm.getMode();
		reseauJeu = myComm.getReseau();
		clientouserveur = myComm.getClientouserveur();
		
		// GameObject.Find returns only active objects, so all four buttons must be active when
		// Start runs, whichever branch is taken.
		if (reseauJeu == 2)
		{
			GameObject.Find("BackTitle").SetActive(false);
			GameObject.Find("StartRetry").SetActive(false);
			GameObject.Find("StartContinue").SetActive(false);
			GameObject.Find("BackList").SetActive(true);
		}else
		{
			GameObject.Find("BackTitle").SetActive(true);
			GameObject.Find("StartRetry").SetActive(true);
			GameObject.Find("StartContinue").SetActive(true);
			GameObject.Find("BackList").SetActive(false);
		}
		
		string phraseBt = "Continue";
		btCont.image.sprite = btContinue;
		
		
		if (modeJeu == 1)
		{
			//solo 
			afficheTitreBravo.text = "-< CONGRATULATION >-";
			// The solo reward is the reached wave squared, e.g. wave 6 gives 36. It is added to
			// the stored money before the balance text is filled.
			gain = myComm.getScoreRouge() * myComm.getScoreRouge();
			myComm.addArgent(gain);

			if (reseauJeu == 2)
			{
				affichePhraseBravo.text = "You have reached the wave " + myComm.getScoreRouge().ToString() + ", choose 'Back to List' to find a new game.";
			}else
			{
				affichePhraseBravo.text = "You have reached the wave " + myComm.getScoreRouge().ToString() + ", choose 'Back to Title' to restart a new game or choose '" + phraseBt + "' to try again the current wave.";
			}
			
		}
		
		if (modeJeu == 2)
		{
			//multi
			if(myComm.getWinner() == myComm.getCouleur())
			{
				gain = 200;
				myComm.addArgent(gain);
				afficheTitreBravo.text = "-< YOU WIN !! >-";
			}else
			{
				gain = 10;
				myComm.addArgent(gain);
				afficheTitreBravo.text = "-< YOU LOSE !! >-";
			}
			if (reseauJeu == 2)
			{
				affichePhraseBravo.text = "<color=red>Red;" + myComm.getScoreRouge().ToString() + "</color> - <color=blue>Blue;" + myComm.getScoreBleu().ToString() + "</color> - <color=yellow>Yellow;" + myComm.getScoreJaune().ToString() + "</color> - <color=green>Green;" + myComm.getScoreVert().ToString() + "</color>\nChoose 'Back to List' to find a new game.";
			}else
			{
				affichePhraseBravo.text = "<color=red>Red;" + myComm.getScoreRouge().ToString() + "</color> - <color=blue>Blue;" + myComm.getScoreBleu().ToString() + "</color> - <color=yellow>Yellow;" + myComm.getScoreJaune().ToString() + "</color> - <color=green>Green;" + myComm.getScoreVert().ToString() + "</color>\nChoose 'Back to Title' to restart a new game or choose '" + phraseBt + "' to launch the same game.";
			}
		}
		
		// With a mode other than 1 or 2 neither branch runs, so gain stays 0 and the screen shows
		// +0 next to the unchanged balance.
		afficheGain.text = "+" + gain.ToString();
		afficheArgent.text = myComm.getArgent().ToString();
	}
	
	// Update is called once per frame
	void Update () 
	{
				
	}
	
	public void LaunchTitre ()
	{
		actionAfterAds = 1;
		
		AfterAds();
	}
	
	public void RestartWave ()
	{
		actionAfterAds = 3;
		
		AfterAds();
	}
	
	public void AfterAds ()
	{
		// 1 Titre
		if (actionAfterAds == 1)
		{
			Application.LoadLevel("Titre");
		}
		
		// 2 Multi Retry
		if (actionAfterAds == 2)
		{
			GameObject.Find("StartContinue").SetActive(false);

			manager.StartClient();
		}
		
		// 3 Solo Retry
		if (actionAfterAds == 3)
		{
			// Network modes 1 and 2 rejoin as client when clientouserveur is 1 and host otherwise.
			// Any other network mode restarts as host.
			if (reseauJeu == 1 || reseauJeu == 2)
			{
				if (clientouserveur == 1)
				{
					GameObject.Find("StartContinue").SetActive(false);
					manager.StartClient();
				}else
				{
					manager.StartHost();
				}
			}else
			{
				manager.StartHost();
			}
		}
		
		// 4 menu multi online
		if (actionAfterAds == 4)
		{
			Destroy(GameObject.Find("GestionNetwork"));
			Application.LoadLevel("MenuMultiOnline");
		}
	}
	
	public void RetryToConnect ()
	{
		actionAfterAds = 2;
		
		AfterAds();
	}
	
	public void LaunchMultiOnline ()
	{
		actionAfterAds = 4;
		
		AfterAds();
	}

	public void lanceBattleGunGold ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.BralaLix.BattleGunVRGold");
	}
}
