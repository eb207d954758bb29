/*
 * Runs the shop screen. It shows the player's money, refreshes it every frame so purchases appear
 * at once, hides the how-to-win panel and sets the network setting to 0. BackPrevious returns to
 * the title scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GestionShop : MonoBehaviour {

	CommunData myComm;

	public Text afficheArgent;
	public GameObject HowToWin;

	// Use this for initialization
	void Start () 
	{
		myComm = GameObject.Find ("ManageCommun").GetComponent<CommunData>();

		afficheArgent.text = myComm.getArgent().ToString();
		
		myComm.setReseau(0);
		
		HowToWin.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		afficheArgent.text = myComm.getArgent().ToString();
	}
	
	
	public void BackPrevious ()
	{
		GetComponent<AudioSource>().Play();
		Application.LoadLevel("Titre");
	}
}
