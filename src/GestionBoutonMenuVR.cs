/*
 * Sets the shared menu-VR flag from the chosen button; the classic choice also stores the control
 * scheme it is given. Both choices then load "Titre" when the gold flag is set, or "GoldScreen"
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class GestionBoutonMenuVR : MonoBehaviour {

	private CommunData myComm;
	
	void Start ()
	{
		myComm = GameObject.Find("ManageCommun").GetComponent<CommunData>();
		
	}
	
	void Update ()
	{
		
	}
	
	public void choixMenuEnVR()
	{
		myComm.setMenuVR(true);
		
		if(myComm.getGold())
		{
			Application.LoadLevel("Titre");
		}
		else
		{
			Application.LoadLevel("GoldScreen");
		}
	}
	
	 public void choixMenuEnClassic(int controle)
    {
		myComm.setMenuVR(false);
		myComm.setControle(controle);
		
		if(myComm.getGold())
		{
			Application.LoadLevel("Titre");
		}
		else
		{
			Application.LoadLevel("GoldScreen");
		}
	}
}
