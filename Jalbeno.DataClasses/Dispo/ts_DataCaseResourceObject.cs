namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A single case (a box for instruments or parts) (a resource object whose resource type is of category Case).</summary>
    public class ts_DataCaseResourceObject : ts_DataResourceObject
    {
    }
}
