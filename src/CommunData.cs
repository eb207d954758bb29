/*
 * Holds the game's shared settings, scores and purchases in one component that survives scene
 * changes, with plain getter and setter pairs that other scripts call. Start fills in defaults and
 * loads two kinds of saved data from PlayerPrefs: the coin total under "argentSAVE" and eight
 * purchase options under "option0" to "option7". Coins and options are written back to PlayerPrefs
 * by addArgent, saveArgent and setOptionAchat. The gold gun and jetpack getters depend on reseau
 * and return 0 whenever it is not 0.
 */
using UnityEngine;
using UnityEngine.Networking.Match;

public class CommunData : MonoBehaviour {
    bool gold;
    int varScreenGold;
    int domaineReseau;
    bool menuVR;
    bool son;
    /// <summary>
    /// Stays null until setMatch is called, so getMatch can return null.
    /// </summary>
    MatchInfoSnapshot leMatchReseau;
    int mode;
    int wave;
    int reseau;
    int clientouserveur;
    int controle;
    int couleur;
    string ip;
    string screen;
    private int mapSelect;
    private int winner;
    private int scoreRouge;
    private int scoreBleu;
    private int scoreJaune;
    private int scoreVert;
    /// <summary>
    /// Ten unlock flags, all zeroed in Start and never saved; setUnlock and getUnlock need an index
    /// from 0 to 9 or they throw IndexOutOfRangeException.
    /// </summary>
    private int[] isUnlock;
    private int argent;
    public int goldGun;
    public int jetpack;
    private int[] optionsAchat;
    /// <summary>
    /// Time.time value that setNextAds sets to 20 seconds ahead.
    /// </summary>
    private float NextAds;
    private bool premierTitre;

    // Use this for initialization
    void Start () {
        // Keeps this object alive across scene loads so every scene reads the same values.
        DontDestroyOnLoad(transform.gameObject);
        gold = false;
        varScreenGold = 0;
        domaineReseau = 4;
        premierTitre = true;
        optionsAchat = new int[8];
        // Options without a saved key start at 0, so a first run has all eight options at 0.
        for (int i = 0; i < 8; ++i)
        {
            if (PlayerPrefs.HasKey("option" + i))
            {
                optionsAchat[i] = PlayerPrefs.GetInt("option" + i);
            }
            else
            {
                optionsAchat[i] = 0;
            }
            // These resets run on every pass of the loop, so goldGun and jetpack always start at 0
            // and are not loaded from PlayerPrefs.
            goldGun = 0;
            jetpack = 0;
        }
        menuVR = true;
        son = true;
        mode = 1;
        wave = 0;
        reseau = 0;
        clientouserveur = 2;
        controle = 1;
        couleur = 1;
        screen = "S";
        mapSelect = 1;
        isUnlock = new int[10];
        for (int i = 0; i < 10; ++i)
        {
            isUnlock[i] = 0;
        }
        if (PlayerPrefs.HasKey("argentSAVE"))
        {
            argent = PlayerPrefs.GetInt("argentSAVE");
        }
        else
        {
            argent = 0;
        }
        // Sets the first NextAds to 20 seconds after Start runs.
        setNextAds();
    }

    /// <summary>
    /// gold is only assigned false in Start, so this returns false unless other code changes the
    /// field.
    /// </summary>
    public bool getGold()
    {
        return gold;
    }

    public void setVarScreenGold(int val)
    {
        varScreenGold = val;
    }

    public int getVarScreenGold()
    {
        return varScreenGold;
    }

    /// <summary>
    /// Only Start assigns domaineReseau, so this returns 4.
    /// </summary>
    public int getDomaineReseau()
    {
        return domaineReseau;
    }

    public void setMenuVR(bool val)
    {
        menuVR = val;
    }

    public bool getMenuVR()
    {
        return menuVR;
    }

    public void setSon(bool val)
    {
        son = val;
    }

