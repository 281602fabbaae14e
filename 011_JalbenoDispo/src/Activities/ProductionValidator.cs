/*
 * Checks each production of a season against absences and cast assignments, both keyed by person,
 * and builds one result per production. The public Validate hands each production to the private
 * Validate. That method narrows both dictionaries to the production's basic actors and leading
 * team, counts the distinct persons found, and builds a detail text from the two formatting
 * helpers. The constructor's date is used only for the absence text; the premiere check uses the
 * parameter's date.
 */
namespace Jalbeno.Dispo.Activities;

using System;
using System.Collections.Generic;
using System.Linq;
using DataClasses.Dispo;
using DataClasses.Personal;
using Framework.Annotations;
using Framework.Extensions;
using Framework.Tools;

public class ProductionValidator
{
	readonly DateTime m_date;

	public ProductionValidator ( DateTime date )
	{
		m_date = date;
	}

	public IEnumerable<ProductionValidationResult> Validate (
		List<ProductionSeasonData>                                                productions,
		Dictionary<ts_DataPerson, List<ts_DataPersStatus>>                        absences,
		Dictionary<ts_DataPerson, List<ts_DataCast>>                              casts,
		ProductionValidationParameter                                             parameter
	)
	{
		// Deferred: nothing runs until the result is enumerated, and each enumeration repeats the
		// work against the dictionaries' contents at that moment.
		return productions.Select(pd => Validate(pd, absences, casts, parameter));
	}

	#region Helper

	private ProductionValidationResult Validate (
		ProductionSeasonData                               productionData,
		Dictionary<ts_DataPerson, List<ts_DataPersStatus>> absences,
		Dictionary<ts_DataPerson, List<ts_DataCast>>       casts,
		ProductionValidationParameter                      parameter
	)
	{
		// Null when there is no premiere; a premiere equal to the parameter date counts as in the
		// future.
		bool? hasPremiereInFuture = productionData.Premiere is null
			? null
			: productionData.Premiere >= parameter.Date;

		HashSet<ts_DataSubscription>? subscriptions = parameter.Subscriptions?.ToHashSet();

		// Matching is by key only, so a person whose list is empty still counts below.
		var castDataActors = casts.Where(kvp => productionData
		                                       .BasicCastActors
		                                       .Contains(kvp.Key))
		                          .ToList();

		var castLeadingTeam = absences.Where(kvp => productionData
		                                           .BasicCastActors
		                                           .Contains(kvp.Key))
		                              .ToList();

		var castOtherProductions = casts.Where(kvp => productionData
		                                             .BasicCastLeadingTeam
		                                             .Contains(kvp.Key))
		                                .ToList();

		var otherLeadingTeam = absences.Where(kvp => productionData
		                                             .BasicCastLeadingTeam
		                                             .Contains(kvp.Key))
		                               .ToList();

		// Pairs each absence entry with its person and groups the pairs by entry, then orders the
		// groups by status type name.
		string absenceText = absences.Where(kvp => productionData.BasicCastActors.Contains(kvp.Key) || productionData.BasicCastLeadingTeam.Contains(kvp.Key))
		                             .SelectMany(a => a.Value.Select(v => Tuple.Create(v, a.Key)))
		                             .GroupBy(g => g.Item1)
		                             .OrderBy(g => g.Key.StatusTyp.Name)
		                             .JoinToString("; ", n => GetAbsenceInformation(n, m_date));

		// Grouping by activity makes an activity shared by several persons one segment naming all
		// of them; segments run in start order, and the absence text follows with the same
		// separator.
		string overlappingDetails = casts.Where(kvp => productionData.BasicCastActors.Contains(kvp.Key) || productionData.BasicCastLeadingTeam.Contains(kvp.Key))
		                                 .SelectMany(a => a.Value.Select(v => Tuple.Create(v.Activity, a.Key)))
		                                 .GroupBy(g => g.Item1)
		                                 .OrderBy(g => g.Key.Start)
		                                 .JoinToString("; ", GetCastOverlappingInformation)
		                                 .Add(absenceText, "; ");

		// The union makes a person listed in both dictionaries count once.
		int overlappingActorsCount = castDataActors.Select(kvp => kvp.Key)
		                                           .Union(castLeadingTeam.Select(kvp => kvp.Key))
		                                           .Count();

		int overlappingLeadingTeamCount = castOtherProductions.Select(kvp => kvp.Key)
		                                                      .Union(otherLeadingTeam.Select(kvp => kvp.Key))
		                                                      .Count();

		return new ProductionValidationResult
		       {
			       Production = productionData.Production,
			       HasPremiereInFuture = hasPremiereInFuture,
			       OverlappingActorsCount = overlappingActorsCount,
			       OverlappingLeadingTeamCount = overlappingLeadingTeamCount,
			       OverlappingDetails = overlappingDetails,
			       PerformanceCount = productionData.Activities?.Count(a => a.ActivityType.IsPerformance) ?? 0,
			       SubscriptionSeenOn = subscriptions is null || productionData.Activities is null
				       ? string.Empty
				       : productionData.Activities
				                       .Where(a => a.Subscriptions.Any(s => subscriptions.Contains(s.Subscription)))
				                       .JoinToString(", ", a => a.Date.ToShortDateString())
		       };
	}

	[NotNull]
	private string GetCastOverlappingInformation (
		[NotNull] IGrouping<ts_DataActivity, Tuple<ts_DataActivity, ts_DataPerson>> data
	)
	{
		// Sorting names keeps the output independent of dictionary order. For example, persons B
		// and A on an activity at 19:30 give "19:30 <short name> <title>: A, B", where the time
		// format follows the current culture.
		string casts = data.Select(d => d.Item2)
		                   .Distinct()
		                   .OrderBy(p => p.KeyName)
		                   .JoinToString(", ", p => p.KeyName);

		return $"{data.Key.Start:t} {data.Key.ActivityType.ShortName} {data.Key.TitleFormatted}: {casts}";
	}

	[NotNull]
	private string GetAbsenceInformation (
		[NotNull] IGrouping<ts_DataPersStatus, Tuple<ts_DataPersStatus, ts_DataPerson>> data,
		DateTime                                                                          date
	)
	{
		// The group key is one status entry, so the list repeats that entry once per pair in the
		// group, each rendered for the given date.
		return data.Key.StatusTyp.Name + ": " + data.Select(d => d.Item1)
		                                            .OrderBy(p => p.Person.KeyName)
		                                            .JoinToString(", ",
		                                                          p => p.GetInfoByDate(new Date(date), true, false, false));
	}

	#endregion
}
