/*
 * A yearbook form row whose properties read and write named columns through Get and Set; ToString
 * shows its Name.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A form of the Bühnenjahrbuch: a group of subdivisions within a department.</summary>
    [ts_Table("FormId", "BuehnenJahrbuchForms", "BJBForms")]
    public class ts_DataBuehnenJahrbuchForm : ts_DataBase
    {
        public int FormId => Get<int>("FormId");
        /// <summary>
        /// Links the form to its department row; nothing here checks that such a department exists.
        /// </summary>
        public int DepartmentId { get => Get<int>("DepartmentId"); set => Set("DepartmentId", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public int OrderIndex { get => Get<int>("OrderIndex"); set => Set("OrderIndex", value); }
        public string DisplayName { get => Get<string>("DisplayName"); set => Set("DisplayName", value); }

        public override string ToString() => Name;
    }
}
