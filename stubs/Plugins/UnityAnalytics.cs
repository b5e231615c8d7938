// Stand-in for Unity Analytics (not its code): a custom event is printed rather than sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			StringBuilder line = new StringBuilder("[analytics] ").Append(customEventName);
			if (eventData != null)
				foreach (KeyValuePair<string, object> pair in eventData)
					line.Append(' ').Append(pair.Key).Append('=').Append(Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			Debug.Log(line.ToString());
			return AnalyticsResult.Ok;
		}
	}
}
