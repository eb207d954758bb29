using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Drives the local player's camera, head and arm from GestionCamera; other players'
/// FirstPersonController is switched off so only the owner moves.
/// </summary>
public class IsMine : NetworkBehaviour
{

	private CommunData myComm;
	private GameObject laCamera;
	private GameObject ObjViseur;
	public float rotationSpeed = 3f ;
	public Transform[] objs;
	private Transform leBrasarme;
	private Transform laTete;
	private Transform leViseur;
	private Health testVivant;
	private ControlSuite testVise;
	private float totalTurn;


	// Use this for initialization
	void Start ()
	{
		myComm = GameObject.Find ("ManageCommun").GetComponent<CommunData> ();

		if (!isLocalPlayer) {
			GetComponent<FirstPersonController>().enabled = false;

		} else {
			laCamera = GameObject.Find ("JoueurCamera");
			ObjViseur = GameObject.Find ("JoueurViseur");
			int minRespawn = 0;
			totalTurn = 0;
			GameObject[] tmpRespawn = GameObject.FindGameObjectsWithTag ("Respawn");
			int maxRespawn = tmpRespawn.Length;

			// option aleatoire entre les endroits avec la tag RESPAWN
			transform.position = tmpRespawn [UnityEngine.Random.Range(minRespawn,maxRespawn)].transform.position;
		}

		// Includes inactive children so parts hidden at start are still found; the last child with
		// a matching name wins.
		objs = GetComponentsInChildren<Transform>(true);

		// PAs génial du tout mais pas le temps , donc je cherche la tete (qui sera le paramètre lié à la camera qui regarde)
		foreach (var item in objs)
		{
			if (item.name == "Tete") {
				laTete = item;
			} else if (item.name == "BrasArme") {
				leBrasarme = item;
			} else if (item.name == "AccrocheViseur") {
				leViseur = item;
			}
		}

		testVivant = GetComponent<Health> ();
		testVise = GetComponent<ControlSuite> ();
	}
		

	// Update is called once per frame
	void Update ()
	{
		if (isLocalPlayer) {

			// While dead the camera is parked at a fixed point until the respawn.
			if (testVivant.estMort ()) {
				// camera temp en dehors du monde en attendant le respawn
				laCamera.transform.position = new Vector3 (0, 19, 0);
			} else {
				if (testVise.getVising()){
					// Aiming puts the camera at the coordinates GestionViseur exposes instead of
					// 1.5 units above the player.
					laCamera.transform.position = new Vector3 (leViseur.gameObject.GetComponent<GestionViseur>().maPosX, leViseur.gameObject.GetComponent<GestionViseur>().maPosY, leViseur.gameObject.GetComponent<GestionViseur>().maPosZ);
					ObjViseur.SetActive(true);
				}else{

					laCamera.transform.position = new Vector3 (transform.position.x, transform.position.y + 1.5f, transform.position.z);
					ObjViseur.SetActive(false);
				}
				// The body turns only on Y; head and arm also take X so pitch does not tilt the
				// whole body.
				transform.eulerAngles = new Vector3 (0, laCamera.GetComponent<GestionCamera>().maRotY, 0);
				laTete.eulerAngles =	new Vector3 (laCamera.GetComponent<GestionCamera>().maRotX , laCamera.GetComponent<GestionCamera>().maRotY, 0); 
				leBrasarme.eulerAngles = new Vector3 (laCamera.GetComponent<GestionCamera>().maRotX, laCamera.GetComponent<GestionCamera>().maRotY, 0);

			}
		}
	}
}
