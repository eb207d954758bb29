using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Controleur du joueur : arme en cours (1 pistolet, 2 mitraillette, 3 sniper), optique du sniper
/// et tir des balles a la couleur du joueur.
/// </summary>
public class ControlSuite : NetworkBehaviour
{
	public GameObject bulletPrefab;
	public Transform bulletSpawn;
	public float vitesseBullet = 6;
	private int numArme = 1;
	private bool vising = false;

	void Update ()
	{
		// Seul le joueur local lit la manette
		if (!isLocalPlayer) {
			return;
		}
		// Fire2 met ou enleve l'optique du sniper
		if (Input.GetButtonDown ("Fire2") && numArme == 3) {
			vising = !vising;
		}
		// La mitraillette tire tant que Fire1 est tenu, les autres armes un tir par appui
		if ((numArme == 2 && Input.GetButton ("Fire1")) || Input.GetButtonDown ("Fire1")) {
			CmdFire (GetComponent<GestionCouleur> ().GetCouleur ());
		}
	}

	[Command]
	void CmdFire (int couleur)
	{
		var bullet = Instantiate (bulletPrefab, bulletSpawn.position, bulletSpawn.rotation);
		bullet.GetComponent<MouvementBullet> ().setCouleur (couleur);
		bullet.GetComponent<Rigidbody> ().velocity = bullet.transform.forward * vitesseBullet;
		NetworkServer.Spawn (bullet);
		// La balle disparait apres 2 secondes
		Destroy (bullet, 2.0f);
	}

	public void setNumArme (int val)
	{
		numArme = val;
		// Quitter le sniper enleve l'optique
		if (numArme != 3) {
			vising = false;
		}
	}

	public bool getVising ()
	{
		return vising;
	}
}
