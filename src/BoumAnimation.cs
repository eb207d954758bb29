using UnityEngine;

public class BoumAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<AudioSource>().Play();
	}
	
	// Update is called once per frame
	void Update () {
        // Grows 20 units per second on every axis, independent of frame rate.
        transform.localScale += new Vector3(Time.deltaTime * 20.0f, Time.deltaTime * 20.0f, Time.deltaTime * 20.0f);
	}
}
