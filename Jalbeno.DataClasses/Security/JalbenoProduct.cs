namespace Jalbeno.DataClasses.Security
{
    /// <summary>The licensed products; user licences and login claims name them.</summary>
    public enum JalbenoProduct
    {
        None = 0,
        Unknown = 1,
        Jalbeno = 2,
        JalbenoBasic = 3,
        JalbenoApi = 4,
        Dispo = 5,
        DispoFees = 6,
        Aac = 7,
        PaymentFileTranslator = 8,
    }
}
