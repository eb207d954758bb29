using UnityEngine;
using UnityEngine.Networking;

// DEUX CHOSES DIFFÉRENTES 
// POUR LE SERVER // le tir touche un ennemi le fait DISPARAITRE OU LE Monstre // OU le monstre aussi QUI RENVOI le palyer en JAIL

// POUR LE JOUEUR PAS TOUCHE TIR EST DETRUIT NORMALEMENT IL EST VRAI POUR LE TIREUR Mais pas pour les autres queiques soit la COULEUR
     // POUR EVITER QUE LE JOUEUR ROUGE pas touché quand joueur BLEU le VOIT ou INVERSE JE MIS UN test de si NUM >1 DESTURCTION
// QUE CE SOIT BLEEEU ROUGE VERT ETc OU ROUGE = 0 BLUE = 1 etc.. toujours signifie qu'on est d^pesadésactivé
// on le détruit donc
    // pour le rouge sur le jeu desactivé donc (forcément ennemi)

// POUR LE MONSTRE il est indentique a leennemi sauf le tir qui lui a une particularité
		// CE QUI FAIT OUE si la valeur !=0 qui veut dire que la couleur n'est pas tirée par un monstre 
		// DOnc s'il n'y a pas de ROUGE le mosntre sera bien tué. mais pas rouge il s said tirér par un joeur et donc attendra ou desparaitra ....


public class MouvementBullet : NetworkBehaviour {

	// Info de gestion qui permet de savoir qui peut voir le tir ou non
	private CommunData myComm;
	public Material Mrouge;
	public Material Mbleu;
	public Material Mjaune;
	public Material Mvert;
	public Material Mor;

	/// <summary>
	/// Synced so every client paints the bullet with the shooter's colour.
	/// </summary>
	[SyncVar]
	// On défini la couleur du tir.
	public int couleurbullet;

	// Degats de base de chaque balle : peuvent être modifiés par la suite en fonction des power up
	public float degatbullet = 10;

	// Use this for initialization
	void Start () {

		myComm = GameObject.Find ("ManageCommun").GetComponent<CommunData> ();

		// Initialiser la couleur en fonction de la couleur à la quelle on tire
		setCouleur (couleurbullet);

		//On JOUE SON DE TIR
		GetComponent<AudioSource>().Play();
	}

	// Update is called once per frame
	void Update () {
		// A l'instance où la balle est du client ET n'est pas du serveur ET que c'est celle du joueur ET qu'il est client
		// Alors on la desactive
		// Pas sur le serveur car sinon il y aura la balle..
			if (couleurbullet == myComm.getCouleur() && gameObject.GetComponent<NetworkIdentity>().isClient == true && isServer == false) {
				// A client hides bullets of its own colour; the host is excluded so its
				// server-side copy keeps simulating hits.
				gameObject.SetActive (false);
			} 
	}

	// Fonction qui permet de modifier le degat de la bullet en multipliant par le multiplicareur du powerUp
	public void setDegat(float leDegat){
		degatbullet = leDegat;
	}

	//Changer couleur du tir en fonction de la couleur du joueur
	public void setCouleur(int laCouleur){
		// On Sync en multi
		couleurbullet = laCouleur;
		// Only values 1 to 5 get a material; 0 and any other value keep the prefab's default.
		if (couleurbullet == 1) {
			// Si le mode de gestion de couleur est a rouge alors changer la couleur de la bullet en rouge
			GetComponent<Renderer> ().material = Mrouge;
		}
		if (couleurbullet == 2) {
			GetComponent<Renderer> ().material = Mbleu;
		}
		if (couleurbullet == 3) {
			GetComponent<Renderer> ().material = Mjaune;
		}
		if (couleurbullet == 4) {
			GetComponent<Renderer> ().material = Mvert;
		}
		if (couleurbullet == 5) {
			GetComponent<Renderer> ().material = Mor;
		}
	}

	// Quand une balle touche un objet
	void OnCollisionEnter (Collision collision){ 
		// Damage and score are applied only on the server; clients merely destroy their copy.
		if (isServer == true) {
			var hit = collision.gameObject;
			// Si la balle touche un joueur
			var health = hit.GetComponent<Health> ();
			if (health != null) {
				// Players take twice degatbullet, enemies take it once; e.g. 10 base damage
				// removes 20 from a player.
				health.TakeDamage (degatbullet*2, couleurbullet);	// LE JOUEUR PERD LE DOUBLE !!!! comparé au monstre
			}
				
			// Si la balle touche un ennemi
			var enemyHealth = hit.GetComponent<EnemyHealh> ();
			if (enemyHealth != null) {
				// two appel sont utilisé , 
				// vérifier valeur pour lui donner certains points de plus ou plus d'action
				GameObject.Find("Panneau").GetComponent<managePartie>().setTimerEnnemiKill();
				enemyHealth.TakeDamage (degatbullet,couleurbullet);

			}   // on sait que c'est un couleur qui le touche pour le rouge = 0 pour l'ennemi	
			// mais donc pas checker pour le rouge doublement exeception fait vu que rouge meme si viseur rouge ( peut toujours toucher ) 
		}
		// Detruire la balle dans tous les cas ..
		Destroy (this.gameObject);
	}
}
