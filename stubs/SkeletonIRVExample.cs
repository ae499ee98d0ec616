// Stand-in for the internet-reachability plug-in's example script, which the game extended with a
// static HasInternet: it answers from Application.internetReachability.
using UnityEngine;

public class SkeletonIRVExample : MonoBehaviour
{
	public static bool HasInternet() => Application.internetReachability != NetworkReachability.NotReachable;
}
