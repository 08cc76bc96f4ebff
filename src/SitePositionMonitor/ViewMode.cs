namespace SitePositionMonitor
{
    /// <summary>
    /// Selects which subset of results the main grid lists.
    /// </summary>
    public enum ViewMode
    {
        ShowAllResults, // all restuls to main grid
        ShowFavoritesOnly, // display only favorites results
        ShowExcludedOnly, // display only excluded results
        ShowNewPages, // display only new results: when you add new query and site
        ShowAbsentPages, // display pores who has no results in top500
    }
}
