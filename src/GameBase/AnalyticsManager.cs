/*
 * Forwards game events to the GameAnalytics SDK through a persistent singleton, so callers pass
 * plain values instead of building SDK calls. Business events always report Google Play purchases
 * in "USD" with the fixed cart type held in cartType.
 */
using UnityEngine;
using GameAnalyticsSDK;

namespace GameBase
{
	public class AnalyticsManager : MonoBehaviour {

		public static AnalyticsManager instance;

		const string cartType								= "Shop";
		// Use this for initialization
		void Awake () {
			instance										= this;
			DontDestroyOnLoad (this.gameObject);
		}

		void Start () {

		}

		public void LogBusinessEvent(int amount, string itemType, string itemId, string receipt, string signature)
		{
			GameAnalytics.NewBusinessEventGooglePlay("USD",amount, itemType, itemId, cartType, receipt, signature);
		}

		public void LogProgressionEvent(GAProgressionStatus status, string world, string point, string phase, int prize) 
		{
			GameAnalytics.NewProgressionEvent
				(
					status,
					world,
					point,
					phase,
					prize
				);
		}

		public void LogResourceEvent(bool isSink, string currencyType, float amount, string eventName, string itemId)
		{
			// The bool picks the flow direction: true logs currency spent as a Sink, false logs
			// currency gained as a Source.
			if (isSink) {
				GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, currencyType, amount, eventName, itemId);
			} else {
				GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, currencyType, amount, eventName, itemId);
			}
		}

		public void LogDesignEvent(string eventName)
		{
			GameAnalytics.NewDesignEvent(eventName);
		}

		public void LogErrorEvent(GAErrorSeverity errorSeverity, string message)
		{
			GameAnalytics.NewErrorEvent(errorSeverity, message);
		}
	}

}
