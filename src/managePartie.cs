/*
 * Runs one match on the server and mirrors its state to every client through synchronised fields.
 * Start reads the shared settings from CommunData; the server then sets the mode, spawns weapons
 * and, when reseauJeu is 2, polls the player count. Each frame miseAjouerTexte rebuilds the
 * status text on the server, and Update copies the synced strings into the TextMesh objects on
 * every peer. In mode 1, an empty enemy list revives dead players and runs nextWave; in mode 2,
 * mortJoueur counts kills per colour. Setting partieFinie makes waitEtFin store the scores in
 * CommunData and stop the network so the end scene loads.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using UnityEngine.UI;

/**
 * @file managePartie.cs
 *  * @brief Classe s'occupant de la gestion d'une partie
 */

public class managePartie : NetworkBehaviour
{
    public NetworkManager manager;
	/// <summary>
	/// Found by name in Start; it supplies the wave, mode, network setting and map, and it receives
	/// the final scores read after the match.
	/// </summary>
	private CommunData myComm;
	/// <summary>
	/// Written on the server only through NetworkTextAffiche, so that the change is marked dirty
	/// and sent to clients.
	/// </summary>
	[SyncVar]
	private string TextAffiche; // var network Text UI
	private TextMesh ZoneAffiche; // Ref au text UI
	[SyncVar]
	private string InfoBulleAffiche; // var network Text UI
	public TextMesh InfoBulleObj; // Ref au text UI
	public GameObject[] listeEnemi; // Liste des ennemis encore vivant
	public GameObject enemyPrefab; //Ref au prefab ennemi1
    public GameObject enemyPrefab2; // Ref au prefab ennemi2
    public GameObject enemyPrefab3; //Ref au prefab ennemi3
    public GameObject enemyPrefab4; // Ref au prefab ennemi4
    public GameObject enemyPrefabFly1; // Ref au prefab ennemiFly1
    public GameObject enemyPrefabFly2; // Ref au prefab ennemiFly2
    public GameObject armePrefab2; // Ref au prefab arme2
    public GameObject armePrefab3; // Ref au prefab arme3
    public GameObject[] listeJoueur; // Liste des joueurs encore vivant
    public GameObject[] listeSpawnArme;

    /// <summary>
    /// Starts at -1, so the first server frame always rebuilds the text; if no enemy exists then,
    /// the count 0 differs from -1 and the first wave starts.
    /// </summary>
    private int saveNbEnemi;
    private GameObject unEnemy;
    private Vector3 spawnPosition;    
    private Quaternion spawnRotation;
    /// <summary>
    /// True from the moment a wave is cleared until nextWave has finished spawning, so the empty
    /// enemy list seen during the countdown cannot start a second nextWave.
    /// </summary>
    private bool waitNextWave;
    /// <summary>
    /// Both counters start at 1, so a host alone in the game produces no join notice.
    /// </summary>
    private int compteurJoueurEnLigne;
    private int compteurJoueurEnLigneOld;
    public GameObject[] listeJoueurEnLigne;
    /// <summary>
    /// 1 runs enemy waves, 2 runs colour versus scoring; only the server assigns it.
    /// </summary>
    [SyncVar]
    private int modeJeu;
    /// <summary>
    /// 0 ends the match at the first death and saves wave progress per map; 2 adds online player
    /// polling and stops waves after wave 20.
    /// </summary>
    private int reseauJeu;
    [SyncVar]
    private bool partieFinie;
    private bool finLancee;
    private int numWave;
    /// <summary>
    /// Number of enemies spawned for the current wave, used as the denominator in the status text.
    /// </summary>
    private int maxWave;
    /// <summary>
    /// Kill counts indexed by colour minus one (red, blue, yellow, green); server-only, copied to
    /// the synced score fields only when someone wins.
    /// </summary>
    private int[] score;
    [SyncVar]
    private int winner;
    /// <summary>
    /// In waves mode this holds the wave reached, not a kill count.
    /// </summary>
    [SyncVar]
    private int scoreRouge;
    [SyncVar]
    private int scoreBleu;
    [SyncVar]
    private int scoreJaune;
    [SyncVar]
    private int scoreVert;
    /// <summary>
    /// Time of the last reset; once 60 seconds pass without one in mode 1, Update calls
    /// replaceEnnemi.
    /// </summary>
    private float timerNoKill;
    private GameObject[] listeJoueurs;


