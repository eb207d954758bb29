/*
 * Spins a weapon pickup; when a character with ControlSuite enters its trigger, it moves up to
 * height 80, plays a sound and passes its weapon number, returning to its start after 30 seconds.
 */
using UnityEngine;
using UnityEngine.Networking;

public class GestionArme : MonoBehaviour {

	private float rotSpreed;
	private bool isHidding = false;
	private float timerHidding;
	public int numeroArme;
	private Vector3 savePosition;
	private Vector3 hidePosition;
	// Use this for initialization
	void Start () 
	{
		rotSpreed = 150;
		isHidding = false;
		timerHidding = Time.time;
		savePosition = transform.position;
		// Keeps the start X and Z, so only the height changes.
		hidePosition = new Vector3(savePosition.x,80,savePosition.z);
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.Rotate (new Vector3 (0, 1, 0) * rotSpreed * Time.deltaTime);

		// If picked up at 12 s, it returns once Time.time passes 42 s.
		if(isHidding && Time.time - timerHidding > 30)
		{
			transform.position = savePosition;
			isHidding = false;
		}
		
	}
	
	void OnTriggerEnter(Collider collision) 
	{
		GameObject go = collision.gameObject;
		ControlSuite isCharacter = go.GetComponent<ControlSuite>();
		if (isCharacter != null)
	    {
			transform.position = hidePosition;
			GetComponent<AudioSource> ().Play ();
			isHidding = true;
			timerHidding = Time.time;
			isCharacter.setNumArme(numeroArme);
		}
	  }
	
}
