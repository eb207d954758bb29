/*
 * Chooses between the VR and flat-screen menu setups. Start enables either the VR camera, event
 * system and background or their standard counterparts, depending on CommunData's VR menu flag. In
 * VR, Update turns button presses into gaze clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class GestionMenuManette : MonoBehaviour {

	CommunData myComm;
	
	public GameObject obJoueurCamera;
	public GameObject obCamera;
	public GameObject obEventSystemVR;
	public GameObject obEventSystem;
	public GameObject obFondVR;
	public GameObject obFond;
	
	void Start () 
	{
		myComm = GameObject.Find ("ManageCommun").GetComponent<CommunData>();
		
		if(myComm.getMenuVR())
		{
			obJoueurCamera.SetActive(true);
			obCamera.SetActive(false);
			obEventSystemVR.SetActive(true);
			obEventSystem.SetActive(false);
			obFondVR.SetActive(true);
			obFond.SetActive(false);
		}else
		{
			obJoueurCamera.SetActive(false);
			obCamera.SetActive(true);
			obEventSystemVR.SetActive(false);
			obEventSystem.SetActive(true);
			obFondVR.SetActive(false);
			obFond.SetActive(true);
		}		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(myComm.getMenuVR())
		{
			// GetButton is true for as long as the button is held, so HandleTrigger is called on
			// every frame Fire1 or Jump stays down.
			if (Input.GetButton("Fire1") || Input.GetButton("Jump"))
			{
			GameObject.Find("EventSystemVR").GetComponent<GazeInputModule>().HandleTrigger();
			}
		}
	}
}
