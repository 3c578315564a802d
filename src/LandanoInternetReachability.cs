/*
 * Counts a carrier or local-network connection as reachable, without testing it.
 */
using UnityEngine;

public class LandanoInternetReachability : Singleton<LandanoInternetReachability>
{
	public bool IsInternetReachable
	{
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}
}
