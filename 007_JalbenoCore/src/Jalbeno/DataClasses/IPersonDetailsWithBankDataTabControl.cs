/*
 * Person tab that reports separate read permissions for personal details and for bank data.
 */
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses
{
  public interface IPersonDetailsWithBankDataTabControl : IPersonTabControl
  {
    bool HasReadPermissionForDetails { get; }
    bool HasReadPermissionForBankData { get; }
  }
}
