using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using SitePositionMonitor;

/// <summary>
/// Keeps a month of rank checks of two sites for one keyword, saves them with XmlSerializer, loads
/// them back and prints what the rank-history queries answer.
/// </summary>
static class Example
{
    const string Keyword = "garden tools";

    static void Main()
    {
        SiteInfoStorage storage = new SiteInfoStorage();
        Check(storage, "http://shop.example", 14, 25 * 24);
        Check(storage, "http://shop.example", 9, 6 * 24);
        Check(storage, "http://shop.example", 7, 20);
        Check(storage, "http://shop.example", 4, 2);
        Check(storage, "http://tools.example", 30, 20 * 24);
        Check(storage, "http://tools.example", 0, 3 * 24);
        Check(storage, "http://tools.example", 12, 5);

        string file = Path.Combine(Path.GetTempPath(), "rank-history.xml");
        XmlSerializer serializer = new XmlSerializer(typeof(SiteInfoStorage));
        using (StreamWriter writer = new StreamWriter(file))
        {
            serializer.Serialize(writer, storage);
        }
        using (StreamReader reader = new StreamReader(file))
        {
            storage = (SiteInfoStorage)serializer.Deserialize(reader);
        }
        Console.WriteLine("{0} checks saved to and loaded from {1}", storage.HistoricalData.Count, file);

        foreach (string url in new[] { "http://shop.example", "http://tools.example" })
        {
            Console.WriteLine("{0}: latest {1}, best {2}, daily {3:+0;-0;0}, weekly {4:+0;-0;0}, monthly {5:+0;-0;0}",
                url, storage.GetLatestPosition(url, Keyword), storage.GetBestPosition(url, Keyword),
                storage.GetDailyChange(url, Keyword), storage.GetWeeklyChange(url, Keyword),
                storage.GetMonthlyChange(url, Keyword));
        }

        Console.WriteLine("Latest results for \"{0}\":", Keyword);
        foreach (SiteInfo result in storage.GetLatestResultsForKeyword(Keyword).Cast<SiteInfo>().OrderBy(r => r.Url))
        {
            Console.WriteLine("  {0}: {1} ({2:g})", result.Url, result.Position, result.LastCheck);
        }
    }

    static void Check(SiteInfoStorage storage, string url, int position, int hoursAgo)
    {
        storage.HistoricalData.Add(new SiteInfo
        {
            Url = url,
            Keyword = Keyword,
            Position = position,
            LastCheck = DateTime.Now.AddHours(-hoursAgo),
        });
    }
}
