/*
 * Models a category for the attachments of resource containers and exposes its key, name, code and
 * module through IAttachmentCategory.
 */
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A category of the attachments of resource containers (table ResourceContainerAttachmentsCategories).</summary>
    [ts_Table("ResourceContainerAttachmentsCategoryId", "ResourceContainerAttachmentsCategories", "ResourceContainerAttachmentsCategory")]
    public class ts_DataResourceContainerAttachmentCategory : ts_DataBase, IAttachmentCategory
    {
        /// <summary>
        /// Primary key, read from the column the table attribute names.
        /// </summary>
        public int CategoryID => Get<int>("ResourceContainerAttachmentsCategoryId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        /// <summary>
        /// Written as a short but read back as ts_Module through Get.
        /// </summary>
        public ts_Module Module { get => Get<ts_Module>("Module"); set => Set("Module", (short)value); }

        /// <summary>
        /// Shows the name, which may be null.
        /// </summary>
        public override string ToString() => Name;
    }
}
