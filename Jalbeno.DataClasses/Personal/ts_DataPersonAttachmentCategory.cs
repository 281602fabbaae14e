/*
 * Represents one row of PersonAttachmentCategories and offers it through IAttachmentCategory; each
 * property reads or writes its column by name through the base class's Get and Set.
 */
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A category of person attachments (table PersonAttachmentCategories).</summary>
    [ts_Table("PersonAttachmentCategoryId", "PersonAttachmentCategories", "PersonAttachmentCategory")]
    public class ts_DataPersonAttachmentCategory : ts_DataBase, IAttachmentCategory
    {
        public int PersonAttachmentCategoryId => Get<int>("PersonAttachmentCategoryId");
        /// <summary>
        /// CategoryID is the interface's name for the same key, so it always equals
        /// PersonAttachmentCategoryId.
        /// </summary>
        public int CategoryID => PersonAttachmentCategoryId;
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }

        public override string ToString() => Name;
    }
}
