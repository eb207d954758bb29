/*
 * Looks up the shared CommunData on start and immediately calls tryLanceAds, whose body is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class GestionGoldAds : MonoBehaviour {

	CommunData myComm;
	
	void Start () 
	{
		
		myComm = GameObject.Find ("ManageCommun").GetComponent<CommunData>();
		
		tryLanceAds();
	}
	
	void Update () 
	{

	}
	
	public void tryLanceAds ()
	{		

	}
}
