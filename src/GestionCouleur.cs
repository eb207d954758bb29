using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Gestion couleur joueur, et allocation automatique.
/// </summary>

public class GestionCouleur : NetworkBehaviour 
{
	//mat
	public Material Mrouge, Mbleu, Mjaune, Mvert;
	//com
	CommunData myComm;
	int reseauJeu;
	//gestion du changement de la couleur
	[SyncVar] public int couleurJoueur;
	public int oldCouleurJoueur = -1;
	//pour les couleurs d'armes
	Renderer[] listeObjet;
	
	//---------------------//
	// INITALISATION //
	//---------------------//
	void Start () 
	{
		myComm = GameObject.Find("ManageCommun").GetComponent<CommunData>();
		//couleur
		if(isLocalPlayer)
		{
			reseauJeu = myComm.getReseau();
			
			// The host picks a colour from players already present and stores it; a client reuses
			// the colour stored in CommunData.
			if(reseauJeu ==2)
			{
				//choix auto
				couleurJoueur = autoCouleur();
				//on stock en interne
				myComm.setCouleur(couleurJoueur);
			}
			else
			{
				couleurJoueur = myComm.getCouleur();
			}
			
			//on envoi au serveur qui va synchroniser
			CmdSendUserColorToServer(couleurJoueur);
		}
	}

	//-------------------------//
	// BOUCLE INIFINI //
	//-------------------------//
	void Update () 
	{
		//affichage de la couleur du joueur
		if(oldCouleurJoueur != couleurJoueur)
		{
			oldCouleurJoueur = couleurJoueur;
			//get list all object
			listeObjet = GetComponentsInChildren<Renderer>(true);
			//boucle avec test du nom de l'objet
			foreach(Renderer ren in listeObjet)
			{
				if(ren.name =="BrasGauche" || ren.name == "BrasDroit"|| ren.name =="Corps")
				{
					// Colour 1 red, 2 blue, 3 yellow, 4 green; any other value leaves the
					// materials unchanged.
					if(couleurJoueur==1){ren.material=Mrouge;}
					if(couleurJoueur==2){ren.material=Mbleu;}
					if(couleurJoueur==3){ren.material=Mjaune;}
					if(couleurJoueur==4){ren.material=Mvert;}
				}
			}
		}
	}
	
	//---------------------//
	// FUNCTION //
	//---------------------//
	
	//envoi la couleur au joueur
	public int GetCouleur()
	{
		return couleurJoueur;
	}
	
	//choix automatique de la couleur
	public int autoCouleur()
	{
		int couleurI = 1;
		
		GameObject[] listePlayer;
		int[] nbCouleur = new int[4];
		for(int i=0;i<4;i++){nbCouleur[i] =0;}
			
		//get list all object
		listePlayer = GameObject.FindGameObjectsWithTag("Player");
		//boucle 
		for(int i=0;i<listePlayer.Length;i++)
		{
			// 0 means no colour chosen yet and is not counted; values above 4 would overflow the
			// four counters.
			if(listePlayer[i].GetComponent<GestionCouleur>().GetCouleur() > 0)
			{
				nbCouleur[listePlayer[i].GetComponent<GestionCouleur>().GetCouleur()-1]++;
			}
		}
		//si les couleurs sont déjà prises:
			if(nbCouleur[0]>0)
			{
				if(nbCouleur[1] > 0) 
				{
					if(nbCouleur[2]>0)
					{
						if(nbCouleur[3]>0)
						{
							// s'il y a moins de 2 par couleurs
							if(nbCouleur[0]>1)
							{
								if(nbCouleur[1]>1)
								{
									if(nbCouleur[2]>1)
									{
										if(nbCouleur[3]>1)
										{
											// par défaut on met rouge 
											couleurI=1;
										}
										else
										{
											couleurI=4;
										}
									}
									else
									{
										couleurI=3;
									}
								}
								else
								{
									couleurI=2;
								}
							}
							else
							{
								couleurI=1;
							}
						}
						else
						{
							couleurI = 4;
						}
					}
					else
					{
						couleurI =3;
					}
				}
				else
				{
					couleurI = 2;
				}
			}
			else
			{
				couleurI = 1;
			}
			
		return couleurI;
	}
	
	
	//Envoi la couleur au serveur
	[Command]
	void CmdSendUserColorToServer(int myCouleur)
	{
	    couleurJoueur = myCouleur;
	}
}
