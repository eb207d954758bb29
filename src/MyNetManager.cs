using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// LAN discovery: the host broadcasts an announcement over UDP and a listening client joins the
/// first host it hears.
/// </summary>
public class MyNetManager : NetworkDiscovery {

	private string adresseServeurTrouve;

    // Public
    public NetworkManager manager;

	void Start () {
		adresseServeurTrouve = string.Empty;
	}

    // comme on avait pas de STUN serveur le joueur qui est hote est aussi LE SERVEUR
    // donc il y a un scan qui va se faire le serveur va broudcast un paquet servira d'ANNONCE et l'ip sera connu de tous ( TOUJOURS EN UDP )



    public void StarDiscoServeur(){

        // Initialize must come before StartAsServer to set up the discovery socket.
        Initialize();
        StartAsServer();
        Debug.Log("Started as server");


    }


	// Dans le cas ou le joueur choisi d'etre client et prend l'option automatique = cette fonction testedans le start du SERVER
	// IL y a une fonction qui s'intitule ONRECEIVERBROCAST  dans NETWORKDISCO  // PUBLIC VIRTUEL Mais on la remplace ici // pour le connecter des que le client l'envoi
		
	public override void OnReceivedBroadcast(string fromAddress, string data){

		//on set l'adresse qu'on a trouve sur le network.. (on sépare l'adresse du port...		
		string[] tmp = fromAddress.Split(':');
		Debug.Log("Serveur trouve : " + tmp[tmp.Length-1]);

		// Broadcasting stops at the first answer so later announcements do not start a second
		// client.
		base.StopBroadcast();

		manager = GameObject.Find ("GestionNetwork").GetComponent<NetworkManager> ();
		manager.networkAddress = tmp [tmp.Length - 1];
		manager.StartClient ();
	}
}
