/*
 * Drives the multiplayer choice menu. Start shows the money held in CommunData. Depending on the
 * gold flag, it then either fills in the notice text or swaps the online button to its alternate
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class GestionBoutonMultiChoix : MonoBehaviour
{
	
	private CommunData myComm;
	public Text afficheArgent;
	public Text noticeMulti;
	public Button btOnline;
	public Sprite btOnlineOnly;
	
	void Start ()
	{	
		myComm = GameObject.Find("ManageCommun").GetComponent<CommunData>();
		afficheArgent.text = myComm.getArgent().ToString();
		if(myComm.getGold()){
		noticeMulti.text = "Find others players on twitter with #battlegunvr";
		}else{
		btOnline.image.sprite = btOnlineOnly;
		}
	}
	
	void Update ()
	{
		
	}
	
	public void LaunchMultiLocal()
	{
		GetComponent<AudioSource>().Play();
		Application.LoadLevel("MenuMultijoueur");
	}
	
	public void LaunchFacebook()
	{
	}
	
	/// <summary>
	/// Only with the gold flag set does this reach the online menu, by way of AfterAds. Without the
	/// flag it opens an external page and the current scene stays loaded.
	/// </summary>
	public void LaunchMultiOnline()
	{
		GetComponent<AudioSource>().Play();
		
		if(myComm.getGold()){
		AfterAds();
		}else{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.BralaLix.BattleGunVRGold");
		}
	}
	
	public void LaunchTitre()
	{
		GetComponent<AudioSource>().Play();
		Application.LoadLevel("Titre");
	}
	
	public void AfterAds()
	{
		Application.LoadLevel("MenuMultiOnline");
	}
}
