// Stand-in for Facebook.Unity's FB, the analytics service: prints each event it gets.
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
	public static class FB
	{
		public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters) =>
			UnityEngine.Debug.Log("FB event " + logEvent + " " + valueToSum + Format(parameters));

		public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters) =>
			UnityEngine.Debug.Log("FB purchase " + logPurchase + " " + currency + Format(parameters));

		/// <summary>
		/// A null parameters dictionary throws here; Facebook's SDK accepts null.
		/// </summary>
		static string Format(Dictionary<string, object> parameters) => " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}";
	}
}
