/*
 * Keeps four control-scheme buttons in step with the control choice stored in the shared
 * CommunData object, so that exactly one of them shows as active. Start finds that object by name
 * and paints the current choice. selectControle writes a new choice and then repaints from the
 * stored value, so the buttons show what CommunData holds rather than only the last click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class GestionBoutonControl : MonoBehaviour {

	private CommunData myComm;
	public Button btManette;
	public Button btOnlyCardboard;
	public Button btSmartManette;
	public Button btSmartphone;
	
	public Sprite btManetteDesactive;
	public Sprite btManetteActive;
	public Sprite btOnlyDesactive;
	public Sprite btOnlyActive;
	
	public Sprite btSmartManDesactive;
	public Sprite btSmartManActive;
	public Sprite btSmartphoneDesactive;
	public Sprite btSmartphoneActive;
	
	void Start ()
	{
		// Every other method uses myComm, so Start must have run before any button callback fires.
		myComm = GameObject.Find("ManageCommun").GetComponent<CommunData>();
		SelectBTControl();
	}
	
	void Update ()
	{
		
	}
	
	public void selectControle(int choix)
	{
		GetComponent<AudioSource>().Play();
		
		// The value is stored before the repaint because SelectBTControl reads it back from
		// myComm.
		myComm.setControle(choix);
		SelectBTControl();
	}
	
	
	/// <summary>
	/// Values 1 to 4 each switch one button to its active sprite and the other three to inactive;
	/// any other value leaves all four sprites unchanged.
	/// </summary>
	public void SelectBTControl()
	{
		int choix = myComm.getControle();
		if(choix == 1)
		{
			btManette.image.sprite = btManetteActive;
			btOnlyCardboard.image.sprite = btOnlyDesactive;
			btSmartManette.image.sprite = btSmartManDesactive;
			btSmartphone.image.sprite = btSmartphoneDesactive;
		}
		
		if(choix == 2)
		{
			btManette.image.sprite = btManetteDesactive;
			btOnlyCardboard.image.sprite = btOnlyActive;
			btSmartManette.image.sprite = btSmartManDesactive;
			btSmartphone.image.sprite = btSmartphoneDesactive;
		}
		
		if(choix == 3)
		{
			btManette.image.sprite = btManetteDesactive;
			btOnlyCardboard.image.sprite = btOnlyDesactive;
			btSmartManette.image.sprite = btSmartManActive;
			btSmartphone.image.sprite = btSmartphoneDesactive;
		}
		
		if(choix == 4)
		{
			btManette.image.sprite = btManetteDesactive;
			btOnlyCardboard.image.sprite = btOnlyDesactive;
			btSmartManette.image.sprite = btSmartManDesactive;
			btSmartphone.image.sprite = btSmartphoneActive;
		}
	}
}
