/*
 * Typed view of a production attachment category row that also serves as an IAttachmentCategory.
 * Its columns are read and written by name through the base class's Get and Set.
 */
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.DataClasses
{
    /// <summary>A category of production attachments (table ProductionAttachmentCategories).</summary>
    [ts_Table("ProductionAttachmentCategoryId", "ProductionAttachmentCategories", "ProductionAttachmentCategory")]
    public class ts_DataProductionAttachmentCategory : ts_DataBase, IAttachmentCategory
    {
        public int ProductionAttachmentCategoryId => Get<int>("ProductionAttachmentCategoryId");
        /// <summary>
        /// Returns the same value as ProductionAttachmentCategoryId under a second name.
        /// </summary>
        public int CategoryID => ProductionAttachmentCategoryId;
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public short Sort { get => Get<short>("Sort"); set => Set("Sort", value); }

        public override string ToString() => Name;
    }
}
