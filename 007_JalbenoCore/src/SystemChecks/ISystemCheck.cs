/*
 * Check that returns a result and info-bar data, with an enable flag and an order index.
 */
using Jalbeno.Core.Events;

namespace Jalbeno.Core.SystemChecks
{
  public interface ISystemCheck
  {
    bool RunCheck(out IInfoBarData infoBarData);

    bool Enabled { get; }
    int OrderIndex { get; }
  }
}
