// Stand-in for the Tnk ad SDK's TnkAd.EventHandler: the callback component; stationsName names the last reward placement.
using UnityEngine;

namespace TnkAd
{
	public class EventHandler : MonoBehaviour
	{
		public static string stationsName = "";
	}
}
