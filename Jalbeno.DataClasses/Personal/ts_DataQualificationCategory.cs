/*
 * Represents a qualification category as a row of QualificationCategories, with a name (which
 * ToString returns) and a Module number, each read and written by column name through Get and Set.
 */
namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A category of qualifications, e.g. strings or voice types (table QualificationCategories).</summary>
    [ts_Table("QualificationCategoryId", "QualificationCategories", "QualificationCategory")]
    public class ts_DataQualificationCategory : ts_DataBase
    {
        public int QualificationCategoryId => Get<int>("QualificationCategoryId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public int Module { get => Get<int>("Module"); set => Set("Module", value); }

        public override string ToString() => Name;
    }
}
