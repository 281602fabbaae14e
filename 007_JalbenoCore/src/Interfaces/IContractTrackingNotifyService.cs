using System.Collections.Generic;

namespace Jalbeno.Core.Interfaces
{
  /// <summary>
  /// Supplies the entries for the contract tracking dialog.
  /// </summary>
  public interface IContractTrackingNotifyService
  {
    /// <summary>
    ///   Liste der Einträge, wenn der Dialog angezeigt werden soll
    /// </summary>
    IList<IContractTrackingViewItem> Items { get; }
  }
}
