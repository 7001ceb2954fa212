// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): nothing is sent anywhere. Each event is
// recorded, its kind and values in one line, in GameAnalytics.events, and printed.
using System;
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Start, Complete, Fail }

	public enum GAResourceFlowType { Source, Sink }

	/// <summary>
	/// This stub defines no severities, unlike the SDK's enum, which names levels from Debug to
	/// Critical.
	/// </summary>
	public enum GAErrorSeverity { }

	public static class GameAnalytics
	{
		public static readonly List<string> events = new List<string>();

		public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
		{
			Record("Business", currency, amount, itemType, itemId, cartType, receipt, signature);
		}

		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
		{
			Record("Progression", status, progression01, progression02, progression03, score);
		}

		public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
		{
			Record("Resource", flowType, currency, amount, itemType, itemId);
		}

		public static void NewDesignEvent(string eventId) { Record("Design", eventId); }

		public static void NewErrorEvent(GAErrorSeverity severity, string message) { Record("Error", severity, message); }

		static void Record(params object[] values)
		{
			string line = string.Join(" ", values);
			events.Add(line);
			Console.WriteLine("Analytics: " + line);
		}
	}
}
