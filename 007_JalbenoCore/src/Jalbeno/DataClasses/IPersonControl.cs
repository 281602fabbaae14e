/*
 * Contract for a control bound to a nullable person record, with save, discard and nesting in a
 * parent control.
 */
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.DataClasses
{
  public interface IPersonControl
  {
    void RejectChanges();
    void Save();
    void SaveSettings();

    IPersonControl ParentContainer { get; set; }

    [CanBeNull]
    ts_DataPerson Person { get; set; }

  }
}