    void Start()
    {
		// GameObject.Find returns null when the name is missing, so either lookup then throws on
		// GetComponent.
		myComm = GameObject.Find ("ManageCommun").GetComponent<CommunData> ();
        ZoneAffiche = GetComponent<TextMesh>();
		numWave = myComm.getWave ();
		maxWave = 0;
        
        saveNbEnemi = -1;
        compteurJoueurEnLigne = 1;
        compteurJoueurEnLigneOld = 1;
        waitNextWave = false;
        if (isServer)
        {
            NetworkmodeJeu = myComm.getMode();
        }
        reseauJeu = myComm.getReseau();

        manager = GameObject.Find("GestionNetwork").GetComponent<NetworkManager>();

		score = new int[4];
		score [0] = 0;
		score [1] = 0;
		score [2] = 0;
		score [3] = 0;
		if (modeJeu == 1) {

			Destroy (GameObject.Find ("logos"));
		}
		if (isClient) {
			myComm.setMode (modeJeu);
		}
		// On the server this first call, with saveNbEnemi at -1, writes the initial text and may
		// start the first wave.
		miseAjouerTexte ();
		setTimerEnnemiKill ();
		if (isServer) {
			initArme();
		}
		// Polls every 0.5 s after a 1 s delay, on the server only.
		if (isServer && reseauJeu == 2) {
		    InvokeRepeating("gestionNbPlayerEnLigne", 1, 0.5f);
		}
    }

    void Update()
    {
        // Does nothing on clients; they only display what the server synced.
        miseAjouerTexte();
        ZoneAffiche.text = TextAffiche;
        InfoBulleObj.text = InfoBulleAffiche;
        if (partieFinie && !finLancee)
        {
            finLancee = true;
            StartCoroutine(waitEtFin());
        }
        // Example: if the timer was last reset at 100 s, at about 160 s enemies are moved and the
        // timer restarts from 160 s.
        if (Time.time - timerNoKill > 60f && modeJeu == 1)
        {
            timerNoKill = Time.time;            
            replaceEnnemi();            
        }
    }

