namespace Jalbeno.DataClasses.Invoices
{
    /// <summary>How a contract's documents are written (ts_DataContract.Schreiben): not at all, one by one, or
    /// automatically with the other documents of the person.</summary>
    public enum ts_DataContractDocumentCreationMode
    {
        None = 0,
        Single = 1,
        AutoCombined = 2,
    }
}
