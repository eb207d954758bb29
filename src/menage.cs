/*
 * Start of the end-screen scene: it removes the network manager object, reads shared data and
 * moves the wait zone away.
 */
using UnityEngine;

public class menage : MonoBehaviour {
	private CommunData myComm;

	public GameObject laWaitZone;

	private bool TestPremierTitre;

	void Start () {
        Destroy(GameObject.Find("GestionNetwork"));
        myComm = GameObject.Find ("ManageCommun").GetComponent<CommunData> ();
		TestPremierTitre = myComm.getPremierTitre ();
		laWaitZone.transform.position = new Vector3(10000,10000,-5028);

	}
	void Update () {

	}
    public void affi()
    {
    }
    public void lanceBattleGunGold()
    {
        // Opens a fixed store page through Application.OpenURL.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.BralaLix.BattleGunVRGold");
    }
}
