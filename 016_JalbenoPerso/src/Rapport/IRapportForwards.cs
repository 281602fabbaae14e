/*
 * Gives forward values for a contract, either for a time account or for a report column, plus
 * calculation info for an account that may be null.
 */
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Perso.Rapport
{
	public interface IRapportForwards
	{
		[CanBeNull]
		object GetCalculationInfoForwards([NotNull] ts_DataContractDepartment contract, [NotNull] ts_DataTimeAccount account);

		double GetForward([NotNull] ts_DataContractDepartment contract, [NotNull] ts_DataTimeAccount account);

		double GetForward([NotNull] ts_DataContractDepartment contract, [NotNull] ts_DataRapportColumn col);
	}
}