    public bool getSon()
    {
        return son;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void setMatch(MatchInfoSnapshot val)
    {
        leMatchReseau = val;
    }

    public MatchInfoSnapshot getMatch()
    {
        return leMatchReseau;
    }

    public void setMode(int val)
    {
        mode = val;
    }

    public int getMode()
    {
        return mode;
    }

    public void setWave(int val)
    {
        wave = val;
    }

    public int getWave()
    {
        return wave;
    }

    public void setReseau(int val)
    {
        reseau = val;
    }

    public int getReseau()
    {
        return reseau;
    }

    public void setClientouserveur(int val)
    {
        clientouserveur = val;
    }

    public int getClientouserveur()
    {
        return clientouserveur;
    }

    public void setControle(int val)
    {
        controle = val;
    }

    public int getControle()
    {
        return controle;
    }

    public void setCouleur(int val)
    {
        couleur = val;
    }

    public int getCouleur()
    {
        return couleur;
    }

    public void setIP(string val)
    {
        ip = val;
    }

    public string getIP()
    {
        return ip;
    }

    public void setScreen(string val)
    {
        screen = val;
    }

    public string getScreen()
    {
        return screen;
    }

    public void setMap(int val)
    {
        mapSelect = val;
    }

    public int getMap()
    {
        return mapSelect;
    }

    public void setWinner(int val)
    {
        winner = val;
    }

    public int getWinner()
    {
        return winner;
    }

    public void setScoreRouge(int val)
    {
        scoreRouge = val;
    }

    public int getScoreRouge()
    {
        return scoreRouge;
    }

    public void setScoreBleu(int val)
    {
        scoreBleu = val;
    }

    public int getScoreBleu()
    {
        return scoreBleu;
    }

    public void setScoreJaune(int val)
    {
        scoreJaune = val;
    }

    public int getScoreJaune()
    {
        return scoreJaune;
    }

    public void setScoreVert(int val)
    {
        scoreVert = val;
    }

    public int getScoreVert()
    {
        return scoreVert;
    }

    public void setUnlock(int val, int ind)
    {
        isUnlock[ind] = val;
    }

    public int getUnlock(int ind)
    {
        return isUnlock[ind];
    }

    /// <summary>
    /// Changes the total in memory only; call saveArgent to write it to PlayerPrefs.
    /// </summary>
    public void setArgent(int val)
    {
        argent = val;
    }

    /// <summary>
    /// Adds val and saves at once; with 150 coins, addArgent(-30) leaves and stores 120.
    /// </summary>
    public void addArgent(int val)
    {
        argent = argent + val;
        saveArgent();
    }

    public int getArgent()
    {
        return argent;
    }

    public void saveArgent()
    {
        PlayerPrefs.SetInt("argentSAVE", argent);
    }

    public void setGoldGun(int val)
    {
        goldGun = val;
    }

    /// <summary>
    /// Gives the stored value only when reseau is 0 and gives 0 for any other reseau value,
    /// whatever goldGun holds.
    /// </summary>
    public int getGoldGun()
    {
        if (reseau == 0)
        {
            return goldGun;
        }
        return 0;
    }

    public void setJetpack(int val)
    {
        jetpack = val;
    }

    /// <summary>
    /// Same rule as getGoldGun: the jetpack value counts only when reseau is 0.
    /// </summary>
    public int getJetpack()
    {
        if (reseau == 0)
        {
            return jetpack;
        }
        return 0;
    }

    /// <summary>
    /// ind must be 0 to 7; the value goes to the array and to the key "option" + ind, so it is
    /// loaded again on the next launch.
    /// </summary>
    public void setOptionAchat(int ind, int val)
    {
        optionsAchat[ind] = val;
        PlayerPrefs.SetInt("option" + ind, val);
    }

    public int getOptionAchat(int ind)
    {
        return optionsAchat[ind];
    }

    /// <summary>
    /// Called at 35.5 seconds of game time, this sets NextAds to 55.5.
    /// </summary>
    public void setNextAds()
    {
        NextAds = Time.time + 20.0f;
    }

    public float getNextAds()
    {
        return NextAds;
    }

    public void setPremierTitre(bool val)
    {
        premierTitre = val;
    }

    public bool getPremierTitre()
    {
        return premierTitre;
    }
}
