/*
 * Copies this object's world position into three public float fields every frame, after setting
 * them to zero in Start.
 */
using UnityEngine;

public class GestionViseur : MonoBehaviour {

	public float maPosX;
	public float maPosY;
	public float maPosZ;

	void Start () 
	{
		maPosX = 0;
		maPosY = 0;
		maPosZ = 0;
	}
	
	void Update () 
	{
		maPosX = transform.position.x;
		maPosY = transform.position.y;
		maPosZ = transform.position.z;
	}
}
