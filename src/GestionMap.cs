/*
 * Runs the map selection screen. On start it rebuilds the unlock state: every preference from
 * unlock2 to unlock10 is written to 1 when CommunData reports the gold flag, and to 0 otherwise.
 * It then hides the padlock and unlock objects of each unlocked map and records that map in
 * CommunData. selectionMap accepts a map only when its slot is set, stores it and returns to the
 * previous menu. The money text is refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GestionMap : MonoBehaviour {

	CommunData myComm;
	
	public Text afficheArgent;
	/// <summary>
	/// Map number chosen in regarderPub. AfterAds reads it to decide which unlock preference to
	/// write.
	/// </summary>
	int tempUnlock;

	void Start () 
	{
		myComm = GameObject.Find ("ManageCommun").GetComponent<CommunData>();
		
		afficheArgent.text = myComm.getArgent().ToString();

		gestionAffichage();
	}

	// Update is called once per frame
	void Update () 
	{
		afficheArgent.text = myComm.getArgent().ToString();
	}
	
	public void gestionAffichage ()
	{
		// Map 1 is always unlocked. The second argument is the slot, equal to the map number minus
		// one, which matches the getUnlock(val-1) check in selectionMap.
		myComm.setUnlock(1, 0);

		// These writes run on every visit, so the checks below read values that depend only on the
		// gold flag at this point.
		if (myComm.getGold())
		{
			PlayerPrefs.SetInt("unlock2", 1);
			PlayerPrefs.SetInt("unlock3", 1);
			PlayerPrefs.SetInt("unlock4", 1);
			PlayerPrefs.SetInt("unlock5", 1);
			PlayerPrefs.SetInt("unlock6", 1);
			PlayerPrefs.SetInt("unlock7", 1);
			PlayerPrefs.SetInt("unlock8", 1);
			PlayerPrefs.SetInt("unlock9", 1);
			PlayerPrefs.SetInt("unlock10", 1);

			// These two lookups have no null check, so both objects must be active when this runs.
			GameObject.Find("LibMenu").SetActive(false);
			GameObject.Find("ImgMenu").SetActive(false);
		}else
		{
			PlayerPrefs.SetInt("unlock2", 0);
			PlayerPrefs.SetInt("unlock3", 0);
			PlayerPrefs.SetInt("unlock4", 0);
			PlayerPrefs.SetInt("unlock5", 0);
			PlayerPrefs.SetInt("unlock6", 0);
			PlayerPrefs.SetInt("unlock7", 0);
			PlayerPrefs.SetInt("unlock8", 0);
			PlayerPrefs.SetInt("unlock9", 0);
			PlayerPrefs.SetInt("unlock10", 0);
		}

		// Each block below handles one map. For map N it hides CadenaN and UnlockN if they are
		// present, and sets slot N-1. For example, unlock5 sets slot 4.
		if (PlayerPrefs.HasKey("unlock2") && PlayerPrefs.GetInt("unlock2") == 1)
		{
			if(GameObject.Find ("Cadena2") != null)
			{
				GameObject.Find ("Cadena2").SetActive(false);
			}
			
			if(GameObject.Find ("Unlock2") != null)
			{
				GameObject.Find ("Unlock2").SetActive(false);
			}

			myComm.setUnlock(1, 1);
		}

		if (PlayerPrefs.HasKey("unlock3") && PlayerPrefs.GetInt("unlock3") == 1)
		{
			if(GameObject.Find ("Cadena3") != null)
			{
				GameObject.Find ("Cadena3").SetActive(false);
			}
			
			if(GameObject.Find ("Unlock3") != null)
			{
				GameObject.Find ("Unlock3").SetActive(false);
			}

			myComm.setUnlock(1, 2);
		}

		if (PlayerPrefs.HasKey("unlock4") && PlayerPrefs.GetInt("unlock4") == 1)
		{
			if(GameObject.Find ("Cadena4") != null)
			{
				GameObject.Find ("Cadena4").SetActive(false);
			}
			
			if(GameObject.Find ("Unlock4") != null)
			{
				GameObject.Find ("Unlock4").SetActive(false);
			}

			myComm.setUnlock(1, 3);
		}

		if (PlayerPrefs.HasKey("unlock5") && PlayerPrefs.GetInt("unlock5") == 1)
		{
			if(GameObject.Find ("Cadena5") != null)
			{
				GameObject.Find ("Cadena5").SetActive(false);
			}
			
			if(GameObject.Find ("Unlock5") != null)
			{
				GameObject.Find ("Unlock5").SetActive(false);
			}

			myComm.setUnlock(1, 4);
		}
		
		if (PlayerPrefs.HasKey("unlock6") && PlayerPrefs.GetInt("unlock6") == 1)
		{
			if(GameObject.Find ("Cadena6") != null)
			{
				GameObject.Find ("Cadena6").SetActive(false);
			}
			
			if(GameObject.Find ("Unlock6") != null)
			{
				GameObject.Find ("Unlock6").SetActive(false);
			}

			myComm.setUnlock(1, 5);
		}
		
		if (PlayerPrefs.HasKey("unlock7") && PlayerPrefs.GetInt("unlock7") == 1)
		{
			if(GameObject.Find ("Cadena7") != null)
			{
				GameObject.Find ("Cadena7").SetActive(false);
			}
			
			if(GameObject.Find ("Unlock7") != null)
			{
				GameObject.Find ("Unlock7").SetActive(false);
			}

			myComm.setUnlock(1, 6);
		}
		
		if (PlayerPrefs.HasKey("unlock8") && PlayerPrefs.GetInt("unlock8") == 1)
		{
			if(GameObject.Find ("Cadena8") != null)
			{
				GameObject.Find ("Cadena8").SetActive(false);
			}
			
			if(GameObject.Find ("Unlock8") != null)
			{
				GameObject.Find ("Unlock8").SetActive(false);
			}

			myComm.setUnlock(1, 7);
		}
		
		if (PlayerPrefs.HasKey("unlock9") && PlayerPrefs.GetInt("unlock9") == 1)
		{
			if(GameObject.Find ("Cadena9") != null)
			{
				GameObject.Find ("Cadena9").SetActive(false);
			}
			
			if(GameObject.Find ("Unlock9") != null)
			{
				GameObject.Find ("Unlock9").SetActive(false);
			}

			myComm.setUnlock(1, 8);
		}
		
		if (PlayerPrefs.HasKey("unlock10") && PlayerPrefs.GetInt("unlock10") == 1)
		{
			if(GameObject.Find ("Cadena10") != null)
			{
				GameObject.Find ("Cadena10").SetActive(false);
			}
			
			if(GameObject.Find ("Unlock10") != null)
			{
				GameObject.Find ("Unlock10").SetActive(false);
			}

			myComm.setUnlock(1, 9);
		}
		
	}
	
	/// <summary>
	/// val is the map number, 1 to 10. A locked map only plays the click sound and stays on this
	/// screen.
	/// </summary>
	public void selectionMap (int val)
	{
		GetComponent<AudioSource>().Play();
		
		if (myComm.getUnlock(val-1) == 1)
		{
			myComm.setMap(val);
			
			BackPrevious ();
		}
	}
	
	/// <summary>
	/// Only remembers the requested map and opens an external store page. The unlock preference is
	/// written later, when AfterAds is called.
	/// </summary>
	public void regarderPub (int val)
	{
		tempUnlock = val;

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.BralaLix.BattleGunVRGold");
	}
	
	/// <summary>
	/// Writes the unlock preference for the map saved by regarderPub, which covers maps 2 to 10;
	/// any other value writes nothing. It then reloads this scene.
	/// </summary>
	public void AfterAds ()
	{
		if (tempUnlock == 2)
		{
			PlayerPrefs.SetInt("unlock2", 1);
		}
		
		if (tempUnlock == 3)
		{
			PlayerPrefs.SetInt("unlock3", 1);
		}
		
		if (tempUnlock == 4)
		{
			PlayerPrefs.SetInt("unlock4", 1);
		}
		
		if (tempUnlock == 5)
		{
			PlayerPrefs.SetInt("unlock5", 1);
		}
		
		if (tempUnlock == 6)
		{
			PlayerPrefs.SetInt("unlock6", 1);
		}
		
		if (tempUnlock == 7)
		{
			PlayerPrefs.SetInt("unlock7", 1);
		}
		
		if (tempUnlock == 8)
		{
			PlayerPrefs.SetInt("unlock8", 1);
		}
		
		if (tempUnlock == 9)
		{
			PlayerPrefs.SetInt("unlock9", 1);
		}
		
		if (tempUnlock == 10)
		{
			PlayerPrefs.SetInt("unlock10", 1);
		}
		
		Application.LoadLevel("MenuMap");
	}
	
	/// <summary>
	/// A screen code of "M" returns to the multiplayer menu, and any other value goes to the
	/// single-player menu.
	/// </summary>
	public void BackPrevious ()
	{
		GetComponent<AudioSource>().Play();
		
		if (myComm.getScreen() == "M")
		{
			Application.LoadLevel("MenuMultijoueur");
		}else
		{
			Application.LoadLevel("MenuSingle");
		}
	}
}
