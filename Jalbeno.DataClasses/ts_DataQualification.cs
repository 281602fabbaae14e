/*
 * Maps a Qualifications row to typed properties that are read and written by column name through
 * the base class's Get and Set. The row's category is resolved from the global data cache rather
 * than stored on the object.
 */
namespace Jalbeno.DataClasses
{
    /// <summary>A qualification, e.g. an instrument (table Qualifications).</summary>
    [ts_Table("QualificationId", "Qualifications", "Qualification")]
    public class ts_DataQualification : ts_DataBase
    {
        public int QualificationId => Get<int>("QualificationId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public int QualificationCategoryId { get => Get<int>("QualificationCategoryId"); set => Set("QualificationCategoryId", value); }

        /// <summary>
        /// ts_DataQualification_Person.ToString shows this same Name through its Qualification
        /// property.
        /// </summary>
        public override string ToString() => Name;

        /// <summary>The qualification is the main one of its category.</summary>
        public bool IsMainQualificationOfCategory { get => Get<bool>("IsMainQualificationOfCategory"); set => Set("IsMainQualificationOfCategory", value); }
        /// <summary>
        /// Resolves the category by QualificationCategoryId through the global data cache on every
        /// access and keeps no reference, so a changed id takes effect at once.
        /// </summary>
        public Jalbeno.DataClasses.Personal.ts_DataQualificationCategory QualificationCategory => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Jalbeno.DataClasses.Personal.ts_DataQualificationCategory_C, Jalbeno.DataClasses.Personal.ts_DataQualificationCategory>(QualificationCategoryId);
    }
}
