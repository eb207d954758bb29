using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BralaLixScene : MonoBehaviour
{
    private CommunData myComm;

    // Use this for initialization
    void Start ()
    {
        // Throws if no object named ManageCommun exists in the scene, so that object must be
        // loaded before this scene starts.
        myComm = GameObject.Find("ManageCommun").GetComponent<CommunData>();

        myComm.setControle(1);  // Gamepad=0 ; VR=1
        myComm.setCouleur(1);   // Bleu=0 ; Jaune=1
        myComm.setMode(1);      // Client=0 ; Serveur=1
        myComm.setIP("192.168.0.X");      // adresse IP

        StartCoroutine(LaunchCounter());
    }

    // Update is called once per frame
    void Update ()
    {
	
	}


    IEnumerator LaunchCounter()
    {
        // Keeps the start scene on screen for four seconds before the menu loads.
        yield return new WaitForSeconds(4);

        Application.LoadLevel("MenuChoixVR");
    }
}
