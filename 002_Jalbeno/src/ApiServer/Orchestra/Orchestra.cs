/*
 * Defines two positional records that carry one cast assignment and the activity it belongs to; a
 * cast holds both ActivityId and the full ActivityDto.
 */
using System;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.ApiServer.Orchestra
{
    /// <summary>
    /// ContractId, ContractTypeId and CreditableValue are nullable, so they may be absent. Records
    /// compare by value, so two casts with equal fields are equal.
    /// </summary>
    public record CastDto(int CastId,
                          ts_DataCastStatus.CastStatusTyp CastStatusType,
                          int CastStatusId,
                          int PersonId,
                          int ActivityId,
                          int RoleId,
                          Nullable<int> ContractId,
                          Nullable<int> ContractTypeId,
                          bool IsCover,
                          bool IsReplacement,
                          bool IsSecret,
                          bool IsCanceled,
                          bool IsCreditableValue,
                          Nullable<double> CreditableValue,
                          string RoleName,
                          string Note,
                          ActivityDto Activity,
                          bool IsNew);

    /// <summary>
    /// ActivityType and TimePeriod are nested objects, so whether two activities are equal also
    /// depends on how those types compare.
    /// </summary>
    public record ActivityDto(int ActivityId,
                              string Title,
                              string Description,
                              ActivityTypeDto ActivityType,
                              string ActivityNumber,
                              Jalbeno.ApiServer.Activities.TimePeriod TimePeriod,
                              string Stage,
                              string ArtisticNote,
                              string TechnicalNote);
}
