/*
 * Record pairing an activity and work area with target and currently assigned role counts, plus a
 * description.
 */
using Jalbeno.DataClasses.Perso;
using Jalbeno.WCF.MasterDataService.Implementations;

namespace Jalbeno.ApiServer.Orchestra;

public record WorkAreaTargetAndCurrentAssignedRolesSums(
    int ActivityId,
    int WorkAreaId, 
    int RoleCountTarget,
    int CurrentlyAssignedRoleCount,
    string Description
);
