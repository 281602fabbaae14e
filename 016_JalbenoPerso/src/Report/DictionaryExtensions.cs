/*
 * Adds an amount to a running per-account total held in a dictionary, creating the entry with that
 * amount when the account is first seen.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso.Report {
    internal static class DictionaryExtensions {
        internal static void AddAnzahl(this IDictionary<ts_DataTimeAccount, double> summen, ts_DataTimeAccount? konto,
                                       double betrag) {
            // A null account adds nothing and is skipped.
            if (konto != null) {
                if (summen.ContainsKey(konto)) {
                    summen[konto] += betrag;
                }
                else {
                    summen.Add(konto, betrag);
                }
            }
        }
    }
}
