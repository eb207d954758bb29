/*
 * Shows a timed splash screen. Start flips a saved ads counter, shows the second promo panel and
 * starts a seven-second coroutine. That coroutine flags the screen as seen in CommunData and then
 * loads the title scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GestionGold : MonoBehaviour {

	CommunData myComm;
	public GameObject Pub1;
	public GameObject Pub2;
	public int myAds;
	
	public Text logImm;

	void Start () 
	{

		myComm = GameObject.Find ("ManageCommun").GetComponent<CommunData>();

		if (PlayerPrefs.HasKey("adsSAVE"))
		{
			myAds = PlayerPrefs.GetInt("adsSAVE");
		}else
		{
			myAds = 2;
		}
		
		// The saved value alternates between 0 and 1 on each visit. With no saved key the default
		// 2 becomes (2+1)%2 = 1.
		myAds = (myAds+1)%2;
		
		PlayerPrefs.SetInt("adsSAVE", myAds);

		Pub1.SetActive(false);
		Pub2.SetActive(true);
		
		StartCoroutine(LaunchCounter());
	}

	void Update () 
	{

	}

	IEnumerator LaunchCounter() 
	{
		yield return new WaitForSeconds(7);
		
		myComm.setVarScreenGold(1);
		
		Application.LoadLevel("Titre");
	}
	
	IEnumerator LaunchCounterDuringAds() 
	{
		yield return new WaitForSeconds(1);

		Application.LoadLevel("Titre");
	}
	
	public void AfterAds ()
	{
		Application.LoadLevel("Titre");
	}

	public void AppuiLogo ()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.BralaLix.BattleGunVRGold");
	}
	
	public void AppuiRunTower ()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.bralalix.runtowervr");
	}
}
