using UnityEngine;

// GESTION DE LA CAMERA //
/*
 * Récupère l'angle camera pour jeu réseau
 */

public class GestionCamera : MonoBehaviour 
{
	public float maRotX;
	public float maRotY;
	public float maRotZ;
	
	// intialisation
	void Start () 
	{
		maRotX = 0;
		maRotY = 0;
		maRotZ = 0;
	}
	
	// boucle infini
	void Update () 
	{
		// Stored every frame as Euler angles between 0 and 360 degrees so other scripts can read
		// the angle for network play.
		maRotX = transform.rotation.eulerAngles.x;
		maRotY = transform.rotation.eulerAngles.y;
		maRotZ = transform.rotation.eulerAngles.z;
	}
}
