using UnityEngine;

/// <summary>
/// Swaps every child renderer's material, inactive ones included, when the gold gun option is 1.
/// </summary>
public class GestionGunGold : MonoBehaviour {

	CommunData myComm;
	
	public Material Mor;

	Renderer[] listeObjet;

	// Use this for initialization
	void Start () 
	{
		myComm = GameObject.Find ("ManageCommun").GetComponent<CommunData>();

		if (myComm.getGoldGun() == 1)
		{
			// The true argument also collects disabled children, so parts shown later are skinned
			// too.
			listeObjet = GetComponentsInChildren<Renderer>(true);
			foreach (Renderer ren in listeObjet)
			{
				ren.material = Mor;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
