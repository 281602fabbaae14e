/*
 * Opens views for a resource borrow set or for a single resource.
 */
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Interfaces
{
  public interface IFundViewService
  {
    void OpenBorrowSet(ts_DataResourceObjectBorrowSet set);

    void OpenResourceDetails(ts_DataResource resource);
  }
}
