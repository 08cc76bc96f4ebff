/*
 * Enumerates four choices of the period over which changes are shown.
 */
namespace SitePositionMonitor
{
    public enum ViewFilter
    {
        ShowChangesForWholePeriod,
        ShowDailyChangesOnly,
        ShowWeeklyChangesOnly,
        ShowMonthlyChangesOnly,
    }
}
