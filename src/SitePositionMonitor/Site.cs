/*
 * Holds rank-check records for sites and keywords and answers queries over them. Site pairs one
 * Url with its Keywords, and SiteInfo records one check: a Url, a Keyword, a search engine name, a
 * Position and a LastCheck time. SiteInfoStorage keeps every SiteInfo in HistoricalData, and each
 * query method scans that whole list, matching on Url and Keyword with ordinal string equality;
 * SearchEngine is never part of a match, so checks from different engines for the same pair are
 * mixed together. The change methods pick the oldest and newest matching records inside a window
 * measured back from DateTime.Now and subtract their positions, substituting 500 for a Position of
 * 0. SitesFilter holds one string per grid column.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SitePositionMonitor
{
    using System.Xml.Serialization;


    /// <summary>
    /// Contains information about site for serialization
    /// </summary>
    [Serializable]
    public sealed class Site
    {
        public string Url;
        /// <summary>
        /// Starts as an empty list, so keywords can be added straight after construction.
        /// </summary>
        public List<string> Keywords = new List<string>();
    }

    /// <summary>
    /// Contains information about site for serialization
    /// </summary>
    [Serializable]
    public sealed class SiteInfo
    {
        public string Url;
        public string Keyword;
        /// <summary>
        /// A value of 0 is read as not found by the queries below: GetBestPosition skips it, and
        /// the change methods replace it with 500.
        /// </summary>
        public int Position;
        public string SearchEngine;
        /// <summary>
        /// Every window and latest or oldest choice compares this value with DateTime.Now, so
        /// values recorded on another clock shift which records fall inside a window.
        /// </summary>
        public DateTime LastCheck;
    }

    /// <summary>
    /// Contains all site information for serialization
    /// </summary>
    [Serializable]
    public sealed class SiteInfoStorage
    {
        /// <summary>
        /// Rank assumed for a check whose Position is 0, so a page that appears or drops out counts
        /// as a move from or to 500.
        /// </summary>
        private const int _intNotFoundPosition = 500;

        /// <summary>
        /// Each query scans this list in full; where two matching records have equal LastCheck
        /// values, the one met first in the list wins.
        /// </summary>
        public List<SiteInfo> HistoricalData = new List<SiteInfo>();

        public DateTime GetLastCheckTime()
        {
            // Starting from DateTime.MinValue means an empty HistoricalData also returns
            // DateTime.MinValue.
            DateTime dtmResult = DateTime.MinValue;

            foreach (SiteInfo objSiteInfo in HistoricalData)
            {
                if (dtmResult < objSiteInfo.LastCheck)
                {
                    dtmResult = objSiteInfo.LastCheck;
                }
            }

            return dtmResult;
        }

        /// <summary>
        /// Among the pair's records from the last 20 years it keeps the one with the earliest
        /// LastCheck, then returns true only when that earliest record is under 24 hours old. For
        /// example, matches 2 and 30 hours ago give false, because the 30-hour record is kept. No
        /// match gives false.
        /// </summary>
        public bool HasRecentCheck(string strUrl, string strKeyword)
        {
            SiteInfo objFoundedResult = null;
            // Records older than 20 years, including a default DateTime.MinValue, are left out
            // before the earliest one is chosen.
            DateTime dtmMinValue = DateTime.Now.AddYears(-20);

            foreach (SiteInfo objSiteInfo in HistoricalData)
            {
                if (objSiteInfo.Url == strUrl && objSiteInfo.Keyword == strKeyword
                         && objSiteInfo.LastCheck >= dtmMinValue)
                {
                    if (objFoundedResult == null || objFoundedResult.LastCheck > objSiteInfo.LastCheck)
                    {
                        objFoundedResult = objSiteInfo;
                    }
                }
            }

            if (objFoundedResult == null)
            {
                return false;
            }

            if (objFoundedResult.LastCheck > DateTime.Now.AddHours(-24))
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Returns one SiteInfo per Url for the keyword, the one with the greatest LastCheck. The
        /// list follows Hashtable enumeration order, not HistoricalData order, and it is empty when
        /// nothing matches.
        /// </summary>
        public ArrayList GetLatestResultsForKeyword(string strKeyword)
        {
            Hashtable table = new Hashtable();

            foreach (SiteInfo objSiteInfo in HistoricalData)
            {
                if (objSiteInfo.Keyword == strKeyword)
                {
                    // Hashtable rejects a null key, so a matching record with a null Url throws
                    // here.
                    if (!table.ContainsKey(objSiteInfo.Url))
                    {
                        table.Add(objSiteInfo.Url, objSiteInfo);
                    }
                    else
                    {
                        SiteInfo objExistsSiteInfo =
                            (SiteInfo)table[objSiteInfo.Url];

                        if (objSiteInfo.LastCheck > objExistsSiteInfo.LastCheck)
                        {
                            table[objSiteInfo.Url] = objSiteInfo;
                        }
                    }
                }
            }

            return new ArrayList(table.Values);
        }

        /// <summary>
        /// Collects every record for the pair in HistoricalData order, with no time limit and no
        /// sorting.
        /// </summary>
        public ArrayList GetHistory(string strKeyword, string strUrl)
        {
            ArrayList list = new ArrayList();

            foreach (SiteInfo objSiteInfo in HistoricalData)
            {
                if (objSiteInfo.Keyword == strKeyword
                        && objSiteInfo.Url == strUrl)
                {
                    list.Add(objSiteInfo);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the smallest positive Position for the pair, or 0 when none is positive. For
        /// example, positions 0, 14 and 9 give 9.
        /// </summary>
        public int GetBestPosition(string strUrl, string strKeyword)
        {
            int intResult = 0;

            foreach (SiteInfo objSiteInfo in HistoricalData)
            {
                if (objSiteInfo.Url == strUrl && objSiteInfo.Keyword == strKeyword)
                {
                    if (objSiteInfo.Position > 0)
                    {
                        // A result of 0 doubles as the marker for nothing found yet, which is why
                        // positions of 0 are filtered out first.
                        if (intResult == 0)
                        {
                            intResult = objSiteInfo.Position;
                        }
                        else if (intResult > objSiteInfo.Position)
                        {
                            intResult = objSiteInfo.Position;
                        }
                    }
                }
            }

            return intResult;
        }

        /// <summary>
        /// Returns the Position of the match with the greatest LastCheck, or 0 when there is none,
        /// so a 0 result does not tell an absent record from a not-found check.
        /// </summary>
        public int GetLatestPosition(string strUrl, string strKeyword)
        {
            SiteInfo objFoundedResult = null;

            foreach (SiteInfo objSiteInfo in HistoricalData)
            {
                if (objSiteInfo.Url == strUrl && objSiteInfo.Keyword == strKeyword)
                {
                    // The first match is taken unconditionally so the next comparison has
                    // something to compare against. It then compares with itself and stays.
                    if (objFoundedResult == null)
                    {
                        objFoundedResult = objSiteInfo;
                    }

                    if (objSiteInfo.LastCheck > objFoundedResult.LastCheck)
                    {
                        objFoundedResult = objSiteInfo;
                    }
                }
            }

            if (objFoundedResult == null)
            {
                return 0;
            }

            return objFoundedResult.Position;
        }

        /// <summary>
        /// Compares the oldest and the newest check in the window. The result is oldest minus
        /// newest, so a positive value means the rank improved. For example, 12 then 5 gives 7.
        /// </summary>
        public int GetDailyChange(string strUrl, string strKeyword)
        {
            SiteInfo objOldestCheck = null;
            SiteInfo objNewestCheck = null;
            DateTime dtmNow = DateTime.Now;

            foreach (SiteInfo objSiteInfo in HistoricalData)
            {
                if (objSiteInfo.Url == strUrl && objSiteInfo.Keyword == strKeyword)
                {
                    // The comparison is strict, so a record exactly 24 hours old is outside this
                    // window, whereas the weekly and monthly windows include their boundary.
                    if (objSiteInfo.LastCheck > dtmNow.AddHours(-24))
                    {
                        if (objOldestCheck == null ||
                            objOldestCheck.LastCheck > objSiteInfo.LastCheck)
                        {
                            objOldestCheck = objSiteInfo;
                        }

                        if (objNewestCheck == null ||
                            objNewestCheck.LastCheck < objSiteInfo.LastCheck)
                        {
                            objNewestCheck = objSiteInfo;
                        }
                    }
                }
            }

            // objNewestCheck is set whenever objOldestCheck is, so the branches below can read
            // both. With one record in the window, both point to it and the result is 0.
            if (objOldestCheck == null)
            {
                return 0;
            }

            if (objOldestCheck.Position == 0 &&
                objNewestCheck.Position == 0)
            {
                return 0;
            }
            else if (objOldestCheck.Position != 0 && objNewestCheck.Position != 0)
            {
                return objOldestCheck.Position - objNewestCheck.Position;
            }
            else if (objOldestCheck.Position == 0)
            {
                // Oldest was not found. For example, not found then 40 gives 500 - 40 = 460.
                return _intNotFoundPosition - objNewestCheck.Position;
            }
            else if (objNewestCheck.Position == 0)
            {
                // Oldest nonzero and newest not found. For example, 30 then not found gives
                // 30 - 500 = -470.
                return objOldestCheck.Position - _intNotFoundPosition;
            }

            return 0;
        }

        /// <summary>
        /// Compares the oldest check in the last 24 hours with objPreviousCheck. That variable
        /// holds the record that was newest just before the final newest one replaced it, or
        /// the first matching record when no replacement happened. Its value therefore depends on
        /// the order of HistoricalData.
        /// </summary>
        public int GetDailyChangeAgainstPrevious(string strUrl, string strKeyword)
        {
            SiteInfo objOldestCheck = null;
            SiteInfo objNewestCheck = null;
            SiteInfo objPreviousCheck = null;
            DateTime dtmNow = DateTime.Now;

            foreach (SiteInfo objSiteInfo in HistoricalData)
            {
                if (objSiteInfo.Url == strUrl && objSiteInfo.Keyword == strKeyword)
                {
                    if (objSiteInfo.LastCheck > dtmNow.AddHours(-24))
                    {
                        if (objOldestCheck == null ||
                            objOldestCheck.LastCheck > objSiteInfo.LastCheck)
                        {
                            objOldestCheck = objSiteInfo;
                        }

                        // The first match in list order seeds the previous record, which stays put
                        // until a newer record replaces objNewestCheck.
                        if (objPreviousCheck == null)
                        {
                            objPreviousCheck = objSiteInfo;
                        }

                        if (objNewestCheck == null ||
                            objNewestCheck.LastCheck < objSiteInfo.LastCheck)
                        {
                            // For example, checks stored oldest-first at 10, 5 and 2 hours ago
                            // leave objPreviousCheck on the 5-hour record. Stored newest-first,
                            // they leave it on the 2-hour record, because the newest is never
                            // replaced.
                            if (objNewestCheck != null)
                            {
                                objPreviousCheck = objNewestCheck;
                            }

                            objNewestCheck = objSiteInfo;
                        }
                    }
                }
            }

            if (objOldestCheck == null)
            {
                return 0;
            }

            // This uses the same 500 substitution as GetDailyChange, applied to the oldest and
            // previous records. When both are the same record, the result is 0.
            if (objOldestCheck.Position == 0 &&
                objPreviousCheck.Position == 0)
            {
                return 0;
            }
            else if (objOldestCheck.Position != 0 && objPreviousCheck.Position != 0)
            {
                return objOldestCheck.Position - objPreviousCheck.Position;
            }
            else if (objOldestCheck.Position == 0)
            {
                return _intNotFoundPosition - objPreviousCheck.Position;
            }
            else if (objPreviousCheck.Position == 0)
            {
                return objOldestCheck.Position - _intNotFoundPosition;
            }


            return 0;
        }

        /// <summary>
        /// Uses the same oldest-minus-newest rule as GetDailyChange over the last 7 days, with the
        /// boundary included. For example, 20 six days ago and 8 now give 12, and 0 then 8 gives
        /// 492.
        /// </summary>
        public int GetWeeklyChange(string strUrl, string strKeyword)
        {
            SiteInfo objOldestCheck = null;
            SiteInfo objNewestCheck = null;
            DateTime dtmWindowStart = DateTime.Now.Subtract(TimeSpan.FromDays(7));

            foreach (SiteInfo objSiteInfo in HistoricalData)
            {
                if (objSiteInfo.Url == strUrl && objSiteInfo.Keyword == strKeyword)
                {
                    if (objSiteInfo.LastCheck >= dtmWindowStart)
                    {
                        if (objOldestCheck == null ||
                            objOldestCheck.LastCheck > objSiteInfo.LastCheck)
                        {
                            objOldestCheck = objSiteInfo;
                        }

                        if (objNewestCheck == null ||
                            objNewestCheck.LastCheck < objSiteInfo.LastCheck)
                        {
                            objNewestCheck = objSiteInfo;
                        }
                    }
                }
            }

            if (objOldestCheck == null)
            {
                return 0;
            }

            if (objOldestCheck.Position == 0 &&
                objNewestCheck.Position == 0)
            {
                return 0;
            }
            else if (objOldestCheck.Position != 0 && objNewestCheck.Position != 0)
            {
                return objOldestCheck.Position - objNewestCheck.Position;
            }
            else if (objOldestCheck.Position == 0)
            {
                return _intNotFoundPosition - objNewestCheck.Position;
            }
            else if (objNewestCheck.Position == 0)
            {
                return objOldestCheck.Position - _intNotFoundPosition;
            }

            return 0;
        }

        public int GetMonthlyChange(string strUrl, string strKeyword)
        {
            SiteInfo objOldestCheck = null;
            SiteInfo objNewestCheck = null;
            // AddMonths moves back one calendar month rather than a fixed number of days. A day
            // that does not exist in the previous month is clamped to that month's last day.
            DateTime dtmWindowStart = DateTime.Now.AddMonths(-1);

            foreach (SiteInfo objSiteInfo in HistoricalData)
            {
                if (objSiteInfo.Url == strUrl && objSiteInfo.Keyword == strKeyword)
                {
                    if (objSiteInfo.LastCheck >= dtmWindowStart)
                    {
                        if (objOldestCheck == null ||
                            objOldestCheck.LastCheck > objSiteInfo.LastCheck)
                        {
                            objOldestCheck = objSiteInfo;
                        }

                        if (objNewestCheck == null ||
                            objNewestCheck.LastCheck < objSiteInfo.LastCheck)
                        {
                            objNewestCheck = objSiteInfo;
                        }
                    }
                }
            }

            if (objOldestCheck == null)
            {
                return 0;
            }

            if (objOldestCheck.Position == 0 &&
                objNewestCheck.Position == 0)
            {
                return 0;
            }
            else if (objOldestCheck.Position != 0 && objNewestCheck.Position != 0)
            {
                return objOldestCheck.Position - objNewestCheck.Position;
            }
            else if (objOldestCheck.Position == 0)
            {
                return _intNotFoundPosition - objNewestCheck.Position;
            }
            else if (objNewestCheck.Position == 0)
            {
                return objOldestCheck.Position - _intNotFoundPosition;
            }

            return 0;
        }
    }

    /// <summary>
    /// Contains information about filter
    /// </summary>
    [XmlInclude(typeof(SitesFilter))]
    [Serializable]
    public sealed class SitesFilter
    {
        /// <summary>
        /// All eight fields start from the same Strings.Get lookup, so a new filter holds one
        /// identical value in every column.
        /// </summary>
        public string Keyword = Strings.Get(1359893369);
        public string Site = Strings.Get(1359893369);
        public string SearchEngine = Strings.Get(1359893369);
        public string Position = Strings.Get(1359893369);
        public string TopPosition = Strings.Get(1359893369);
        public string DailyChange = Strings.Get(1359893369);
        public string WeekChange = Strings.Get(1359893369);
        public string MonthChange = Strings.Get(1359893369);
    }


}
