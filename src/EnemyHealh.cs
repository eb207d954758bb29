using UnityEngine;
using UnityEngine.Networking;

public class EnemyHealh : NetworkBehaviour {

	public const float maxHealth = 50;
	public float currentHealth = maxHealth;
	public GameObject BoumPrefab;
	private Transform BoumSpawn;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void TakeDamage(float amount, int lacouleur)
	{
	    GetComponent<AudioSource>().Play ();

		// The sound plays on every instance, but only the server changes health and destroys the
		// enemy.
		if (!isServer)
			return;

		// A colour value of zero or below does no damage.
		if(lacouleur > 0)
		{
			currentHealth -= amount;
			if (currentHealth <= 0)
			{
				currentHealth=0;
				// Runs before Destroy so the explosion spawns at the enemy's position first.
				CmdBoum();
				Destroy(gameObject);
			}
		}
	}

	void CmdBoum()
	{
		// Create the explosion from the Boum Prefab
		BoumSpawn = transform;
		var boum = Instantiate(BoumPrefab, BoumSpawn.position, BoumSpawn.rotation);
		NetworkServer.Spawn (boum);
		Destroy(boum,0.25f);
	}

}