    void gestionNbPlayerEnLigne()
    {
        // One notice is shown for each change, whatever its size: going from 2 to 4 players gives
        // a single join message.
        listeJoueurEnLigne = GameObject.FindGameObjectsWithTag("Player");
        compteurJoueurEnLigne = listeJoueurEnLigne.Length;
        if (compteurJoueurEnLigne > compteurJoueurEnLigneOld)
        {
            NetworkInfoBulleAffiche = "New player joins the game";
            StartCoroutine(effaceInfoBulle());
            compteurJoueurEnLigneOld = compteurJoueurEnLigne;
        }
        else if (compteurJoueurEnLigne < compteurJoueurEnLigneOld)
        {
            NetworkInfoBulleAffiche = "One player left the game";
            StartCoroutine(effaceInfoBulle());
            compteurJoueurEnLigneOld = compteurJoueurEnLigne;
        }
    }
    public void miseAjouerTexte()
    {
        if (isServer)
        {
            // The text is rebuilt only when the enemy count changes, for example "Wave 3\nEnemies
            // to kill ; 4/9".
            if (modeJeu == 1 && isServer && !waitNextWave)
            {
                listeEnemi = GameObject.FindGameObjectsWithTag("Enemy");
                if (listeEnemi.Length != saveNbEnemi)
                {
                    saveNbEnemi = listeEnemi.Length;
                    NetworkTextAffiche = "Wave " + numWave + "\nEnemies to kill ; " + listeEnemi.Length + "/" + maxWave;
                    if (listeEnemi.Length == 0)
                    {
                        // Set before the coroutine starts so that later frames skip this block
                        // until spawning ends.
                        waitNextWave = true;
                        listeJoueurs = GameObject.FindGameObjectsWithTag("Player");
                        for (int i =0; i<listeJoueurs.Length; i++)
                        {
                            // Every dead player comes back as soon as the wave is cleared.
                            if (listeJoueurs[i].GetComponent<Health>().estMort())
                            {
                                listeJoueurs[i].GetComponent<Health>().estRevivant();
                            }
                        }
                        StartCoroutine(nextWave());
                    }
                }
            }

            if (modeJeu == 2)
            {
                // PadLeft(2) keeps columns aligned, so 7 shows as " 7"; the top row holds red and
                // blue, the bottom row yellow and green.
                NetworkTextAffiche = "VERSUS\n \n" + 
                score[0].ToString().PadLeft(2) +
                "     " +
                score[1].ToString().PadLeft(2) +
                "\n \n" +
                score[2].ToString().PadLeft(2) +
                "     " + 
                score[3].ToString().PadLeft(2) +
                "\n \n";

                if (reseauJeu == 2)
                {
                    // Appends to the text just assigned above, since TextAffiche already holds the
                    // new scoreboard.
                    NetworkTextAffiche = TextAffiche + "Player online ; " + compteurJoueurEnLigne + "/8";
                }
            }
            
        }
    }
	/// <summary>
	/// Setting offlineScene before stopping makes NetworkManager load the end scene once the
	/// network stops, and the scores are stored in CommunData before that happens.
	/// </summary>
	IEnumerator waitEtFin(){
		// With reseauJeu 0 only the wave reached is passed on, after a 5 s pause.
		if (reseauJeu == 0) {
		    manager.offlineScene = "FinPartieVR";
		    myComm.setScoreRouge (scoreRouge);
            yield return new WaitForSeconds(5);
            manager.StopHost();
        }

		if (reseauJeu == 1 || reseauJeu == 2) {
			if (modeJeu == 1) {
                manager.offlineScene = "FinPartieVR";
                yield return new WaitForSeconds(4);
				myComm.setScoreRouge (scoreRouge);
				if (isClient) {
					manager.StopClient ();

				}
				yield return new WaitForSeconds (1);
				if (isServer) {
					manager.StopHost ();
				}
			}
			// In versus mode all four scores and the winning colour are stored before the client
			// stops, so the end screen can read them.
			if (modeJeu == 2) {
				manager.offlineScene = "FinPartieVR";
				yield return new WaitForSeconds (1);
				myComm.setScoreRouge (scoreRouge);
				myComm.setScoreBleu (scoreBleu);
				myComm.setScoreJaune (scoreJaune);
				myComm.setScoreVert (scoreVert);
				myComm.setWinner (winner);
				yield return new WaitForSeconds (1);
				if (isClient) {
					manager.StopClient ();
				}
				yield return new WaitForSeconds (1);
				if (isServer) {
					manager.StopHost ();
				}

			}
		}
    }
    IEnumerator effaceInfoBulle()
    {
        // Clears whatever message is showing 3 s later.
        yield return new WaitForSeconds(3);
        NetworkInfoBulleAffiche = string.Empty;
    }
    IEnumerator nextWave()
    {
        // The completed wave is stored before the increment; the saved progress below uses the
        // incremented number.
        myComm.setWave (numWave);
        numWave++;
        // With reseauJeu 2 the match ends after clearing wave 20, and scoreRouge is set to 20.
        if (numWave == 21 && reseauJeu == 2)
        {
            NetworkscoreRouge = 20;
            NetworkpartieFinie = true;

        } else {
            if (reseauJeu == 0)
            {
                // The key is built per map, so each map keeps its own saved wave.
                PlayerPrefs.SetInt("savedWave" + myComm.getMap(), numWave);
            }
			int secondes = 10;
			while ( secondes > 0) {
				NetworkTextAffiche = "Wave " + numWave + "\nNext wave in " + secondes + " s";
				NetworkInfoBulleAffiche = "Next wave in " + secondes + " s";
				yield return new WaitForSeconds (1);
				secondes--;
			}
            NetworkInfoBulleAffiche = string.Empty;
            maxWave = 0;
            // Each loop adds one enemy every 2 or 4 waves, starting at a later wave. At wave 1
            // only one ground enemy spawns. At wave 10 the six loops spawn 5, 5, 4, 2, 1 and 1,
            // which gives 18.
            for (int i = 0; i < numWave; i += 2)
            {
                maxWave++;
                // Spawn points are random within a 60 by 60 square at height 18, with a random
                // heading.
                spawnPosition = new Vector3(Random.Range(-30F, 30F), 18, Random.Range(-30F, 30F));
                spawnRotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
                unEnemy = Instantiate(enemyPrefab, spawnPosition, spawnRotation);           
				NetworkServer.Spawn(unEnemy);
            }
			for (int i = 0; i < numWave-1; i += 2)
			{
                maxWave++;
                spawnPosition = new Vector3(Random.Range(-30F, 30F), 18, Random.Range(-30F, 30F));
                spawnRotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
                unEnemy = Instantiate(enemyPrefabFly1, spawnPosition, spawnRotation);			
				NetworkServer.Spawn(unEnemy);

            }
            for (int i = 0; i < numWave - 3; i += 2)
            {
                maxWave++;
                spawnPosition = new Vector3(Random.Range(-30F, 30F), 18, Random.Range(-30F, 30F));
                spawnRotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
                unEnemy = Instantiate(enemyPrefab2, spawnPosition, spawnRotation);
                NetworkServer.Spawn(unEnemy);
            }
            for (int i = 0; i < numWave - 5; i += 4)
            {
                maxWave++;
                spawnPosition = new Vector3(Random.Range(-30F, 30F), 18, Random.Range(-30F, 30F));
                spawnRotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
                unEnemy = Instantiate(enemyPrefab3, spawnPosition, spawnRotation);
                NetworkServer.Spawn(unEnemy);
            }
            for (int i = 0; i < numWave - 7; i += 4)
            {
                maxWave++;
                spawnPosition = new Vector3(Random.Range(-30F, 30F), 18, Random.Range(-30F, 30F));
                spawnRotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
                unEnemy = Instantiate(enemyPrefabFly2, spawnPosition, spawnRotation);
                NetworkServer.Spawn(unEnemy);
            }
            for (int i = 0; i < numWave - 9; i += 4)
            {
                maxWave++;
                spawnPosition = new Vector3(Random.Range(-30F, 30F), 18, Random.Range(-30F, 30F));
                spawnRotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
                unEnemy = Instantiate(enemyPrefab4, spawnPosition, spawnRotation);
                NetworkServer.Spawn(unEnemy);
            }
        }

		// Releasing waitNextWave lets miseAjouerTexte see the new count (18 against the saved 0,
		// for example) and show the new wave's text.
		setTimerEnnemiKill ();
		waitNextWave = false;
	}
	/// <summary>
	/// Receives the player who died and the shooter's colour number; waits between waves and
	/// revivals happen elsewhere in this class.
	/// </summary>
	public void mortJoueur(GameObject leJoueurQuiEstMort, int couleurShooter){
        bool mortDefinitif = true;
        
        // With reseauJeu 0 any death ends the match and keeps the wave reached as the score.
        if (reseauJeu == 0)
        {
            NetworkpartieFinie = true;
            NetworkscoreRouge = numWave;
        }

		if (reseauJeu == 1 || reseauJeu == 2)
        {
			if (modeJeu == 1)
            {
                mortDefinitif = true;
				// The match ends only when every object tagged Player reports estMort.
				listeJoueurs = GameObject.FindGameObjectsWithTag("Player");
				for (int i =0; i<listeJoueurs.Length; i++)
				{
					if (listeJoueurs [i].GetComponent<Health> ().estMort () == false) {
						mortDefinitif = false;
					}
				}
				if (mortDefinitif)
				{
                    NetworkscoreRouge = numWave;
                    NetworkpartieFinie = true;
				}
            }

			if (modeJeu == 2)
            {
                // The colour names double as rich-text colour tags, so the kill feed shows each
                // name in its own colour.
                NetworkInfoBulleAffiche = "<color=" + couleurInt2String(couleurShooter) + ">" + couleurInt2String(couleurShooter) + "</color> kill <color=" + couleurInt2String(leJoueurQuiEstMort.GetComponent<GestionCouleur>().GetCouleur()) + ">" + couleurInt2String(leJoueurQuiEstMort.GetComponent<GestionCouleur>().GetCouleur()) + "</color>";
                StartCoroutine(effaceInfoBulle());
                // In versus mode the victim is revived at once.
                leJoueurQuiEstMort.GetComponent<Health>().estRevivant();
                // A shooter outside 1 to 4 scores nothing and shows as an empty name. Example:
                // blue (2) reaching 20 makes winner 2, and all four scores are copied.
                if (couleurShooter >= 1 && couleurShooter <=4)
                {
                    score[couleurShooter - 1]++;
                    if (score[couleurShooter - 1] >=20)
                    {
                        Networkwinner = couleurShooter;
                        NetworkscoreRouge = score[0];
                        NetworkscoreBleu = score[1];
                        NetworkscoreJaune = score[2];
                        NetworkscoreVert = score[3];
                        NetworkpartieFinie = true;
                    }
                }
            }
        }
	}
	public void initArme(){
		// Places one weapon at every object tagged SpawnArme2 or SpawnArme3, with no rotation;
		// unEnemy is reused as the spawned object.
		listeSpawnArme = GameObject.FindGameObjectsWithTag ("SpawnArme2");
		spawnRotation = Quaternion.Euler(0, 0, 0);
		for (int i =0; i<listeSpawnArme.Length;i++ ) {
			
			unEnemy = Instantiate (armePrefab2, listeSpawnArme[i].transform.position, spawnRotation);
			NetworkServer.Spawn (unEnemy);
		}
		listeSpawnArme = GameObject.FindGameObjectsWithTag ("SpawnArme3");
		spawnRotation = Quaternion.Euler(0, 0, 0);
		for (int i =0; i<listeSpawnArme.Length;i++)
        {
			
			unEnemy = Instantiate (armePrefab3, listeSpawnArme[i].transform.position, spawnRotation);
			NetworkServer.Spawn (unEnemy);
		}
    }

