namespace Jalbeno.Core.Interfaces
{
  /// <summary>
  /// Represents on DataObject for IContractTrackingNotifyService-Implamentation
  /// </summary>
  public interface IContractTrackingViewItem
  {
    /// <summary>
    /// First Display-Text
    /// </summary>
    string Name1 { get; }

    /// <summary>
    /// Second Display-Text
    /// </summary>
    string Name2 { get; }

    /// <summary>
    /// Description-Text
    /// </summary>
    string Description { get; }
    /// <summary>
    /// Section under which the entry is grouped.
    /// </summary>
    string Section { get; }

    /// <summary>
    /// Command run when the entry is chosen.
    /// </summary>
    string CommandId { get; }
    /// <summary>
    /// Data passed along with that command.
    /// </summary>
    object Data { get; }
  }
}
