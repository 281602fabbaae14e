/*
 * Loads attachment categories of resource containers, either all of them or one by key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Rows of ResourceContainerAttachmentsCategories.
    /// </summary>
    public class ts_DataResourceContainerAttachmentCategory_C : ts_DataBase_C<ts_DataResourceContainerAttachmentCategory>
    {
        /// <summary>
        /// Holds all categories.
        /// </summary>
        public ts_DataResourceContainerAttachmentCategory_C(TsDBA connection) : base(connection) { }
        public ts_DataResourceContainerAttachmentCategory_C(TsDBA connection, int id) : base(connection, id) { }
    }
}
