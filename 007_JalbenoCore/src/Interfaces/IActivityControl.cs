/*
 * Declares a control that edits one non-null ts_DataActivity and reports unsaved changes, which it
 * can save or reject. A subtype adds an optional department.
 */
using System.Windows.Forms;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Core.Interfaces
{
    public interface IActivityControl
    {
        [NotNull]
        ts_DataActivity Activity { get; set; }

        bool HasChanges { get; }

        void RejectChanges();

        void Save();
    }

    public interface IActivityControlWithDepartment : IActivityControl
    {
        [CanBeNull]
        ts_DataDepartment Department { get; set; }
    }
}
