/*
 * Logs the cheering-ad rebuild-base event, with the player's base count as its only parameter.
 */
using UnityEngine;

public class Analytics : MonoBehaviour
{
    public static void ShowCheeringAdRebuildBase(int playerBaseCount)
    {
        ValueAnalytics.AnalyticsManager.LogEvent("cheering_ad_rebuild_base", new ValueAnalytics.AnalyticsEvent.EventParametersBuilder()
            .AddParameter("player_base_count", playerBaseCount).GetParameters());
    }
}
