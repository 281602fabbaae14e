/*
 * Looks up single records by id through the ts_evt data layer and raises an exception instead of
 * returning null when a record is missing. Departments, cast statuses, activity types and users
 * are read from ts_evt.DataCache by primary key. Casts, roles, contracts and activities are loaded
 * by building a collection on ts_evt.aktConnection and taking its first item. Missing records
 * raise NotFoundException, except users, which raise ForbiddenException.
 */
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Data; 

public static class TsDb {
  public static ts_DataDepartment GetDepartment(int departmentId) {
    var department = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDepartment_C, ts_DataDepartment>(departmentId);
    if (department == null) throw new NotFoundException($"Department {departmentId} not found", false);
    return department;
  }

  public static ts_DataCastStatus GetCastStatus(int castStatusId) {
    var castStatus = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCastStatus_C, ts_DataCastStatus>(castStatusId);
    if (castStatus == null) throw new NotFoundException($"CastStatus {castStatusId} not found", false);
    return castStatus;
  }

  public static ts_DataCast GetCast(int castId, ts_DataUser context) {
    // The cast is loaded through a CastFilter with the calling user as context, so the result
    // depends on that user as well as the id.
    var cast = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter(castId), context).FirstOrDefault();
    if (cast == null) throw new NotFoundException($"Cast {castId} not found", false);
    return cast;
  }

  public static ts_DataRole GetRole(int roleId) {
    var role = new ts_DataRole_C(ts_evt.aktConnection, roleId).FirstOrDefault();
    if (role == null) throw new NotFoundException($"Role {roleId} not found", false);
    return role;
  }

  public static ts_DataContract GetContract(int contractId) {
    var role = new ts_DataContract_C(ts_evt.aktConnection, contractId).FirstOrDefault();
    if (role == null) throw new NotFoundException($"Contract {contractId} not found", false);
    return role;
  }

  public static ts_DataActivityType GetActivityType(int activityTypeId) {
    var result = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataActivityType_C, ts_DataActivityType>(activityTypeId);
    if (result == null) throw new NotFoundException($"ActivityType {activityTypeId} not found", false);
    return result;
  }

  public static ts_DataActivity GetActivity(int activityId, ts_DataUser context) {
    // Unlike GetCast, this sets ShowActivitiesWithoutRights on the filter before loading with the
    // user context.
    var result = new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(activityId) { ShowActivitiesWithoutRights = true }, context).FirstOrDefault();
    if (result == null) {
      throw new NotFoundException($"Activity {activityId} not found", false);
    }
    return result;
  }

  public static ts_DataUser GetUser(int userId) {
    var user = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(userId);
    // An unknown user id is reported as ForbiddenException, so callers see an authorization
    // failure rather than a not-found.
    if (user == null) throw new ForbiddenException($"Could not identify user {userId}", false);
    return user;
  }
}
