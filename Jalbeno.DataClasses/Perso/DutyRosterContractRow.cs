using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A contract's work-area assignment as a row of the roster, with the marks where a work-area section starts and ends.</summary>
    public class DutyRosterContractRow
    {
        public DutyRosterContractRow(ts_DataContractDepartment contractPerso)
        {
            ContractPerso = contractPerso;
        }

        public ts_DataContractDepartment ContractPerso { get; }
        public bool IsStartOfSection { get; set; }
        public bool IsEndOfSection { get; set; }

        public override string ToString() => ContractPerso?.ToString() ?? string.Empty;
    }
}