	public void setTimerEnnemiKill(){
		timerNoKill = Time.time;
	}

    public string couleurInt2String(int coul)
    {
        // Returns red, blue, yellow or green for 1 to 4, and an empty string for any other value.
        string res = string.Empty;
        if (coul == 1)
        {
            res = "red";
        }
        if (coul == 2)
        {
            res = "blue";
        }
        if (coul == 3)
        {
            res = "yellow";
        }
        if (coul == 4)
        {
            res = "green";
        }
        return res;
    }

    public void replaceEnnemi(){
		// Skipped during the countdown; each enemy moves to a random point within a 20 by 20
		// square around the origin, at height 18.
		if (modeJeu == 1 && isServer && !waitNextWave) {
			listeEnemi = GameObject.FindGameObjectsWithTag ("Enemy");
			for (int i = 0; i < listeEnemi.Length; i++) {
				spawnPosition = new Vector3 (Random.Range (-10F, 10F), 18, Random.Range (-10F, 10F));

				listeEnemi[i].transform.position = spawnPosition;
			}
		}
	}
	#region Les getter ET setter du réseau
	/// <summary>
	/// Each property writes its field through SetSyncVar with its own bit (1 through 256);
	/// assigning the field directly leaves it unsent. The bits must match the order used in
	/// OnSerialize and OnDeserialize.
	/// </summary>
	public string NetworkTextAffiche
	{
	    get { return TextAffiche; }
	    set { SetSyncVar(value, ref TextAffiche, 1u); }
	}
	public string NetworkInfoBulleAffiche
    {
	    get { return InfoBulleAffiche; }
	    set { SetSyncVar(value, ref InfoBulleAffiche, 2u); }
	}
	public int NetworkmodeJeu
    {
	    get { return modeJeu; }
	    set { SetSyncVar(value, ref modeJeu, 4u); }
	}
    public bool NetworkpartieFinie
    {
	    get { return partieFinie; }
	    set { SetSyncVar(value, ref partieFinie, 8u); }
	}
    public int Networkwinner
    {
	    get { return winner; }
	    set { SetSyncVar(value, ref winner, 16u); }
	}
    public int NetworkscoreRouge
    {
	    get { return scoreRouge; }
	    set { SetSyncVar(value, ref scoreRouge, 32u); }
	}
    public int NetworkscoreBleu
    {
	    get { return scoreBleu; }
	    set { SetSyncVar(value, ref scoreBleu, 64u); }
	}
    public int NetworkscoreJaune
    {
	    get { return scoreJaune; }
	    set { SetSyncVar(value, ref scoreJaune, 128u); }
	}
    public int NetworkscoreVert
    {
	    get { return scoreVert; }
	    set { SetSyncVar(value, ref scoreVert, 256u); }
	}
	#endregion

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        // A full write sends all nine values in a fixed order with no mask; OnDeserialize reads
        // them back in the same order when initialState is true.
        if (forceAll)
        {
            writer.Write(TextAffiche);
            writer.Write(InfoBulleAffiche);
            writer.WritePackedUInt32((uint) modeJeu);
            writer.Write(partieFinie);
            writer.WritePackedUInt32((uint) winner);
            writer.WritePackedUInt32((uint) scoreRouge);
            writer.WritePackedUInt32((uint) scoreBleu);
            writer.WritePackedUInt32((uint) scoreJaune);
            writer.WritePackedUInt32((uint) scoreVert);
            return true;
        }
        // The dirty mask is written once, before the first changed value, and the changed values
        // follow in bit order. Example: if partieFinie and scoreRouge changed, the mask 40 is
        // followed by partieFinie and then scoreRouge.
        bool dirty = false;
        if ((syncVarDirtyBits & 1u) != 0u)
        {
            if (!dirty)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                dirty = true;
            }
            writer.Write(TextAffiche);
        }
        if ((syncVarDirtyBits & 2u) != 0u)
        {
            if (!dirty)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                dirty = true;
            }
            writer.Write(InfoBulleAffiche);
        }
        if ((syncVarDirtyBits & 4u) != 0u)
        {
            if (!dirty)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                dirty = true;
            }
            writer.WritePackedUInt32((uint) modeJeu);
        }
        if ((syncVarDirtyBits & 8u) != 0u)
        {
            if (!dirty)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                dirty = true;
            }
            writer.Write(partieFinie);
        }
        if ((syncVarDirtyBits & 16u) != 0u)
        {
            if (!dirty)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                dirty = true;
            }
            writer.WritePackedUInt32((uint) winner);
        }
        if ((syncVarDirtyBits & 32u) != 0u)
        {
            if (!dirty)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                dirty = true;
            }
            writer.WritePackedUInt32((uint) scoreRouge);
        }
        if ((syncVarDirtyBits & 64u) != 0u)
        {
            if (!dirty)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                dirty = true;
            }
            writer.WritePackedUInt32((uint) scoreBleu);
        }
        if ((syncVarDirtyBits & 128u) != 0u)
        {
            if (!dirty)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                dirty = true;
            }
            writer.WritePackedUInt32((uint) scoreJaune);
        }
        if ((syncVarDirtyBits & 256u) != 0u)
        {
            if (!dirty)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                dirty = true;
            }
            writer.WritePackedUInt32((uint) scoreVert);
        }
        // When nothing changed, a mask is still written, so the reader always finds one, and false
        // is returned.
        if (!dirty)
        {
            writer.WritePackedUInt32(syncVarDirtyBits);
        }
        return dirty;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        if (initialState)
        {
            TextAffiche = reader.ReadString();
            InfoBulleAffiche = reader.ReadString();
            modeJeu = (int) reader.ReadPackedUInt32();
            partieFinie = reader.ReadBoolean();
            winner = (int) reader.ReadPackedUInt32();
            scoreRouge = (int) reader.ReadPackedUInt32();
            scoreBleu = (int) reader.ReadPackedUInt32();
            scoreJaune = (int) reader.ReadPackedUInt32();
            scoreVert = (int) reader.ReadPackedUInt32();
            return;
        }
        // Reads the mask first, then only the values whose bits are set, in the same order they
        // were written.
        int dirtyBits = (int) reader.ReadPackedUInt32();
        if ((dirtyBits & 1) != 0)
        {
            TextAffiche = reader.ReadString();
        }
        if ((dirtyBits & 2) != 0)
        {
            InfoBulleAffiche = reader.ReadString();
        }
        if ((dirtyBits & 4) != 0)
        {
            modeJeu = (int) reader.ReadPackedUInt32();
        }
        if ((dirtyBits & 8) != 0)
        {
            partieFinie = reader.ReadBoolean();
        }
        if ((dirtyBits & 16) != 0)
        {
            winner = (int) reader.ReadPackedUInt32();
        }
        if ((dirtyBits & 32) != 0)
        {
            scoreRouge = (int) reader.ReadPackedUInt32();
        }
        if ((dirtyBits & 64) != 0)
        {
            scoreBleu = (int) reader.ReadPackedUInt32();
        }
        if ((dirtyBits & 128) != 0)
        {
            scoreJaune = (int) reader.ReadPackedUInt32();
        }
        if ((dirtyBits & 256) != 0)
        {
            scoreVert = (int) reader.ReadPackedUInt32();
        }
    }
}
