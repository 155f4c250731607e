/*
 * Fetches currency exchange rates from a replication web service in batches and picks the factor
 * that applies to a currency code now. GetCurrenciesRate builds a replication request through
 * ApiHandler, pages through the service until no records remain, and returns the whole list.
 * GetCurrencyRate then searches such a list for the newest case-insensitive code match whose
 * starting date has already passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dynamicweb.Ecommerce.International;

namespace SeldaBex
{
    public class CurrencyHandler
    {
        internal static double GetCurrencyRate(List<EcommerceService.ReplCurrencyExchRate> currencies, string currencyCode)
        {
            // A factor of 1 is returned when the code is null or empty, the list is null, or no
            // rate matches, so amounts multiplied by it stay unchanged.
            double result = 1;
            if (string.IsNullOrEmpty(currencyCode) == false)
            {
                EcommerceService.ReplCurrencyExchRate currency = null;
                if (currencies != null)
                {
                    // Only rates already in force count, and the latest start wins: of a rate that
                    // started last month and one that started last week, the one from last week is
                    // used, and one starting tomorrow is ignored.
                    currency =
                        currencies.Where(c => string.Equals(c.CurrencyCode, currencyCode, StringComparison.OrdinalIgnoreCase) && c.StartingDate <= DateTime.Now).
                            OrderByDescending(c => c.StartingDate).FirstOrDefault();
                    result = currency != null ? currency.CurrencyFactor : 1;
                }
            }
            return result;
        }
        internal static List<EcommerceService.ReplCurrencyExchRate> GetCurrenciesRate(string store, string serviceUrl, bool fullReplication, int batchSize = 2000)
        {
            var currencies = new List<EcommerceService.ReplCurrencyExchRate>();
            var request = ApiHandler.GetReplRequest(store, fullReplication, string.Empty, string.Empty);
            // Each call to the service asks for at most this many records; the default is 2000.
            request.BatchSize = batchSize;
            var ws = Config.GetClient(serviceUrl);
            EcommerceService.ReplCurrencyExchRateResponse response;
            // Keeps requesting the next batch, from the keys of the last response, until the service
            // reports no records remaining.
            do
            {
                response = ws.ReplEcommCurrencyRate(request);
                currencies.AddRange(response.CurrencyExchRates);
                request.LastKey = response.LastKey;
                request.MaxKey = response.MaxKey;
            } while (response.RecordsRemaining > 0);
            ws.Close();

            return currencies;
        }
    }
}
