/*
 * Controls one shop item: item 1 costs 500 and is tied to the GoldGun setting, and item 2 costs
 * 1500 and is tied to Jetpack. The buy button shows while the item is neither bought nor covered
 * by the gold flag. Otherwise the price reads Sold, and a select or checked button shows whether
 * the item is enabled in CommunData.
 */
using UnityEngine;
using UnityEngine.UI;

public class GestionShopUnAchat : MonoBehaviour {

	CommunData myComm;
	
	public int myNumAchat;
	/// <summary>
	/// Any item number other than 1 or 2 leaves the price at 0.
	/// </summary>
	int prixAchat ;

	public GameObject myBoutonBuy;
	public GameObject myBoutonSelect;
	public GameObject myBoutonSelectCheck;

	public Text myZonePrix;

	void Start () 
	{
		myComm = GameObject.Find ("ManageCommun").GetComponent<CommunData>();

		if (myNumAchat == 1)
		{
			prixAchat = 500;
		}
		if (myNumAchat == 2)
		{
			prixAchat = 1500;
		}
				
		myZonePrix.text = prixAchat.ToString();
		
		afficheBouton();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Rebuilt every frame, so the buttons follow any change to the purchase, gold or selection
		// values in CommunData.
		afficheBouton();
	}
	
	public void afficheBouton ()
	{
		if (myComm.getOptionAchat(myNumAchat) == 0 && myComm.getGold() == false)
		{
			myBoutonBuy.gameObject.SetActive(true);
			myBoutonSelect.gameObject.SetActive(false);
			myBoutonSelectCheck.gameObject.SetActive(false);
		}else
		{
			myBoutonBuy.gameObject.SetActive(false);
			myZonePrix.text = "Sold";
						
			if (myNumAchat == 1)
			{
				if (myComm.getGoldGun() == 1)
				{
					myBoutonSelect.gameObject.SetActive(false);
					myBoutonSelectCheck.gameObject.SetActive(true);
				}else
				{
					myBoutonSelect.gameObject.SetActive(true);
					myBoutonSelectCheck.gameObject.SetActive(false);
				}
			}
			
			if (myNumAchat == 2)
			{
				if (myComm.getJetpack() == 1)
				{
					myBoutonSelect.gameObject.SetActive(false);
					myBoutonSelectCheck.gameObject.SetActive(true);
				}else
				{
					myBoutonSelect.gameObject.SetActive(true);
					myBoutonSelectCheck.gameObject.SetActive(false);
				}
			}
		}
	}
	
	public void launchBuy ()
	{
		// A purchase needs money at least equal to the price; for example, 600 buys item 1 and
		// leaves 100. With too little money nothing happens, not even the sound.
		if (myComm.getArgent() >= prixAchat)
		{
			GetComponent<AudioSource>().Play();
			
			myComm.setOptionAchat(myNumAchat, 1);
		
			myComm.addArgent(-prixAchat);
			
			afficheBouton ();
		}else
		{
			//rien
		}
	}
	
	/// <summary>
	/// check true enables the item and false disables it. The next afficheBouton call, at the
	/// latest on the following frame, swaps the select and checked buttons.
	/// </summary>
	public void launchSelect(bool check)
	{
		GetComponent<AudioSource>().Play();
		
		if (myNumAchat == 1)
		{
			if (check)
			{
				myComm.setGoldGun(1);
			}else
			{
				myComm.setGoldGun(0);
			}
		}
		
		if (myNumAchat == 2)
		{
			if (check)
			{
				myComm.setJetpack(1);
			}else
			{
				myComm.setJetpack(0);
			}
		}
	}
}
