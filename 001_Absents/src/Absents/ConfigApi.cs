/*
 * Defines the request, response and permission types behind the approval-workflow configuration
 * endpoints, along with the access rules that guard them. The endpoint properties and module lists
 * only hand out values held by Absents.Implementation.ConfigApi, so their request handling lives
 * there. canModify grants access to a web admin, or to a user who administers at least one of a
 * configuration's modules, and explains a refusal in a Denied reason. requireModificationIsAllowed
 * and requireCanVisitSettingsPage turn such verdicts into F# Results with a Forbidden error.
 * WithFilteredEdges drops workflow edges that point at nodes missing from the node list. The many
 * small function-object classes are the predicates and projections these rules pass to F# list
 * functions.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Jalbeno.Absences.Config;
using Jalbeno.DataTypes.Enums;
using TsGen;

namespace Absents;

/// <summary>
/// Static holder for the module's values and rules. It declares no fields of its own: every value
/// property reads the matching member of Absents.Implementation.ConfigApi on each access.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class ConfigApi
{
  /// <summary>
  /// Module list from the implementation class; an F# list is immutable, so callers cannot alter it
  /// through this property.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static FSharpList<ts_Module> modules
  {
    get
    {
      return global::Absents.Implementation.ConfigApi.modulesValue;
    }
  }

  /// <summary>
  /// Internal array form of the module set, read from the implementation class on each access.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  internal static ts_Module[] ModuleArray
  {
    get
    {
      return global::Absents.Implementation.ConfigApi.moduleArrayValue;
    }
  }

  /// <summary>
  /// Admin names provided by the implementation class, exposed as an immutable F# list.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static FSharpList<string> allAdminNames
  {
    get
    {
      return global::Absents.Implementation.ConfigApi.allAdminNamesValue;
    }
  }

  /// <summary>
  /// Ordering behind Permissions.CompareTo(Permissions). Fields are compared in declaration order
  /// and the first nonzero result wins. A null obj sorts before any instance, which is why the
  /// method ends by returning 1. The Unit argument carries no data, and its only caller here passes
  /// null.
  /// </summary>
  internal static int ComparePermissions(Permissions @this, Permissions obj, Unit unitVar)
  {
    if (obj != null)
    {
      System.Collections.IComparer comparer = LanguagePrimitives.GenericComparer;
      // Booleans become 0 or 1, so false sorts before true: a web admin compared with a non-admin
      // gives 1 - 0 = 1, and the later fields are never read.
      int result = (@this.isWebAdmin ? 1 : 0) - (obj.isWebAdmin ? 1 : 0);
      if (result != 0)
      {
        return result;
      }

      // F# lists compare element by element with the generic comparer; when one list is a prefix
      // of the other, the shorter one sorts first.
      result = @this.adminGroups2.CompareTo((object)obj.adminGroups2, comparer);
      if (result != 0)
      {
        return result;
      }

      result = @this.modulesWhereUserIsAdmin.CompareTo((object)obj.modulesWhereUserIsAdmin, comparer);
      if (result != 0)
      {
        return result;
      }

      // Last field, so its difference (-1, 0 or 1) is returned directly.
      return (@this.canVisitSettings ? 1 : 0) - (obj.canVisitSettings ? 1 : 0);
    }

    return 1;
  }

  /// <summary>
  /// Pairs an endpoint description with a function that takes the next handler and returns a
  /// handler; both halves come from the implementation class, and nothing here adds checks.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> create
  {
    get
    {
      return global::Absents.Implementation.ConfigApi.createEndpoint;
    }
  }

  /// <summary>
  /// Decides whether the user may change a configuration. It grants access when the user is a web
  /// admin or administers at least one module listed on the configuration. Example:
  /// modulesWhereUserIsAdmin = [A] and config.moduleList = [B; A] finds A and grants. Otherwise the
  /// denial text depends on whether the configuration lists any modules at all.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1 })]
  public static Permission canModify(Permissions permissions, AbsentApprovalConfig config)
  {
    // Runs before the web-admin test, so it is evaluated even for web admins. It is a nested scan:
    // each config module is searched for among the user's admin modules, so the cost is the
    // product of the two list lengths.
    bool isAdminOfConfigModule = ListModule.Exists<ts_Module>(new ModuleMembershipFilter(permissions), config.moduleList);
    if (permissions.isWebAdmin || isAdminOfConfigModule)
    {
      return Permission.Granted;
    }

    FSharpList<ts_Module> configModules = config.moduleList;
    // With no modules on the configuration, no module admin can qualify, so the message offers
    // only the MasterAdmin role.
    if (configModules.IsEmpty)
    {
      return Permission.NewDenied("You need the role MasterAdmin to modify this workflow.");
    }

    // Module names come from Enum.GetName and are joined with a comma and a space, so modules X
    // and Y appear as "X, Y".
    FSharpList<string> moduleNames = ListModule.Map<ts_Module, string>(ModuleToNameConverter.Instance, configModules);
    string joinedNames = StringModule.Concat(", ", moduleNames);
    return Permission.NewDenied("You need the role MasterAdmin or admin role of any of the modules " + joinedNames + " .");
  }

  /// <summary>
  /// Turns canModify's verdict into an F# Result that callers can chain with other checks. Granted
  /// becomes Ok carrying unit, written as null here. Denied becomes an Error holding a Forbidden
  /// with the same reason text, unchanged.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1 })]
  public static FSharpResult<Unit, AbsenceError> requireModificationIsAllowed(Permissions permissions, AbsentApprovalConfig config)
  {
    Permission permission = canModify(permissions, config);
    // Permission has only two cases, so anything that is not Denied is treated as Granted.
    if (permission is Permission.Denied)
    {
      Permission.Denied denied = (Permission.Denied)permission;
      string reason = denied.Reason;
      return FSharpResult<Unit, AbsenceError>.NewError(AbsenceError.NewForbidden(reason));
    }

    return FSharpResult<Unit, AbsenceError>.NewOk(null);
  }

  /// <summary>
  /// Endpoint pair read from the implementation's updateEndpoint; it has the same shape as create.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> update
  {
    get
    {
      return global::Absents.Implementation.ConfigApi.updateEndpoint;
    }
  }

  /// <summary>
  /// Returns a new configuration equal to request except for edgeList, which keeps only the edges
  /// whose source and destination ids both occur in nodeList. All other fields are the same
  /// references. Example: nodes 1 and 2 with edges 1-to-2 and 2-to-3 keeps only 1-to-2. Edge order
  /// is preserved. The cost grows with edges times nodes.
  /// </summary>
  internal static AbsentApprovalConfig WithFilteredEdges(AbsentApprovalConfig request)
  {
    return new AbsentApprovalConfig(request.configName, request.nodeList, ListModule.Filter<AbstractWorkflow.Edge>(new EdgeInApprovalNodesFilter(request), request.edgeList), request.reasonList, request.adminList, request.requestFormConfig, request.moduleList);
  }

  /// <summary>
  /// Endpoint pair read from validateConfigEndpoint; it has the same handler-wrapping shape as the
  /// others.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> validateConfig
  {
    get
    {
      return global::Absents.Implementation.ConfigApi.validateConfigEndpoint;
    }
  }

  /// <summary>
  /// Endpoint pair read from setIsActiveEndpoint; SetIsActiveRequest below has the matching
  /// id-and-flag shape.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> setIsActive
  {
    get
    {
      return global::Absents.Implementation.ConfigApi.setIsActiveEndpoint;
    }
  }

  /// <summary>
  /// Endpoint pair read from deleteEndpoint; DeleteConfigRequest below carries the single id this
  /// kind of call needs.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> delete
  {
    get
    {
      return global::Absents.Implementation.ConfigApi.deleteEndpoint;
    }
  }

  /// <summary>
  /// Endpoint pair read from cloneEndpoint; CloneConfigRequest below carries the id.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> clone
  {
    get
    {
      return global::Absents.Implementation.ConfigApi.cloneEndpoint;
    }
  }

  /// <summary>
  /// Gate that depends only on the canVisitSettings flag; web admin status and module admin lists
  /// are not consulted. Ok carries unit (null); Error carries a Forbidden with a fixed message.
  /// </summary>
  public static FSharpResult<Unit, AbsenceError> requireCanVisitSettingsPage(Permissions permissions)
  {
    bool canVisitSettingsPage = permissions.canVisitSettings;
    // Built on every call, including calls where access is allowed and the value is discarded.
    AbsenceError forbidden = AbsenceError.NewForbidden("You are not allowed to visit this page");
    if (canVisitSettingsPage)
    {
      return FSharpResult<Unit, AbsenceError>.NewOk(null);
    }

    return FSharpResult<Unit, AbsenceError>.NewError(forbidden);
  }

  /// <summary>
  /// Endpoint pair read from listConfigsEndpoint; ApprovalConfigListDto below has the row shape of
  /// such a list.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> listConfigs
  {
    get
    {
      return global::Absents.Implementation.ConfigApi.listConfigsEndpoint;
    }
  }

  /// <summary>
  /// Endpoint pair read from getSingleConfigEndpoint.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Value)]
  public static Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>, FSharpFunc<HttpContext, Task<FSharpOption<HttpContext>>>>> getSingleConfig
  {
    get
    {
      return global::Absents.Implementation.ConfigApi.getSingleConfigEndpoint;
    }
  }

  /// <summary>
  /// Request body pairing the id of the configuration to update with its new content. CLIMutable
  /// adds the parameterless constructor and the setters, so a serializer can fill the record in.
  /// The members below give it value equality, ordering by id and then by Data, and a hash over
  /// both fields.
  /// </summary>
  [Serializable]
  [CLIMutable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class UpdateApprovalConfigRequest: IEquatable<UpdateApprovalConfigRequest>, System.Collections.IStructuralEquatable, IComparable<UpdateApprovalConfigRequest>, IComparable, System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Backing field for AbsentApprovalConfigId; the equality, ordering and hash members read the
    /// fields directly rather than the properties.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int approvalConfigId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal AbsentApprovalConfig approvalConfigData;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int AbsentApprovalConfigId
    {
      [DebuggerNonUserCode]
      get
      {
        return this.approvalConfigId;
      }

      [DebuggerNonUserCode]
      set
      {
        this.approvalConfigId = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public AbsentApprovalConfig Data
    {
      [DebuggerNonUserCode]
      get
      {
        return this.approvalConfigData;
      }

      [DebuggerNonUserCode]
      set
      {
        this.approvalConfigData = value;
      }
    }

    /// <summary>
    /// DynamicDependency keeps this type's fields and properties when the app is trimmed, so
    /// reflection-based serializers can still find them.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UpdateApprovalConfigRequest))]
    public UpdateApprovalConfigRequest(int absentApprovalConfigId, AbsentApprovalConfig data)
    {
      this.approvalConfigId = absentApprovalConfigId;
      this.approvalConfigData = data;
    }

    /// <summary>
    /// Leaves the id at 0 and Data null until the setters run. Data must be set before Equals,
    /// CompareTo or GetHashCode, because they call methods on it.
    /// </summary>
    public UpdateApprovalConfigRequest()
    {
    }

    /// <summary>
    /// Uses F# structured formatting (%+A), so the text shows each field by name and value.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UpdateApprovalConfigRequest, string>>(new PrintfFormat<FSharpFunc<UpdateApprovalConfigRequest, string>, Unit, string, string, UpdateApprovalConfigRequest>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by id first and compares Data only when the ids tie. A null argument sorts before
    /// this instance, so the result is 1.
    /// </summary>
    public int CompareTo(UpdateApprovalConfigRequest obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          // Gets the sign without subtracting, so extreme ids cannot overflow. For example, 3
          // against 7 gives 0 - 1 = -1, whereas subtracting int.MaxValue - (-1) would wrap to a
          // negative number.
          int comparison = (this.approvalConfigId > obj.approvalConfigId ? 1 : 0) - (this.approvalConfigId < obj.approvalConfigId ? 1 : 0);
          if (comparison < 0)
          {
            return comparison;
          }

          if (comparison > 0)
          {
            return comparison;
          }

          // This overload always uses F#'s generic comparer for Data.
          return this.approvalConfigData.CompareTo((object)obj.approvalConfigData, LanguagePrimitives.GenericComparer);
        }

        return 1;
      }

      if (obj != null)
      {
        return -1;
      }

      return 0;
    }

    /// <summary>
    /// Casts the argument. An object of another type throws InvalidCastException, while null casts
    /// cleanly and sorts first.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((UpdateApprovalConfigRequest)obj);
    }

    /// <summary>
    /// Same order as the typed overload, but passes the caller's comparer down to Data, which
    /// matters when the record is compared through IStructuralComparable.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      UpdateApprovalConfigRequest other = (UpdateApprovalConfigRequest)obj;
      if (this != null)
      {
        if (other != null)
        {
          int comparison = (this.approvalConfigId > other.approvalConfigId ? 1 : 0) - (this.approvalConfigId < other.approvalConfigId ? 1 : 0);
          if (comparison < 0)
          {
            return comparison;
          }

          if (comparison > 0)
          {
            return comparison;
          }

          return this.approvalConfigData.CompareTo((object)other.approvalConfigData, comp);
        }

        return 1;
      }

      if (other != null)
      {
        return -1;
      }

      return 0;
    }

    /// <summary>
    /// Mixes the fields in reverse declaration order: Data's hash first, then the id. Each step
    /// adds the next value to shifted copies of the running hash plus a fixed constant, and int
    /// arithmetic wraps silently. Records that Equals calls equal get the same hash, because both
    /// methods cover the same two fields.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        int hash = 0;
        // Starting from 0, both shifts contribute nothing, so this step yields the constant plus
        // Data's hash.
        hash = -1640531527 + (this.approvalConfigData.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.approvalConfigId + ((hash << 6) + (hash >> 2)));
        return hash;
      }

      return 0;
    }

    /// <summary>
    /// Hashes with F#'s generic equality comparer.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Checks the id first as the cheap test and compares Data only when the ids match. Two nulls
    /// count as equal; a null argument against an instance does not.
    /// </summary>
    public bool Equals(UpdateApprovalConfigRequest obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.approvalConfigId == obj.approvalConfigId)
          {
            return this.approvalConfigData.Equals(obj.approvalConfigData, comp);
          }

          return false;
        }

        return false;
      }

      return obj == null;
    }

    /// <summary>
    /// Any object that is not this record type, including null, is unequal.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (obj is UpdateApprovalConfigRequest)
      {
        return this.Equals((UpdateApprovalConfigRequest)obj, comp);
      }

      return false;
    }

    /// <summary>
    /// Same test as the comparer overload, except that Data uses its own Equals without a comparer.
    /// </summary>
    public bool Equals(UpdateApprovalConfigRequest obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.approvalConfigId == obj.approvalConfigId)
          {
            return this.approvalConfigData.Equals(obj.approvalConfigData);
          }

          return false;
        }

        return false;
      }

      return obj == null;
    }

    public sealed override bool Equals(object obj)
    {
      if (obj is UpdateApprovalConfigRequest)
      {
        return this.Equals((UpdateApprovalConfigRequest)obj);
      }

      return false;
    }
  }

  /// <summary>
  /// Request body holding only the id of the configuration to delete. Equality, order and hash
  /// depend on that id alone.
  /// </summary>
  [Serializable]
  [CLIMutable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class DeleteConfigRequest: IEquatable<DeleteConfigRequest>, System.Collections.IStructuralEquatable, IComparable<DeleteConfigRequest>, IComparable, System.Collections.IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int deleteId;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Id
    {
      [DebuggerNonUserCode]
      get
      {
        return this.deleteId;
      }

      [DebuggerNonUserCode]
      set
      {
        this.deleteId = value;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DeleteConfigRequest))]
    public DeleteConfigRequest(int id)
    {
      this.deleteId = id;
    }

    /// <summary>
    /// Leaves Id at 0 until a serializer sets it.
    /// </summary>
    public DeleteConfigRequest()
    {
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DeleteConfigRequest, string>>(new PrintfFormat<FSharpFunc<DeleteConfigRequest, string>, Unit, string, string, DeleteConfigRequest>("%+A")).Invoke(this);
    }

    public int CompareTo(DeleteConfigRequest obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          // Overflow-free sign of the id difference; 5 against 2 gives 1 - 0 = 1.
          return (this.deleteId > obj.deleteId ? 1 : 0) - (this.deleteId < obj.deleteId ? 1 : 0);
        }

        return 1;
      }

      if (obj != null)
      {
        return -1;
      }

      return 0;
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((DeleteConfigRequest)obj);
    }

    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      DeleteConfigRequest other = (DeleteConfigRequest)obj;
      if (this != null)
      {
        if (other != null)
        {
          return (this.deleteId > other.deleteId ? 1 : 0) - (this.deleteId < other.deleteId ? 1 : 0);
        }

        return 1;
      }

      if (other != null)
      {
        return -1;
      }

      return 0;
    }

    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        int hash = 0;
        // With a single field, the shifts of the starting 0 add nothing: id 5 gives -1640531527 +
        // 5 = -1640531522.
        hash = -1640531527 + (this.deleteId + ((hash << 6) + (hash >> 2)));
        return hash;
      }

      return 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(DeleteConfigRequest obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          return this.deleteId == obj.deleteId;
        }

        return false;
      }

      return obj == null;
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (obj is DeleteConfigRequest)
      {
        return this.Equals((DeleteConfigRequest)obj, comp);
      }

      return false;
    }

    public bool Equals(DeleteConfigRequest obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          return this.deleteId == obj.deleteId;
        }

        return false;
      }

      return obj == null;
    }

    public sealed override bool Equals(object obj)
    {
      if (obj is DeleteConfigRequest)
      {
        return this.Equals((DeleteConfigRequest)obj);
      }

      return false;
    }
  }

  /// <summary>
  /// Same one-id shape as DeleteConfigRequest but a separate type. Equals(object) rejects a
  /// DeleteConfigRequest with the same id, and CompareTo(object) throws InvalidCastException on
  /// one.
  /// </summary>
  [Serializable]
  [CLIMutable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class CloneConfigRequest: IEquatable<CloneConfigRequest>, System.Collections.IStructuralEquatable, IComparable<CloneConfigRequest>, IComparable, System.Collections.IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int cloneId;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Id
    {
      [DebuggerNonUserCode]
      get
      {
        return this.cloneId;
      }

      [DebuggerNonUserCode]
      set
      {
        this.cloneId = value;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CloneConfigRequest))]
    public CloneConfigRequest(int id)
    {
      this.cloneId = id;
    }

    public CloneConfigRequest()
    {
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CloneConfigRequest, string>>(new PrintfFormat<FSharpFunc<CloneConfigRequest, string>, Unit, string, string, CloneConfigRequest>("%+A")).Invoke(this);
    }

    public int CompareTo(CloneConfigRequest obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          // Equal ids give 0, and the record has no other field to break the tie.
          return (this.cloneId > obj.cloneId ? 1 : 0) - (this.cloneId < obj.cloneId ? 1 : 0);
        }

        return 1;
      }

      if (obj != null)
      {
        return -1;
      }

      return 0;
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((CloneConfigRequest)obj);
    }

    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      CloneConfigRequest other = (CloneConfigRequest)obj;
      if (this != null)
      {
        if (other != null)
        {
          return (this.cloneId > other.cloneId ? 1 : 0) - (this.cloneId < other.cloneId ? 1 : 0);
        }

        return 1;
      }

      if (other != null)
      {
        return -1;
      }

      return 0;
    }

    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        int hash = 0;
        // Id 0 hashes to the constant itself.
        hash = -1640531527 + (this.cloneId + ((hash << 6) + (hash >> 2)));
        return hash;
      }

      return 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(CloneConfigRequest obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          return this.cloneId == obj.cloneId;
        }

        return false;
      }

      return obj == null;
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (obj is CloneConfigRequest)
      {
        return this.Equals((CloneConfigRequest)obj, comp);
      }

      return false;
    }

    public bool Equals(CloneConfigRequest obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          return this.cloneId == obj.cloneId;
        }

        return false;
      }

      return obj == null;
    }

    public sealed override bool Equals(object obj)
    {
      if (obj is CloneConfigRequest)
      {
        return this.Equals((CloneConfigRequest)obj);
      }

      return false;
    }
  }

  /// <summary>
  /// Request body wrapping a whole configuration with no id. Every equality, order and hash member
  /// forwards to Data, so two requests are equal exactly when their configurations are. Data stays
  /// null after the parameterless constructor until it is set, and comparing or hashing before then
  /// throws NullReferenceException.
  /// </summary>
  [Serializable]
  [CLIMutable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class CreateApprovalConfigRequest: IEquatable<CreateApprovalConfigRequest>, System.Collections.IStructuralEquatable, IComparable<CreateApprovalConfigRequest>, IComparable, System.Collections.IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal AbsentApprovalConfig createData;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public AbsentApprovalConfig Data
    {
      [DebuggerNonUserCode]
      get
      {
        return this.createData;
      }

      [DebuggerNonUserCode]
      set
      {
        this.createData = value;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CreateApprovalConfigRequest))]
    public CreateApprovalConfigRequest(AbsentApprovalConfig data)
    {
      this.createData = data;
    }

    public CreateApprovalConfigRequest()
    {
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CreateApprovalConfigRequest, string>>(new PrintfFormat<FSharpFunc<CreateApprovalConfigRequest, string>, Unit, string, string, CreateApprovalConfigRequest>("%+A")).Invoke(this);
    }

    public int CompareTo(CreateApprovalConfigRequest obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          // The typed overload always uses the generic comparer; the IComparer overload below
          // passes the caller's comparer instead.
          return this.createData.CompareTo((object)obj.createData, LanguagePrimitives.GenericComparer);
        }

        return 1;
      }

      if (obj != null)
      {
        return -1;
      }

      return 0;
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((CreateApprovalConfigRequest)obj);
    }

    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      CreateApprovalConfigRequest other = (CreateApprovalConfigRequest)obj;
      if (this != null)
      {
        if (other != null)
        {
          return this.createData.CompareTo((object)other.createData, comp);
        }

        return 1;
      }

      if (other != null)
      {
        return -1;
      }

      return 0;
    }

    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        int hash = 0;
        // One step from 0: the constant plus Data's hash under the given comparer.
        hash = -1640531527 + (this.createData.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        return hash;
      }

      return 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(CreateApprovalConfigRequest obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          return this.createData.Equals(obj.createData, comp);
        }

        return false;
      }

      return obj == null;
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (obj is CreateApprovalConfigRequest)
      {
        return this.Equals((CreateApprovalConfigRequest)obj, comp);
      }

      return false;
    }

    public bool Equals(CreateApprovalConfigRequest obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          return this.createData.Equals(obj.createData);
        }

        return false;
      }

      return obj == null;
    }

    public sealed override bool Equals(object obj)
    {
      if (obj is CreateApprovalConfigRequest)
      {
        return this.Equals((CreateApprovalConfigRequest)obj);
      }

      return false;
    }
  }

  /// <summary>
  /// Predicate that is true for every ts_Module value except the one whose numeric value is 0. It
  /// holds no state, so the single Instance is shared.
  /// </summary>
  [Serializable]
  internal sealed class ModuleIsSetPredicate: FSharpFunc<ts_Module, bool>
  {
    [DebuggerNonUserCode]
    internal ModuleIsSetPredicate()
    {
    }

    public override bool Invoke(ts_Module x)
    {
      return x != 0;
    }

    internal static readonly ModuleIsSetPredicate Instance = new ModuleIsSetPredicate();
  }

  /// <summary>
  /// Upper-cases the first character under the current culture and keeps the rest, so "vacation"
  /// becomes "Vacation". An empty string throws IndexOutOfRangeException at x[0], and null throws
  /// NullReferenceException.
  /// </summary>
  [Serializable]
  internal sealed class CapitalizeFirstLetter: FSharpFunc<string, string>
  {
    [DebuggerNonUserCode]
    internal CapitalizeFirstLetter()
    {
    }

    public override string Invoke(string x)
    {
      char first = x[0];
      return first.ToString().ToUpper() + x.Substring(1);
    }

    internal static readonly CapitalizeFirstLetter Instance = new CapitalizeFirstLetter();
  }

  /// <summary>
  /// Stateless string function, shared through Instance; the prefix rule is explained inside
  /// Invoke.
  /// </summary>
  [Serializable]
  internal sealed class StripVelmetraPrefix: FSharpFunc<string, string>
  {
    [DebuggerNonUserCode]
    internal StripVelmetraPrefix()
    {
    }

    public override string Invoke(string x)
    {
      // StartsWith(string) without a StringComparison is culture-sensitive and case-sensitive.
      // "velmetraReports" becomes "Reports", while "VelmetraReports" is returned unchanged.
      if (x.StartsWith("velmetra"))
      {
        // 8 is the length of the prefix, so the cut falls right after it.
        return x.Substring(8);
      }

      return x;
    }

    internal static readonly StripVelmetraPrefix Instance = new StripVelmetraPrefix();
  }

  /// <summary>
  /// Maps a module to its declared enum name. A value with no declared name gives null instead of
  /// throwing.
  /// </summary>
  [Serializable]
  internal sealed class ModuleToNameSelector: FSharpFunc<ts_Module, string>
  {
    [DebuggerNonUserCode]
    internal ModuleToNameSelector()
    {
    }

    public override string Invoke(ts_Module x)
    {
      return Enum.GetName<ts_Module>(x);
    }

    internal static readonly ModuleToNameSelector Instance = new ModuleToNameSelector();
  }

  /// <summary>
  /// Immutable snapshot of what the current user may do. It holds a web admin flag, admin group
  /// names, the modules the user administers, and whether the settings page is open. With no
  /// setters, the values are fixed at construction. Equality compares all four fields, and ordering
  /// goes through ConfigApi.ComparePermissions.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class Permissions: IEquatable<Permissions>, System.Collections.IStructuralEquatable, IComparable<Permissions>, IComparable, System.Collections.IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool isWebAdmin;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<string> adminGroups2;

    /// <summary>
    /// canModify reads this list through ModuleMembershipFilter to decide module-level edit rights.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<ts_Module> modulesWhereUserIsAdmin;

    /// <summary>
    /// Of the checks shown here, only requireCanVisitSettingsPage reads this flag.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool canVisitSettings;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public bool IsWebAdmin
    {
      [DebuggerNonUserCode]
      get
      {
        return this.isWebAdmin;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpList<string> AdminGroups
    {
      [DebuggerNonUserCode]
      get
      {
        return this.adminGroups2;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpList<ts_Module> ModulesWhereUserIsAdmin
    {
      [DebuggerNonUserCode]
      get
      {
        return this.modulesWhereUserIsAdmin;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public bool CanVisitSettingsPage
    {
      [DebuggerNonUserCode]
      get
      {
        return this.canVisitSettings;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Permissions))]
    public Permissions(bool isWebAdmin, FSharpList<string> adminGroups, FSharpList<ts_Module> modulesWhereUserIsAdmin, bool canVisitSettingsPage)
    {
      this.isWebAdmin = isWebAdmin;
      this.adminGroups2 = adminGroups;
      this.modulesWhereUserIsAdmin = modulesWhereUserIsAdmin;
      this.canVisitSettings = canVisitSettingsPage;
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Permissions, string>>(new PrintfFormat<FSharpFunc<Permissions, string>, Unit, string, string, Permissions>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Delegates to ComparePermissions, which puts a null argument first.
    /// </summary>
    public int CompareTo(Permissions obj)
    {
      if (this != null)
      {
        return ConfigApi.ComparePermissions(this, obj, null);
      }

      if (obj != null)
      {
        return -1;
      }

      return 0;
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((Permissions)obj);
    }

    /// <summary>
    /// Same field order as ComparePermissions, but the two lists are compared with the caller's
    /// comparer instead of the generic one.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      Permissions other = (Permissions)obj;
      if (this != null)
      {
        if (other != null)
        {
          int comparison = (this.isWebAdmin ? 1 : 0) - (other.isWebAdmin ? 1 : 0);
          if (comparison < 0)
          {
            return comparison;
          }

          if (comparison > 0)
          {
            return comparison;
          }

          // A list difference decides the order before modules or the settings flag are looked at.
          comparison = this.adminGroups2.CompareTo((object)other.adminGroups2, comp);
          if (comparison < 0)
          {
            return comparison;
          }

          if (comparison > 0)
          {
            return comparison;
          }

          comparison = this.modulesWhereUserIsAdmin.CompareTo((object)other.modulesWhereUserIsAdmin, comp);
          if (comparison < 0)
          {
            return comparison;
          }

          if (comparison > 0)
          {
            return comparison;
          }

          // Settings flag as the final tie-breaker: false before true.
          return (this.canVisitSettings ? 1 : 0) - (other.canVisitSettings ? 1 : 0);
        }

        return 1;
      }

      if (other != null)
      {
        return -1;
      }

      return 0;
    }

    /// <summary>
    /// Mixes the fields in reverse order: canVisitSettings, modules, groups, then isWebAdmin.
    /// Booleans count as 0 or 1, and the lists contribute their structural hashes under comp.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        int hash = 0;
        // From 0, canVisitSettings = true gives -1640531527 + 1 = -1640531526 before the next
        // field is folded in.
        hash = -1640531527 + ((this.canVisitSettings ? 1 : 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.modulesWhereUserIsAdmin.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.adminGroups2.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((this.isWebAdmin ? 1 : 0) + ((hash << 6) + (hash >> 2)));
        return hash;
      }

      return 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Checks the fields in declaration order and stops at the first mismatch. Lists are equal when
    /// they hold equal elements in the same order.
    /// </summary>
    public bool Equals(Permissions obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.isWebAdmin == obj.isWebAdmin)
          {
            if (this.adminGroups2.Equals((object)obj.adminGroups2, comp))
            {
              if (this.modulesWhereUserIsAdmin.Equals((object)obj.modulesWhereUserIsAdmin, comp))
              {
                return this.canVisitSettings == obj.canVisitSettings;
              }

              return false;
            }

            return false;
          }

          return false;
        }

        return false;
      }

      return obj == null;
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (obj is Permissions)
      {
        return this.Equals((Permissions)obj, comp);
      }

      return false;
    }

    public bool Equals(Permissions obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.isWebAdmin == obj.isWebAdmin)
          {
            // F# generic equality on the lists compares their elements in order, as the comparer
            // overload does.
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(this.adminGroups2, obj.adminGroups2))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<ts_Module>>(this.modulesWhereUserIsAdmin, obj.modulesWhereUserIsAdmin))
              {
                return this.canVisitSettings == obj.canVisitSettings;
              }

              return false;
            }

            return false;
          }

          return false;
        }

        return false;
      }

      return obj == null;
    }

    public sealed override bool Equals(object obj)
    {
      if (obj is Permissions)
      {
        return this.Equals((Permissions)obj);
      }

      return false;
    }
  }

  /// <summary>
  /// Projects a user to its UserName, unchanged.
  /// </summary>
  [Serializable]
  internal sealed class UserToUserNameSelector: FSharpFunc<Jalbeno.Data.Models.User, string>
  {
    [DebuggerNonUserCode]
    internal UserToUserNameSelector()
    {
    }

    public override string Invoke(Jalbeno.Data.Models.User x)
    {
      return x.UserName;
    }

    internal static readonly UserToUserNameSelector Instance = new UserToUserNameSelector();
  }

  /// <summary>
  /// True when UserName ends with "Admin". The test is case-sensitive and follows the current
  /// culture, so "VacationAdmin" matches and "vacationadmin" does not. A null UserName throws
  /// NullReferenceException.
  /// </summary>
  [Serializable]
  internal sealed class UserIsAdminPredicate: FSharpFunc<Jalbeno.Data.Models.User, bool>
  {
    [DebuggerNonUserCode]
    internal UserIsAdminPredicate()
    {
    }

    public override bool Invoke(Jalbeno.Data.Models.User group)
    {
      return group.UserName.EndsWith("Admin");
    }

    internal static readonly UserIsAdminPredicate Instance = new UserIsAdminPredicate();
  }

  /// <summary>
  /// Takes a membership row to its UserGroup member, which is typed as a User.
  /// </summary>
  [Serializable]
  internal sealed class UserGroupMemberToUserSelector: FSharpFunc<Jalbeno.Data.Models.UserGroupMember, Jalbeno.Data.Models.User>
  {
    [DebuggerNonUserCode]
    internal UserGroupMemberToUserSelector()
    {
    }

    public override Jalbeno.Data.Models.User Invoke(Jalbeno.Data.Models.UserGroupMember x)
    {
      return x.UserGroup;
    }

    internal static readonly UserGroupMemberToUserSelector Instance = new UserGroupMemberToUserSelector();
  }

  /// <summary>
  /// Same projection as UserToUserNameSelector, held in its own shared instance.
  /// </summary>
  [Serializable]
  internal sealed class UserNameSelector: FSharpFunc<Jalbeno.Data.Models.User, string>
  {
    [DebuggerNonUserCode]
    internal UserNameSelector()
    {
    }

    public override string Invoke(Jalbeno.Data.Models.User x)
    {
      return x.UserName;
    }

    internal static readonly UserNameSelector Instance = new UserNameSelector();
  }

  /// <summary>
  /// Same suffix test as UserIsAdminPredicate, held in its own shared instance.
  /// </summary>
  [Serializable]
  internal sealed class UserIsAdminFilter: FSharpFunc<Jalbeno.Data.Models.User, bool>
  {
    [DebuggerNonUserCode]
    internal UserIsAdminFilter()
    {
    }

    public override bool Invoke(Jalbeno.Data.Models.User group)
    {
      return group.UserName.EndsWith("Admin");
    }

    internal static readonly UserIsAdminFilter Instance = new UserIsAdminFilter();
  }

  /// <summary>
  /// Closure over one module that tests a group name against that module's name rule.
  /// HasAdminGroupForModule builds a new matcher for each module it tests.
  /// </summary>
  [Serializable]
  internal sealed class ModuleNameMatcher: FSharpFunc<string, bool>
  {
    public ts_Module x;

    [DebuggerNonUserCode]
    internal ModuleNameMatcher(ts_Module x)
    {
      this.x = x;
    }

    public override bool Invoke(string y)
    {
      // Substring(8) needs every ts_Module name to be at least eight characters long; a shorter
      // name throws ArgumentOutOfRangeException. A value with no defined name makes GetName return
      // null, and the call then throws. The comparison is ordinal and case-sensitive.
      return string.Equals(y, Enum.GetName<ts_Module>(this.x).Substring(8));
    }
  }

  /// <summary>
  /// Removes every occurrence of "Admin", not only a trailing one, using an ordinal, case-sensitive
  /// match. So "AdminVacationAdmin" becomes "Vacation", while "admin" is left unchanged.
  /// </summary>
  [Serializable]
  internal sealed class StripAdminSuffix: FSharpFunc<string, string>
  {
    [DebuggerNonUserCode]
    internal StripAdminSuffix()
    {
    }

    public override string Invoke(string x)
    {
      return x.Replace("Admin", "");
    }

    internal static readonly StripAdminSuffix Instance = new StripAdminSuffix();
  }

  /// <summary>
  /// Module predicate that closes over a user's admin group names; the matching rule is described
  /// in Invoke.
  /// </summary>
  [Serializable]
  internal sealed class HasAdminGroupForModule: FSharpFunc<ts_Module, bool>
  {
    public FSharpList<string> adminGroups;

    [DebuggerNonUserCode]
    internal HasAdminGroupForModule(FSharpList<string> adminGroups)
    {
      this.adminGroups = adminGroups;
    }

    public override bool Invoke(ts_Module x)
    {
      // Matches when some admin group, once every "Admin" is removed from it, equals the module's
      // enum name without its first eight characters. For example, the group "VacationAdmin"
      // becomes "Vacation" and matches a module named "velmetraVacation". The whole group list is
      // mapped again for every module tested, so the cost is groups times modules.
      return ListModule.Exists<string>(new ModuleNameMatcher(x), ListModule.Map<string, string>(StripAdminSuffix.Instance, this.adminGroups));
    }
  }

  /// <summary>
  /// Tests whether a claim's type is the standard name identifier claim type, the same string
  /// ClaimTypes.NameIdentifier holds. The comparison is ordinal and case-sensitive, and a null
  /// claim throws. Unlike the other helpers, it is a static method rather than a function object.
  /// </summary>
  [Serializable]
  internal static class ClaimIsNameIdentifier
  {
    internal static bool Invoke(Claim x)
    {
      return string.Equals(x.Type, "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier");
    }
  }

  /// <summary>
  /// Same mapping as ModuleToNameSelector: the declared enum name, or null for an undeclared value.
  /// </summary>
  [Serializable]
  internal sealed class ModuleToNameMapper: FSharpFunc<ts_Module, string>
  {
    [DebuggerNonUserCode]
    internal ModuleToNameMapper()
    {
    }

    public override string Invoke(ts_Module value)
    {
      return Enum.GetName<ts_Module>(value);
    }

    internal static readonly ModuleToNameMapper Instance = new ModuleToNameMapper();
  }

  /// <summary>
  /// Two-case result of an authorization check. Granted carries no data and is handed out as one
  /// shared instance; Denied carries a reason text. Tag is 0 for Granted and 1 for Denied. Ordering
  /// puts Granted first, then Denied values by ordinal reason.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class Permission: IEquatable<Permission>, System.Collections.IStructuralEquatable, IComparable<Permission>, IComparable, System.Collections.IStructuralComparable
  {
    /// <summary>
    /// The Granted property returns this one object on every call.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Permission _unique_Granted = new Permission._Granted();

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Permission))]
    [DebuggerNonUserCode]
    internal Permission()
    {
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static Permission Granted
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get
      {
        return Permission._unique_Granted;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsGranted
    {
      [DebuggerNonUserCode]
      get
      {
        return this is Permission._Granted;
      }
    }

    /// <summary>
    /// Each call makes a new Denied. A null reason is accepted; it compares as less than any text
    /// and hashes as 0.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Permission NewDenied(string reason)
    {
      return new Permission.Denied(reason);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDenied
    {
      [DebuggerNonUserCode]
      get
      {
        return this is Permission.Denied;
      }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        int tag;
        if (this is Permission.Denied)
        {
          tag = 1;
        }
        else
        {
          tag = 0;
        }

        return tag;
      }
    }

    /// <summary>
    /// Supplies the text the debugger shows for a value, using F# structured formatting.
    /// </summary>
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Permission, string>>(new PrintfFormat<FSharpFunc<Permission, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Permission, string>>(new PrintfFormat<FSharpFunc<Permission, string>, Unit, string, string, Permission>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Compares tags first, so Granted sorts before Denied (0 - 1 = -1). Two Denied values compare
    /// their reasons ordinally, so "B" sorts before "a" because uppercase letters have lower code
    /// points. Two Granted values are equal.
    /// </summary>
    public int CompareTo(Permission obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int thisTag = this is Permission.Denied ? 1 : 0;
          int objTag = obj is Permission.Denied ? 1 : 0;
          if (thisTag == objTag)
          {
            if (this is Permission.Denied)
            {
              Permission.Denied thisDenied = (Permission.Denied)this;
              Permission.Denied objDenied = (Permission.Denied)obj;
              return string.CompareOrdinal(thisDenied.reason, objDenied.reason);
            }

            return 0;
          }

          // Reached only when the tags differ, so the result is always 1 or -1.
          return thisTag - objTag;
        }

        return 1;
      }

      if (obj != null)
      {
        return -1;
      }

      return 0;
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((Permission)obj);
    }

    /// <summary>
    /// Gives the same result as the typed overload; the supplied comparer is not used.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      Permission other = (Permission)obj;
      if (this != null)
      {
        if (other != null)
        {
          int thisTag = this is Permission.Denied ? 1 : 0;
          int otherTag = other is Permission.Denied ? 1 : 0;
          if (thisTag == otherTag)
          {
            if (this is Permission.Denied)
            {
              Permission.Denied thisDenied = (Permission.Denied)this;
              Permission.Denied otherDenied = (Permission.Denied)other;
              return string.CompareOrdinal(thisDenied.reason, otherDenied.reason);
            }

            return 0;
          }

          return thisTag - otherTag;
        }

        return 1;
      }

      if (other != null)
      {
        return -1;
      }

      return 0;
    }

    /// <summary>
    /// Granted hashes to 0. Denied starts from its tag 1, so the first step adds 64 from the shift
    /// and yields reasonHash - 1640531463, with a null reason counting as 0. String hashes can
    /// differ between process runs, so these values should not be stored.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        if (this is Permission.Denied)
        {
          Permission.Denied denied = (Permission.Denied)this;
          int hash = 1;
          string reason = denied.reason;
          int reasonHash;
          if (reason == null)
          {
            reasonHash = 0;
          }
          else
          {
            reasonHash = reason.GetHashCode();
          }

          hash = -1640531527 + (reasonHash + ((hash << 6) + (hash >> 2)));
          return hash;
        }

        return 0;
      }

      return 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equal when the tags match and, for Denied, the reasons match ordinally. Two Granted values
    /// are always equal, even when they are different objects.
    /// </summary>
    public bool Equals(Permission obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int thisTag = this is Permission.Denied ? 1 : 0;
          int objTag = obj is Permission.Denied ? 1 : 0;
          if (thisTag == objTag)
          {
            if (this is Permission.Denied)
            {
              Permission.Denied thisDenied = (Permission.Denied)this;
              Permission.Denied objDenied = (Permission.Denied)obj;
              return string.Equals(thisDenied.reason, objDenied.reason);
            }

            return true;
          }

          return false;
        }

        return false;
      }

      return obj == null;
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (obj is Permission)
      {
        return this.Equals((Permission)obj, comp);
      }

      return false;
    }

    public bool Equals(Permission obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int thisTag = this is Permission.Denied ? 1 : 0;
          int objTag = obj is Permission.Denied ? 1 : 0;
          if (thisTag == objTag)
          {
            if (this is Permission.Denied)
            {
              Permission.Denied thisDenied = (Permission.Denied)this;
              Permission.Denied objDenied = (Permission.Denied)obj;
              return string.Equals(thisDenied.reason, objDenied.reason);
            }

            return true;
          }

          return false;
        }

        return false;
      }

      return obj == null;
    }

    public sealed override bool Equals(object obj)
    {
      if (obj is Permission)
      {
        return this.Equals((Permission)obj);
      }

      return false;
    }

    /// <summary>
    /// Case class for Granted; it carries no data.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(Permission.PermissionGrantedDebugProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class _Granted: Permission
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Permission))]
      [DebuggerNonUserCode]
      internal _Granted()
      {
      }
    }

    /// <summary>
    /// Case class carrying the denial reason. The field is readonly, so a reason never changes
    /// after construction; requireModificationIsAllowed passes it on through Reason.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(Permission.PermissionDeniedDebugProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Denied: Permission
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string reason;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Permission))]
      [DebuggerNonUserCode]
      internal Denied(string reason)
      {
        this.reason = reason;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public string Reason
      {
        [DebuggerNonUserCode]
        get
        {
          return this.reason;
        }
      }
    }

    /// <summary>
    /// Shown by the debugger in place of a Granted value. Its only field is hidden, so it displays
    /// no members.
    /// </summary>
    internal class PermissionGrantedDebugProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Permission._Granted _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Permission))]
      [DebuggerNonUserCode]
      public PermissionGrantedDebugProxy(Permission._Granted obj)
      {
        this._obj = obj;
      }
    }

    /// <summary>
    /// Debugger view of a Denied value that shows just Reason.
    /// </summary>
    internal class PermissionDeniedDebugProxy
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Permission.Denied _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Permission))]
      [DebuggerNonUserCode]
      public PermissionDeniedDebugProxy(Permission.Denied obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public string Reason
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.reason;
        }
      }
    }
  }

  /// <summary>
  /// Closure that compares modules with one captured module by enum value. ModuleMembershipFilter
  /// creates one for each module it checks.
  /// </summary>
  [Serializable]
  internal sealed class ModuleEqualsPredicate: FSharpFunc<ts_Module, bool>
  {
    public ts_Module x;

    [DebuggerNonUserCode]
    internal ModuleEqualsPredicate(ts_Module x)
    {
      this.x = x;
    }

    public override bool Invoke(ts_Module y)
    {
      return this.x == y;
    }
  }

  /// <summary>
  /// Closure over the user's permissions that is true when the given module is in
  /// modulesWhereUserIsAdmin. canModify runs it across the configuration's modules, so together
  /// they test whether the two lists share any module.
  /// </summary>
  [Serializable]
  internal sealed class ModuleMembershipFilter: FSharpFunc<ts_Module, bool>
  {
    public Permissions permissions;

    [DebuggerNonUserCode]
    internal ModuleMembershipFilter(Permissions permissions)
    {
      this.permissions = permissions;
    }

    public override bool Invoke(ts_Module x)
    {
      // Allocates a fresh ModuleEqualsPredicate for each module tested.
      return ListModule.Exists<ts_Module>(new ModuleEqualsPredicate(x), this.permissions.modulesWhereUserIsAdmin);
    }
  }

  /// <summary>
  /// canModify uses this to list module names in its denial message; an undeclared value gives
  /// null.
  /// </summary>
  [Serializable]
  internal sealed class ModuleToNameConverter: FSharpFunc<ts_Module, string>
  {
    [DebuggerNonUserCode]
    internal ModuleToNameConverter()
    {
    }

    public override string Invoke(ts_Module value)
    {
      return Enum.GetName<ts_Module>(value);
    }

    internal static readonly ModuleToNameConverter Instance = new ModuleToNameConverter();
  }

  /// <summary>
  /// Closure over one edge that is true for the node whose Id equals the edge's source id, compared
  /// with F#'s generic equality.
  /// </summary>
  [Serializable]
  internal sealed class NodeMatchesEdgeSourceFilter: FSharpFunc<GraphNode<AbsentApprovalConfigNodeDetails>, bool>
  {
    public AbstractWorkflow.Edge edge;

    [DebuggerNonUserCode]
    internal NodeMatchesEdgeSourceFilter(AbstractWorkflow.Edge edge)
    {
      this.edge = edge;
    }

    public override bool Invoke(GraphNode<AbsentApprovalConfigNodeDetails> node)
    {
      AbstractWorkflow.NodeId nodeId = node.Id;
      AbstractWorkflow.NodeId sourceId = this.edge.SourceNodeId;
      return nodeId.Equals(sourceId, LanguagePrimitives.GenericEqualityComparer);
    }
  }

  /// <summary>
  /// Counterpart of NodeMatchesEdgeSourceFilter that matches the edge's destination id.
  /// </summary>
  [Serializable]
  internal sealed class NodeMatchesEdgeTargetFilter: FSharpFunc<GraphNode<AbsentApprovalConfigNodeDetails>, bool>
  {
    public AbstractWorkflow.Edge edge;

    [DebuggerNonUserCode]
    internal NodeMatchesEdgeTargetFilter(AbstractWorkflow.Edge edge)
    {
      this.edge = edge;
    }

    public override bool Invoke(GraphNode<AbsentApprovalConfigNodeDetails> node)
    {
      AbstractWorkflow.NodeId nodeId = node.Id;
      AbstractWorkflow.NodeId destId = this.edge.DestNodeId;
      return nodeId.Equals(destId, LanguagePrimitives.GenericEqualityComparer);
    }
  }

  /// <summary>
  /// Edge predicate for WithFilteredEdges. It captures the whole configuration so it can read the
  /// node list.
  /// </summary>
  [Serializable]
  internal sealed class EdgeInApprovalNodesFilter: FSharpFunc<AbstractWorkflow.Edge, bool>
  {
    public AbsentApprovalConfig request;

    [DebuggerNonUserCode]
    internal EdgeInApprovalNodesFilter(AbsentApprovalConfig request)
    {
      this.request = request;
    }

    public override bool Invoke(AbstractWorkflow.Edge edge)
    {
      // The destination is searched only after the source is found, so an edge with an unknown
      // source costs a single scan.
      if (ListModule.Exists<GraphNode<AbsentApprovalConfigNodeDetails>>(new NodeMatchesEdgeSourceFilter(edge), this.request.nodeList))
      {
        return ListModule.Exists<GraphNode<AbsentApprovalConfigNodeDetails>>(new NodeMatchesEdgeTargetFilter(edge), this.request.nodeList);
      }

      return false;
    }
  }

  /// <summary>
  /// Request body naming a configuration id and the active flag to set. It orders by id, then by
  /// the flag with false before true.
  /// </summary>
  [Serializable]
  [CLIMutable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class SetIsActiveRequest: IEquatable<SetIsActiveRequest>, System.Collections.IStructuralEquatable, IComparable<SetIsActiveRequest>, IComparable, System.Collections.IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int configId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool isActiveFlag;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Id
    {
      [DebuggerNonUserCode]
      get
      {
        return this.configId;
      }

      [DebuggerNonUserCode]
      set
      {
        this.configId = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public bool IsActive
    {
      [DebuggerNonUserCode]
      get
      {
        return this.isActiveFlag;
      }

      [DebuggerNonUserCode]
      set
      {
        this.isActiveFlag = value;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SetIsActiveRequest))]
    public SetIsActiveRequest(int id, bool isActive)
    {
      this.configId = id;
      this.isActiveFlag = isActive;
    }

    public SetIsActiveRequest()
    {
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SetIsActiveRequest, string>>(new PrintfFormat<FSharpFunc<SetIsActiveRequest, string>, Unit, string, string, SetIsActiveRequest>("%+A")).Invoke(this);
    }

    public int CompareTo(SetIsActiveRequest obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          // Overflow-free sign of the id difference, as in the other id records.
          int comparison = (this.configId > obj.configId ? 1 : 0) - (this.configId < obj.configId ? 1 : 0);
          if (comparison < 0)
          {
            return comparison;
          }

          if (comparison > 0)
          {
            return comparison;
          }

          return (this.isActiveFlag ? 1 : 0) - (obj.isActiveFlag ? 1 : 0);
        }

        return 1;
      }

      if (obj != null)
      {
        return -1;
      }

      return 0;
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((SetIsActiveRequest)obj);
    }

    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      SetIsActiveRequest other = (SetIsActiveRequest)obj;
      if (this != null)
      {
        if (other != null)
        {
          int comparison = (this.configId > other.configId ? 1 : 0) - (this.configId < other.configId ? 1 : 0);
          if (comparison < 0)
          {
            return comparison;
          }

          if (comparison > 0)
          {
            return comparison;
          }

          return (this.isActiveFlag ? 1 : 0) - (other.isActiveFlag ? 1 : 0);
        }

        return 1;
      }

      if (other != null)
      {
        return -1;
      }

      return 0;
    }

    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        int hash = 0;
        // The flag goes in first and the id second. With IsActive true, this step yields
        // -1640531526, which the next step then shifts and combines with the id.
        hash = -1640531527 + ((this.isActiveFlag ? 1 : 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.configId + ((hash << 6) + (hash >> 2)));
        return hash;
      }

      return 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(SetIsActiveRequest obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          // Both fields must match; the id is checked first.
          if (this.configId == obj.configId)
          {
            return this.isActiveFlag == obj.isActiveFlag;
          }

          return false;
        }

        return false;
      }

      return obj == null;
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (obj is SetIsActiveRequest)
      {
        return this.Equals((SetIsActiveRequest)obj, comp);
      }

      return false;
    }

    public bool Equals(SetIsActiveRequest obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.configId == obj.configId)
          {
            return this.isActiveFlag == obj.isActiveFlag;
          }

          return false;
        }

        return false;
      }

      return obj == null;
    }

    public sealed override bool Equals(object obj)
    {
      if (obj is SetIsActiveRequest)
      {
        return this.Equals((SetIsActiveRequest)obj);
      }

      return false;
    }
  }

  /// <summary>
  /// One row of a configuration list: id, name and action name. Rows order by id, then name, then
  /// action name. Both strings compare ordinally, so null sorts before any text and "Z" before "a".
  /// </summary>
  [Serializable]
  [CLIMutable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ApprovalConfigListDto: IEquatable<ApprovalConfigListDto>, System.Collections.IStructuralEquatable, IComparable<ApprovalConfigListDto>, IComparable, System.Collections.IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int listId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string listName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string listActionName;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Id
    {
      [DebuggerNonUserCode]
      get
      {
        return this.listId;
      }

      [DebuggerNonUserCode]
      set
      {
        this.listId = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Name
    {
      [DebuggerNonUserCode]
      get
      {
        return this.listName;
      }

      [DebuggerNonUserCode]
      set
      {
        this.listName = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string ActionName
    {
      [DebuggerNonUserCode]
      get
      {
        return this.listActionName;
      }

      [DebuggerNonUserCode]
      set
      {
        this.listActionName = value;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ApprovalConfigListDto))]
    public ApprovalConfigListDto(int id, string name, string actionName)
    {
      this.listId = id;
      this.listName = name;
      this.listActionName = actionName;
    }

    public ApprovalConfigListDto()
    {
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ApprovalConfigListDto, string>>(new PrintfFormat<FSharpFunc<ApprovalConfigListDto, string>, Unit, string, string, ApprovalConfigListDto>("%+A")).Invoke(this);
    }

    public int CompareTo(ApprovalConfigListDto obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int comparison = (this.listId > obj.listId ? 1 : 0) - (this.listId < obj.listId ? 1 : 0);
          if (comparison < 0)
          {
            return comparison;
          }

          if (comparison > 0)
          {
            return comparison;
          }

          // Name decides the order only when the ids tie.
          comparison = string.CompareOrdinal(this.listName, obj.listName);
          if (comparison < 0)
          {
            return comparison;
          }

          if (comparison > 0)
          {
            return comparison;
          }

          return string.CompareOrdinal(this.listActionName, obj.listActionName);
        }

        return 1;
      }

      if (obj != null)
      {
        return -1;
      }

      return 0;
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((ApprovalConfigListDto)obj);
    }

    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      ApprovalConfigListDto other = (ApprovalConfigListDto)obj;
      if (this != null)
      {
        if (other != null)
        {
          int comparison = (this.listId > other.listId ? 1 : 0) - (this.listId < other.listId ? 1 : 0);
          if (comparison < 0)
          {
            return comparison;
          }

          if (comparison > 0)
          {
            return comparison;
          }

          comparison = string.CompareOrdinal(this.listName, other.listName);
          if (comparison < 0)
          {
            return comparison;
          }

          if (comparison > 0)
          {
            return comparison;
          }

          return string.CompareOrdinal(this.listActionName, other.listActionName);
        }

        return 1;
      }

      if (other != null)
      {
        return -1;
      }

      return 0;
    }

    /// <summary>
    /// Mixes in action name, name and id, the reverse of the comparison order. A null string counts
    /// as 0, and string hashes can differ between process runs.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        int hash = 0;
        string actionName = this.listActionName;
        int actionNameHash;
        if (actionName == null)
        {
          actionNameHash = 0;
        }
        else
        {
          actionNameHash = actionName.GetHashCode();
        }

        hash = -1640531527 + (actionNameHash + ((hash << 6) + (hash >> 2)));
        string name = this.listName;
        int nameHash;
        if (name == null)
        {
          nameHash = 0;
        }
        else
        {
          nameHash = name.GetHashCode();
        }

        hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.listId + ((hash << 6) + (hash >> 2)));
        return hash;
      }

      return 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Strings are compared ordinally, and null equals only null.
    /// </summary>
    public bool Equals(ApprovalConfigListDto obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.listId == obj.listId)
          {
            if (string.Equals(this.listName, obj.listName))
            {
              return string.Equals(this.listActionName, obj.listActionName);
            }

            return false;
          }

          return false;
        }

        return false;
      }

      return obj == null;
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (obj is ApprovalConfigListDto)
      {
        return this.Equals((ApprovalConfigListDto)obj, comp);
      }

      return false;
    }

    public bool Equals(ApprovalConfigListDto obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.listId == obj.listId)
          {
            if (string.Equals(this.listName, obj.listName))
            {
              return string.Equals(this.listActionName, obj.listActionName);
            }

            return false;
          }

          return false;
        }

        return false;
      }

      return obj == null;
    }

    public sealed override bool Equals(object obj)
    {
      if (obj is ApprovalConfigListDto)
      {
        return this.Equals((ApprovalConfigListDto)obj);
      }

      return false;
    }
  }

  /// <summary>
  /// Query record holding one configuration id. It has the same shape as GetAbsentApprovalConfig
  /// but is a separate type, so the two never compare equal.
  /// </summary>
  [Serializable]
  [CLIMutable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class GetApprovalConfig: IEquatable<GetApprovalConfig>, System.Collections.IStructuralEquatable, IComparable<GetApprovalConfig>, IComparable, System.Collections.IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int getId;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Id
    {
      [DebuggerNonUserCode]
      get
      {
        return this.getId;
      }

      [DebuggerNonUserCode]
      set
      {
        this.getId = value;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GetApprovalConfig))]
    public GetApprovalConfig(int id)
    {
      this.getId = id;
    }

    public GetApprovalConfig()
    {
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<GetApprovalConfig, string>>(new PrintfFormat<FSharpFunc<GetApprovalConfig, string>, Unit, string, string, GetApprovalConfig>("%+A")).Invoke(this);
    }

    public int CompareTo(GetApprovalConfig obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          // Overflow-free sign: 4 against 4 gives 0 - 0 = 0.
          return (this.getId > obj.getId ? 1 : 0) - (this.getId < obj.getId ? 1 : 0);
        }

        return 1;
      }

      if (obj != null)
      {
        return -1;
      }

      return 0;
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((GetApprovalConfig)obj);
    }

    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      GetApprovalConfig other = (GetApprovalConfig)obj;
      if (this != null)
      {
        if (other != null)
        {
          return (this.getId > other.getId ? 1 : 0) - (this.getId < other.getId ? 1 : 0);
        }

        return 1;
      }

      if (other != null)
      {
        return -1;
      }

      return 0;
    }

    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        int hash = 0;
        hash = -1640531527 + (this.getId + ((hash << 6) + (hash >> 2)));
        return hash;
      }

      return 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(GetApprovalConfig obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          return this.getId == obj.getId;
        }

        return false;
      }

      return obj == null;
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (obj is GetApprovalConfig)
      {
        return this.Equals((GetApprovalConfig)obj, comp);
      }

      return false;
    }

    public bool Equals(GetApprovalConfig obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          return this.getId == obj.getId;
        }

        return false;
      }

      return obj == null;
    }

    public sealed override bool Equals(object obj)
    {
      if (obj is GetApprovalConfig)
      {
        return this.Equals((GetApprovalConfig)obj);
      }

      return false;
    }
  }

  /// <summary>
  /// Query record for one configuration id; every comparison, equality test and hash reduces to
  /// that id.
  /// </summary>
  [Serializable]
  [CLIMutable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class GetAbsentApprovalConfig: IEquatable<GetAbsentApprovalConfig>, System.Collections.IStructuralEquatable, IComparable<GetAbsentApprovalConfig>, IComparable, System.Collections.IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int getApprovalConfigId;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int AbsentApprovalConfigId
    {
      [DebuggerNonUserCode]
      get
      {
        return this.getApprovalConfigId;
      }

      [DebuggerNonUserCode]
      set
      {
        this.getApprovalConfigId = value;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GetAbsentApprovalConfig))]
    public GetAbsentApprovalConfig(int absentApprovalConfigId)
    {
      this.getApprovalConfigId = absentApprovalConfigId;
    }

    public GetAbsentApprovalConfig()
    {
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<GetAbsentApprovalConfig, string>>(new PrintfFormat<FSharpFunc<GetAbsentApprovalConfig, string>, Unit, string, string, GetAbsentApprovalConfig>("%+A")).Invoke(this);
    }

    public int CompareTo(GetAbsentApprovalConfig obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          return (this.getApprovalConfigId > obj.getApprovalConfigId ? 1 : 0) - (this.getApprovalConfigId < obj.getApprovalConfigId ? 1 : 0);
        }

        return 1;
      }

      if (obj != null)
      {
        return -1;
      }

      return 0;
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((GetAbsentApprovalConfig)obj);
    }

    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      GetAbsentApprovalConfig other = (GetAbsentApprovalConfig)obj;
      if (this != null)
      {
        if (other != null)
        {
          return (this.getApprovalConfigId > other.getApprovalConfigId ? 1 : 0) - (this.getApprovalConfigId < other.getApprovalConfigId ? 1 : 0);
        }

        return 1;
      }

      if (other != null)
      {
        return -1;
      }

      return 0;
    }

    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        int hash = 0;
        // Id 10 hashes to -1640531527 + 10 = -1640531517.
        hash = -1640531527 + (this.getApprovalConfigId + ((hash << 6) + (hash >> 2)));
        return hash;
      }

      return 0;
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(GetAbsentApprovalConfig obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          return this.getApprovalConfigId == obj.getApprovalConfigId;
        }

        return false;
      }

      return obj == null;
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (obj is GetAbsentApprovalConfig)
      {
        return this.Equals((GetAbsentApprovalConfig)obj, comp);
      }

      return false;
    }

    public bool Equals(GetAbsentApprovalConfig obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          return this.getApprovalConfigId == obj.getApprovalConfigId;
        }

        return false;
      }

      return obj == null;
    }

    public sealed override bool Equals(object obj)
    {
      if (obj is GetAbsentApprovalConfig)
      {
        return this.Equals((GetAbsentApprovalConfig)obj);
      }

      return false;
    }
  }
}
