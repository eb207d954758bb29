using UnityEngine;
using UnityEngine.Networking.Match;

namespace UnityEngine.Networking
{
public partial class GestionBoutonMultiOnline
{
	//refresh
	public void refreshPartieEnLigne()
	{
		// La liste arrive dans manager.matches, lue par LaunchRefresh deux secondes plus tard
		manager.matchMaker.ListMatches(0, 20, "", true, 0, myComm.getDomaineReseau(), manager.OnMatchList);
		StartCoroutine(LaunchRefresh());
	}
}
}
