/*
 * Shows which game mode is stored in CommunData. A value of 1 activates the btCOOP sprite, 2
 * activates btVERSUS, and any other value leaves both unchanged. selectMode stores the click first
 * and then repaints from the stored value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class GestionBoutonMode : MonoBehaviour {

	private CommunData myComm;
	public Button btCOOP;
	public Button btVERSUS;

	public Sprite btCOOPDesactive;
	public Sprite btCOOPActive;
	public Sprite btVERSUSDesactive;
	public Sprite btVERSUSActive;
	
	void Start ()
	{
		myComm = GameObject.Find("ManageCommun").GetComponent<CommunData>();
		SelectBTMode();
	}
	
	void Update ()
	{
		
	}
	
	public void selectMode(int choix)
	{
		GetComponent<AudioSource>().Play();
		
		myComm.setMode(choix);
		SelectBTMode();
	}
	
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
}
