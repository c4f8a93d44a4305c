/*
 * Keeps a static cache of the occupied slots on every hotel in every layout in the user settings,
 * and answers two queries from it: a wildcard text search and a list of company cards that expire
 * by a given date. Both queries refresh the cache first when the caller forces it or when five
 * minutes have passed since the last refresh. A refresh connects to all hotels in parallel, logs
 * in, and reads the connection and company card details for each slot of each dimension. Hotels
 * that fail are logged and add nothing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;


using Tachosys.System;
using digiCardHotel;
using digiCardResort.Properties;
using ObveRix.Utilities;

namespace digiCardResort
{
    internal class CompanyCards
    {


        private static ConcurrentBag<SearchResultInfo> cache;
        /// <summary>
        /// Starts at the current time so the first query always refreshes, which fills the
        /// initially null cache before it is read.
        /// </summary>
        private static DateTime cacheExpiry = DateTime.UtcNow;

        public static async Task<List<SearchResultInfo>> SearchAsync(string text, bool forceRefresh)
        {
            if (forceRefresh || cacheExpiry <= DateTime.UtcNow)
            {
                await RefreshCacheAsync();
                // The five minutes count from when the refresh finishes. A forced refresh also
                // restarts this window.
                cacheExpiry = DateTime.UtcNow.AddSeconds(300); //5min
            }

            text = string.Concat("*", text, "*");
            // For "ab?c" the text becomes "*ab?c*", which escapes to "\*ab\?c\*" and then turns
            // into "^.*ab.c.*$". So "?" matches one character, "*" matches any run, and the term
            // matches anywhere in a field. An empty term gives "^.*.*$", which matches any
            // non-empty field.
            var pattern = string.Concat("^", Regex.Escape(text).Replace("\\?", ".").Replace("\\*", ".*"), "$");
            var list = new List<SearchResultInfo>();

            foreach (var srl in cache)
            {
                foreach (var s in new[] { srl.AccountID, srl.Key, srl.Description, srl.CompanyName, srl.CardNumber })
                {
                    if (!string.IsNullOrEmpty(s) && Regex.IsMatch(s, pattern, RegexOptions.IgnoreCase))
                    {
                        list.Add(srl);
                        // Stops at the first matching field so each entry is added at most once.
                        break;
                    }
                }
            }

            return list;
        }

        public static async Task<List<SearchResultInfo>> GetExpiringSoonAsync(DateTime cutoff, bool forceRefresh)
        {
            if (forceRefresh || cacheExpiry <= DateTime.UtcNow)
            {
                await RefreshCacheAsync();
                cacheExpiry = DateTime.UtcNow.AddSeconds(300); //5min
            }

            var list = new List<SearchResultInfo>();

            foreach (var srl in cache)
            {
                // Slots without a company card carry TimeReal.MinValue, so this check leaves them
                // out. Cards exactly at the cutoff are included.
                if (srl.CardExpiryDate > TimeReal.MinValue && (DateTime)srl.CardExpiryDate <= cutoff)
                {
                    list.Add(srl);
                }
            }

            return list;
        }

        private static async Task RefreshCacheAsync()
        {
            var layouts = UserSettings.Default.Layouts;
            // Each refresh fills its own bag and replaces the cache only when every site is read,
            // so a search never sees a partly filled list and overlapping refreshes add no
            // duplicates.
            var bag = new ConcurrentBag<SearchResultInfo>();
            var tasks = new List<Task>();
            foreach (var layout in layouts)
            {
                foreach (var hotel in layout.Hotels)
                {
                    tasks.Add(
                        Task.Run(
                            async () =>
                            {
                                using (var client = new Client())
                                {
                                    try
                                    {
                                        // An address that cannot be parsed throws here. The catch
                                        // below logs it and skips this hotel.
                                        await client.ConnectAsync(System.Net.IPAddress.Parse(hotel.IPAddress), 4616);
                                        // A rejected login skips the hotel without a log entry.
                                        if (client.Login(hotel.Password))
                                        {
                                            foreach (var di in client.GetDimensions())
                                            {
                                                for (var i = 0; i < di.Slots; i++)
                                                {
                                                    var ci = client.GetConnectionDetail(di.SerialNumber, i);
                                                    var cci = client.GetCompanyCardDetail(di.SerialNumber, i);
                                                    // A slot is listed if it has either detail. The
                                                    // fields from whichever detail is missing stay null.
                                                    if (ci != null || cci != null)
                                                    {
                                                        var srl = new SearchResultInfo
                                                        {
                                                            Layout = layout,
                                                            Hotel = hotel,
                                                            SerialNumber = di.SerialNumber,
                                                            Slot = i,
                                                            AccountID = ci?.AccountID,
                                                            Key = ci?.Key,
                                                            Description = ci?.Description,
                                                            CompanyName = cci?.Name,
                                                            CardNumber = cci?.CardNumber,
                                                            CardExpiryDate = cci == null ? TimeReal.MinValue : cci.ExpiryDate
                                                        };
                                                        bag.Add(srl);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.WriteException(ex);
                                    }
                                }
                            })
                        );
                }
            }
            // Waits for every hotel before the cache is swapped, so the refresh takes as long as
            // the slowest hotel.
            await Task.WhenAll(tasks);
            cache = bag;
        }
    }
}
