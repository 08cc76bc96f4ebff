using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using SitePositionMonitor;
using Xunit;

/// <summary>
/// Times are hours before now, kept hours away from the edges of the day, week and month.
/// </summary>
public class RankHistoryTests
{
    const string Keyword = "garden tools";
    const string Shop = "http://shop.example";
    const string Tools = "http://tools.example";

    static SiteInfo Check(SiteInfoStorage storage, string url, int position, double hoursAgo, string keyword = Keyword)
    {
        SiteInfo check = new SiteInfo { Url = url, Keyword = keyword, Position = position, LastCheck = DateTime.Now.AddHours(-hoursAgo) };
        storage.HistoricalData.Add(check);
        return check;
    }

    static T RoundTrip<T>(T value)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        StringWriter writer = new StringWriter();
        serializer.Serialize(writer, value);
        return (T)serializer.Deserialize(new StringReader(writer.ToString()));
    }

    [Fact]
    public void QueriesAnswerFromAMonthOfChecks()
    {
        SiteInfoStorage storage = new SiteInfoStorage();
        Check(storage, Shop, 14, 25 * 24);
        Check(storage, Shop, 9, 6 * 24);
        Check(storage, Shop, 7, 20);
        SiteInfo newest = Check(storage, Shop, 4, 2);
        Check(storage, Tools, 30, 20 * 24);
        Check(storage, Tools, 0, 3 * 24);
        Check(storage, Tools, 12, 5);

        Assert.Equal(4, storage.GetLatestPosition(Shop, Keyword));
        Assert.Equal(4, storage.GetBestPosition(Shop, Keyword));
        Assert.Equal(12, storage.GetBestPosition(Tools, Keyword));
        Assert.Equal(new[] { 30, 0, 12 }, storage.GetHistory(Keyword, Tools).Cast<SiteInfo>().Select(c => c.Position));
        Assert.Equal(new[] { 4, 12 }, storage.GetLatestResultsForKeyword(Keyword).Cast<SiteInfo>().Select(c => c.Position).OrderBy(p => p));
        Assert.Equal(newest.LastCheck, storage.GetLastCheckTime());
        Assert.False(storage.HasRecentCheck(Shop, Keyword));
        Assert.Equal(3, storage.GetDailyChange(Shop, Keyword));
        Assert.Equal(0, storage.GetDailyChangeAgainstPrevious(Shop, Keyword));
        Assert.Equal(5, storage.GetWeeklyChange(Shop, Keyword));
        Assert.Equal(10, storage.GetMonthlyChange(Shop, Keyword));
        Assert.Equal(0, storage.GetDailyChange(Tools, Keyword));
        Assert.Equal(488, storage.GetWeeklyChange(Tools, Keyword));
        Assert.Equal(18, storage.GetMonthlyChange(Tools, Keyword));
    }

    [Fact]
    public void StorageSiteAndFilterRoundTripThroughXmlSerializer()
    {
        SiteInfoStorage storage = new SiteInfoStorage();
        Check(storage, Shop, 7, 20).SearchEngine = "engine";
        Check(storage, Tools, 0, 3);
        SiteInfoStorage loaded = RoundTrip(storage);
        Assert.Equal(
            storage.HistoricalData.Select(c => new { c.Url, c.Keyword, c.Position, c.SearchEngine, c.LastCheck }),
            loaded.HistoricalData.Select(c => new { c.Url, c.Keyword, c.Position, c.SearchEngine, c.LastCheck }));

        Site site = RoundTrip(new Site { Url = Shop, Keywords = { Keyword, "spades" } });
        Assert.Equal(Shop, site.Url);
        Assert.Equal(new[] { Keyword, "spades" }, site.Keywords);

        SitesFilter filter = new SitesFilter { Keyword = Keyword };
        SitesFilter loadedFilter = RoundTrip(filter);
        Assert.Equal(
            new[] { filter.Keyword, filter.Site, filter.SearchEngine, filter.Position, filter.TopPosition, filter.DailyChange, filter.WeekChange, filter.MonthChange },
            new[] { loadedFilter.Keyword, loadedFilter.Site, loadedFilter.SearchEngine, loadedFilter.Position, loadedFilter.TopPosition, loadedFilter.DailyChange, loadedFilter.WeekChange, loadedFilter.MonthChange });
    }

    /// <summary>
    /// A change is the oldest check's rank minus the newest's, so a rise is positive; a check
    /// that did not find the site (0) counts as rank 500.
    /// </summary>
    [Theory]
    [InlineData(12, 5, 7)]
    [InlineData(0, 30, 470)]
    [InlineData(40, 0, -460)]
    [InlineData(0, 0, 0)]
    public void ChangeIsOldestMinusNewestWith500ForNotFound(int oldest, int newest, int change)
    {
        SiteInfoStorage storage = new SiteInfoStorage();
        Check(storage, Shop, oldest, 10);
        Check(storage, Shop, newest, 2);
        Assert.Equal(change, storage.GetDailyChange(Shop, Keyword));
        Assert.Equal(change, storage.GetWeeklyChange(Shop, Keyword));
        Assert.Equal(change, storage.GetMonthlyChange(Shop, Keyword));
    }

    [Fact]
    public void ChangesLeaveOutChecksOutsideTheirWindow()
    {
        SiteInfoStorage storage = new SiteInfoStorage();
        Check(storage, Shop, 50, 45 * 24);
        Check(storage, Shop, 40, 20 * 24);
        Check(storage, Shop, 30, 3 * 24);
        Check(storage, Shop, 20, 10);
        Check(storage, Shop, 10, 1);
        Assert.Equal(10, storage.GetDailyChange(Shop, Keyword));
        Assert.Equal(20, storage.GetWeeklyChange(Shop, Keyword));
        Assert.Equal(30, storage.GetMonthlyChange(Shop, Keyword));
    }

    [Fact]
    public void LatestResultsKeepTheNewestCheckOfEachUrl()
    {
        SiteInfoStorage storage = new SiteInfoStorage();
        Check(storage, Shop, 3, 2);
        Check(storage, Shop, 8, 30);
        Check(storage, Tools, 6, 50);
        Check(storage, Tools, 5, 4);
        Check(storage, Tools, 1, 1, "spades");
        Assert.Equal(new[] { Shop + " 3", Tools + " 5" },
            storage.GetLatestResultsForKeyword(Keyword).Cast<SiteInfo>().Select(c => c.Url + " " + c.Position).OrderBy(s => s));
    }

    [Fact]
    public void HasRecentCheckJudgesByTheOldestMatchingCheck()
    {
        SiteInfoStorage storage = new SiteInfoStorage();
        Assert.False(storage.HasRecentCheck(Shop, Keyword));
        Check(storage, Shop, 3, 5);
        Check(storage, Tools, 3, 30);
        Assert.True(storage.HasRecentCheck(Shop, Keyword));
        Check(storage, Shop, 3, 30);
        Assert.False(storage.HasRecentCheck(Shop, Keyword));
    }

    [Fact]
    public void DailyChangeAgainstPreviousComparesTheOldestOfTheDayWithTheOneBeforeTheNewest()
    {
        SiteInfoStorage storage = new SiteInfoStorage();
        Check(storage, Shop, 90, 30);
        Check(storage, Shop, 20, 10);
        Check(storage, Shop, 15, 6);
        Check(storage, Shop, 5, 1);
        Assert.Equal(5, storage.GetDailyChangeAgainstPrevious(Shop, Keyword));
    }
}
