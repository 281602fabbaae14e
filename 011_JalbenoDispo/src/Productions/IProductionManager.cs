/*
 * Production management operations: production casts, saving, creating, copying and deleting
 * productions, seasons, roles and basic cast, and validating uniqueness and titles.
 */
namespace Jalbeno.Dispo.Productions
{
	using System.Collections.Generic;

	using Framework.Annotations;
	using Core;

	using DataClasses;
	using DataClasses.Dispo;
	using DataClasses.Personal;
	using DataClasses.Security;

	using Framework;
    using Framework.Tools;
    using Framework.Validation;

    public interface IProductionManager
	{
		/// <summary>
		/// defaultPos is passed alongside the existing production casts for computing a new
		/// position.
		/// </summary>
		int GetNewPos(IEnumerable<ProductionCast> prodCasts, int defaultPos);

		/// <summary>
		/// The overload without groups takes only season and production. Here filterBySeason
		/// defaults to false.
		/// </summary>
		IEnumerable<ProductionCast> GetProductionCasts(ts_DataSeason season, ts_DataProduction production,
			IEnumerable<ts_DataOwnerGroup> groups, bool filterBySeason = false);

		IEnumerable<ProductionCast> GetProductionCasts(ts_DataSeason season, ts_DataProduction production);

		IEnumerable<ts_DataPermission> GetUserGroups(IEnumerable<ts_DataOwnerGroup> groups, ts_DataPermission.ts_PermissionArea rightArea);

		IList<ts_DataProduction> GetProductions(ts_DataSeason season);

		/// <summary>
		/// Both overloads report success as a bool and return a message through the out parameter.
		/// </summary>
		bool SaveProductionCast(IEnumerable<ProductionCast> productionCasts, out string msg);

		bool SaveProductionCast(ProductionCast prodCast, out string msg);

		bool SaveProduction(ts_DataProduction production);

		/// <summary>
		/// The silent overload returns an OperationResult; the other one returns only a bool.
		/// </summary>
		OperationResult SaveProduction(ts_DataProduction production, bool silent);

		/// <summary>
		/// May return null. Season and owner are optional, unlike
		/// CreateNewProductionFromParameters, which is declared non-null.
		/// </summary>
		[CanBeNull]
		ts_DataProduction CreateNewProduction([CanBeNull] ts_DataSeason season, [CanBeNull] ts_DataOwnerGroup owner = null);

		/// <summary>
		/// Returns ICheckObjects entries rather than a bool, unlike the part deletion methods.
		/// </summary>
		IList<ICheckObjects> DeleteProdSeason(ts_DataProductionInSeason prodSeason, ts_DataProduction production);

		bool DeleteProductionParts(ts_DataProduction production);

		bool DeleteProductionPart(ts_DataProductionTimeFlow productionPart);

		/// <summary>
		/// personBefore, updatePeriod and sortNo identify which cast data is deleted.
		/// </summary>
		IEnumerable<ICheckObjects> DeleteCastData(ts_DataRole role, ts_DataPerson personBefore, DatePeriod updatePeriod, int sortNo);

		/// <summary>
		/// Three uniqueness checks: a bool for a production, a bool for the dialog variant from
		/// title, description and id, and a ValidationResult for the plain title, description and
		/// id overload.
		/// </summary>
		bool ValidateProductionUnique(ts_DataProduction production);

		bool ValidateProductionUniqueWithDialog(string title, string prodDescription, int id);

		ValidationResult ValidateNewProductionParameters(NewProductionParameters parameters);

		bool ValidateProductionTitleFilled(ts_DataProduction production);

		bool ValidateProductionOriginalTitleFilled(ts_DataProduction production);

		/// <summary>
		/// Returns ICheckObjects and delivers newly created casts through the out list.
		/// </summary>
		IEnumerable<ICheckObjects> UpdateCastData(ts_DataRole role, ts_DataPerson person,
			ts_DataPerson personBefore, DatePeriod updatePeriod,
			out IList<ts_DataCast> newCasts, int sortNo);

		/// <summary>
		/// The bool flags choose what is copied into the target season: basic cast, fees, child
		/// production cast, season settings, rehearsal only, and only contracts in the target
		/// season.
		/// </summary>
		ts_DataProductionInSeason CreateNewProdSeason(ts_DataProductionInSeason copyFrom, ts_DataSeason seasonTo,
			bool copyBasicCast, bool copyFees, bool copyBasicCastInChildProductions, bool copySeasonSettings, ts_DataProduction production, IList<ts_DataOwnerGroup> groups, bool onlyRehearsal, bool onlyWithContractInTargetSeason);

		IEnumerable<ts_DataClass> CopyProduction(ts_DataProduction fromProduction, ts_DataSeason toSeason, string newProduction,
			string newTitle, IEnumerable<ts_Module> modulesToCopy, bool withCosts);

		ts_DataBasicCast CopyCast(ts_DataBasicCast originalBasicCast, ts_DataSeason season);

		MessageServiceResult AskToSave(ts_DataProduction production);

		/// <summary>
		/// Declared non-null. newProduction may be null, and newCount is nullable.
		/// </summary>
		[NotNull]
		ts_DataRole CopyRole([NotNull] ts_DataRole source, [CanBeNull] ts_DataProduction newProduction, int? newCount);

		bool CopyBasicCast(ts_DataProduction productionFrom, ts_DataSeason seasonFrom, ts_DataSeason to, IList<ts_DataOwnerGroup> groups, bool copyCast, bool copyFees, bool onlyWithContractInTargetSeason);

		/// <summary>
		/// Settable rank value kept on the manager.
		/// </summary>
		int FirstStudyCastRank { get; set; }

        /// <summary>
        /// validateParameters defaults to false, so the parameters are not checked unless a caller
        /// asks.
        /// </summary>
        [NotNull]
        ts_DataProduction CreateNewProductionFromParameters([NotNull] NewProductionParameters parameters, bool validateParameters = false);
		
		void AddOrchesterRolesFromWork([NotNull] ts_DataProduction production, [NotNull] ts_DataOwnerGroup owner);

		ValidationResult ValidateProductionUnique(string title, string prodDescription, int id);

		ts_DataRoleType CheckRoleTypeByName(ProductionCast prodCast);

		bool HasOtherDefaults(ProductionCast prodCast, ts_DataRoleType roleType);

		void AddCastRolesFromWorks(ts_DataProduction currentProduction, ts_DataWorkVersion works, ts_DataOwnerGroup owner);

		void AssignCastRolesFromWorks(ts_DataProduction currentProduction, ts_DataWorkVersion works);
		void CancelAssignmentsCastRolesFromWork(ts_DataProduction currentProduction, ts_DataWorkVersion works);
	}
}
