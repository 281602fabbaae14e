namespace Jalbeno.Core
{
    /// <summary>
    /// The production-wide side of the department information of activities, handed to the
    /// ActivityDepartmentInformationService; it holds no data of its own.
    /// </summary>
    public class ProductionDepartmentInformationService
    {
    }
}
