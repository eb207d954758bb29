/*
 * On server start, creates numberOfEnemies enemies at random positions and headings, and spawns
 * each over the network so clients get them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class EnemySpawner : NetworkBehaviour {

	public GameObject enemyPrefab;
	public int numberOfEnemies = 3;
	
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public override void OnStartServer()
	{
		for (int i = 0; i < numberOfEnemies; i++) 
		{
			// X and Z each fall in -30 to 30, and height is fixed at 18.
			var spawnPosition = new Vector3 (Random.Range (-30.0f, 30.0f), 18, Random.Range (-30.0f, 30.0f));
			// pour blueVR
			var spawnRotation = Quaternion.Euler (0.0f, Random.Range (0, 180), 0.0f);

			var enemy = Instantiate (enemyPrefab, spawnPosition, spawnRotation);
			NetworkServer.Spawn (enemy);
		}
	}

}
