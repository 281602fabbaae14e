/*
 * Indexes formula information objects by their formula id so callers can look one up. When several
 * share an id, the later one in the sequence replaces the earlier.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;

namespace Jalbeno.Perso.FormulaInformation
{
    /// <summary>The formula informations known to the container, by formula (the last one wins).</summary>
    public class FormulaInformationRepository : IFormulaInformationRepository
    {
        private readonly Dictionary<ts_DataTimeAccount.eFormula, IFormulaInformation> m_informations;

        public FormulaInformationRepository(IEnumerable<IFormulaInformation> informations)
        {
            m_informations = new Dictionary<ts_DataTimeAccount.eFormula, IFormulaInformation>();
            // A null sequence gives an empty repository, and assigning through the indexer instead
            // of Add keeps duplicate ids from throwing.
            foreach (var information in informations ?? Enumerable.Empty<IFormulaInformation>())
                m_informations[information.FormulaId] = information;
        }

        /// <summary>
        /// Returns null for a formula without an entry.
        /// </summary>
        public IFormulaInformation GetInformation(ts_DataTimeAccount.eFormula formula)
            => m_informations.TryGetValue(formula, out var information) ? information : null;
    }
}
