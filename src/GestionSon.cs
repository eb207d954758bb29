/*
 * Plays this object's music if sound is enabled in CommunData, and shows the matching on or off
 * sprite on the sound button when one is assigned. choixSon toggles playback, the sprite and the
 * stored setting together.
 */
using UnityEngine;
using UnityEngine.UI;

public class GestionSon : MonoBehaviour {

	CommunData myComm;
	
	public Button btSon; 
	public Sprite btSonOn;
	public Sprite btSonOff;
	
	// Use this for initialization
	void Start () 
	{
		myComm = GameObject.Find ("ManageCommun").GetComponent<CommunData>();
		
		if (myComm.getSon())
		{
			GetComponent<AudioSource>().Play();
		}
		
		// btSon may be left unassigned, so the sprite is set only when a button exists.
		if (btSon != null)
		{
			if (myComm.getSon())
			{
				btSon.image.sprite = btSonOn;
			}else
			{
				btSon.image.sprite = btSonOff;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void choixSon ()
	{
		if (myComm.getSon())
		{
			btSon.image.sprite = btSonOff;
			GetComponent<AudioSource> ().Stop ();
			myComm.setSon(false);
		}else
		{
			btSon.image.sprite = btSonOn;
			GetComponent<AudioSource> ().Play ();
			myComm.setSon(true);
		}
	}
}
