/*
 * Factory for new contracts and for role engagements under a given contract; neither method
 * returns null.
 */
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces
{
  public interface IContractDataService
  {
    [NotNull]
    ts_DataContractEngagement CreateNewContractRolle([NotNull] ts_DataContract contract);

    [NotNull]
    ts_DataContract CreateNewContract();
  }
}
