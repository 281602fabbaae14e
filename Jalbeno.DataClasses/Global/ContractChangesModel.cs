namespace Jalbeno.DataClasses.Global
{
    /// <summary>The change of a contract, as saved: its period change, and its person and owner group after the change.</summary>
    public class ContractChangesModel : DataClassWithPeriodChangesModel
    {
        public int PersNrCurrent { get; set; }

        public int OwnerIdCurrent { get; set; }
    }
}
