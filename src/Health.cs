using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Player health kept in a SyncVar, so only the server's value counts and clients receive it; the
/// bar is redrawn from it every frame.
/// </summary>
public class Health : NetworkBehaviour
{
	public const float maxHealth = 100;
	[SyncVar]
	public float currentHealth = maxHealth;
	private CommunData myComm;
	public GameObject laBarreVie;
	public GameObject BoumPrefab;
	private Transform BoumSpawn;


	void Start()
	{
		myComm = GameObject.Find ("ManageCommun").GetComponent<CommunData> ();
	}

	void Update()
	{
		//En fonction des PV restants, re-dimensionne  la barre de vie du joueur pour un effet visuel.
		laBarreVie.transform.localScale = new Vector3 (0.0125f, 0.0125f, (currentHealth / maxHealth) * 0.2f);
	}

	// Supprime des PV
	public void addHealth(int nbPtVie){

		// Subtracts the argument, so a negative value heals; the clamp only caps the top at
		// maxHealth, a large positive value can go below zero.
		currentHealth = currentHealth - nbPtVie;
		//Contrôle qu'il ne dépasse pas les 100 points de vie maximum.
		if (currentHealth > maxHealth){
			currentHealth = maxHealth;
		}
	}

	/// <summary>
	/// Prend les dégâts 
	/// Declencher par un tir
	/// Controle également que couleur du tir prise en compte ou:
	/// - Tire ennemi et mode derrière le mur
	/// - Tir d'un monstre et mode en ligne
	/// </summary>
	public void TakeDamage(float amount, int couleurShooter)
	{
		// Damage is applied only on the server, where the SyncVar is authoritative; client calls
		// are ignored.
		if (!isServer){
			return;
		}
		// Appel si (couleur presente != couleur du tir  && mode == derrière les murs)
		// 						ou si (couleur = monstre && mode == en ligne)
		if ( (GetComponent<GestionCouleur>().GetCouleur() != couleurShooter && myComm.getMode() == 2) 
			||	(couleurShooter == 0 && myComm.getMode() == 1)){
			// Mode 2 hurts only shots of a different colour than the victim's, mode 1 hurts only
			// colour 0 shots; any other mode never deals damage.
			RpcEstTouche();	
			currentHealth -= amount;
			if (currentHealth <= 0)
			{
				// Clamped to 0 because estMort tests for exactly 0.
				currentHealth = 0;
				// Retirer arme au joueur
				GetComponent<ControlSuite>().setNumArme(1);
				// On appel la fonction mortJoueur qui va faire le traitement.
				Debug.Log("Dead!");
				CmdBoum();
				// Order matters: the explosion is spawned at the current position before the
				// client moves the body away.
				RpcMoveTemp();
				GameObject.Find("Panneau").GetComponent<managePartie>().mortJoueur(this.gameObject,couleurShooter);
			}
		}
	}
		
	//retourne si le joueur est mort
	public bool estMort(){

		// Exact comparison is reliable only because TakeDamage forces the value to 0 on death.
		return currentHealth == 0;

	}

	//Fonction qui respawn le joueur a un des endroits avec la tag Respawn dans la map
	public void estRevivant(){
		// est utilisé quand un joueur revient dans le jeu apres un game over.

		currentHealth=maxHealth;
		RpcRespawn();
	}

	[ClientRpc]
	void RpcEstTouche ()			//Fonctionne sur le client (interagit sur les clients) comme les [Command], appeler depuis le serveur.
	{
		if (isLocalPlayer) {
			Handheld.Vibrate ();
			GetComponent<AudioSource> ().Play ();	//Coup de feu ennemi
		}
	}


	[ClientRpc]		//Invoqué pour respawn le joueur a un des endroits avec la tag Respawn dans la map
	void RpcRespawn(){
		// Runs only on the owning client, which moves its own player; with no Respawn-tagged
		// object the array is empty and indexing throws.
		if (isLocalPlayer) {
			int minRespawn = 0;
			GameObject[] tmpRespawn = GameObject.FindGameObjectsWithTag ("Respawn");
			int maxRespawn = tmpRespawn.Length;

			// option aleatoire entre les endroits avec la tag RESPAWN
			transform.position = tmpRespawn [Random.Range(minRespawn,maxRespawn)].transform.position;
		}
	}
		
	[ClientRpc]
	void RpcMoveTemp ()
	{
		// MOVE du joueur mort (SCORE) en 0 . pour pas géner
		if (isLocalPlayer) {
			// maxHealth is used as a height, so the body goes to (0, 100, 0).
			this.transform.position = new Vector3 (0, maxHealth, 0);
		}
	}

	void CmdBoum(){
		// Ajouter une explosion à la position du joueur
		BoumSpawn = transform;
		var tireBoum = Instantiate(
			BoumPrefab,
			BoumSpawn.position,
			BoumSpawn.rotation);

		// creation
		NetworkServer.Spawn (tireBoum);

		// The explosion object is removed 0.25 seconds after being spawned.
		Destroy (tireBoum, 0.25f);
	}



}
