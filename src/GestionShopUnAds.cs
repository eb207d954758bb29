/*
 * Looks up CommunData at start. afficheTimer formats the time left until waitNextAds as minutes
 * and seconds, and LanceAds has an empty body.
 */
using UnityEngine;
using UnityEngine.UI;

public class GestionShopUnAds : MonoBehaviour {

	CommunData myComm;
	
	public GameObject myBoutonSeeAds;
	public GameObject myBoutonWait;
	public Text myZoneTimer;
	
	float waitNextAds;

	// Use this for initialization
	void Start () 
	{
		myComm = GameObject.Find ("ManageCommun").GetComponent<CommunData>();
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	
	string afficheTimer ()
	{
		string zoneTexte = "";

		float tempTime = Time.time;
		
		// Splits the remaining seconds into whole minutes and leftover seconds. For example, 125
		// seconds left gives sec 5 and min 2, which shows as Wait ;, a line break, then 2;5.
		float sec = (int)((waitNextAds - tempTime)%(60));
		float min = (int)((waitNextAds - tempTime - sec)/(60));
		
		zoneTexte = "Wait ;\n" + min + ";" + sec;
				
		return zoneTexte;
	}

	public void LanceAds ()
	{

	}
}
