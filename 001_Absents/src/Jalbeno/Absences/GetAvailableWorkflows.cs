/*
 * Serves two absence-workflow queries: one returns the workflows available to a caller, and the
 * other returns one workflow by id. Both endpoint tuples are built once in the static constructor
 * of the helper class below, and the public properties hand them out. The closure classes feed a
 * module filter: a contract's departments yield short module numbers, which are widened to int and
 * cast to ts_Module, and FilterByModules then keeps configs whose Modules list shares any value
 * with that set. EnsureFound turns a missing workflow into NotFoundException. GetWorkflowById
 * carries the requested id, and its equality, ordering and hashing depend on WorkflowId alone.
 */
using Absents;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Jalbeno.Absences;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Data.Models;
using Jalbeno.DataTypes.Enums;
using TsGen;

namespace Jalbeno.Absences
{
    public static partial class GetAvailableWorkflows
    {
        /// <summary>
        /// Returns the tuple stored by the helper's static constructor, so every access yields the
        /// same endpoint and wrapper function.
        /// </summary>
        public static Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> getAvailableWorkflows
        {
            get
            {
                return AbsenceApprovalHelpers.Endpoints.Absences.GetAvailableWorkflows.AvailableWorkflowsEndpoint;
            }
        }

        /// <summary>
        /// Filtering is lazy, so nothing runs until the result is enumerated. Each config check
        /// enumerates modules again, and a config whose Modules holds 2 is kept when modules is {1,
        /// 2}.
        /// </summary>
        internal static IEnumerable<Absents.Db.AbsenceConfigStorageObject> FilterByModules(IEnumerable<ts_Module> modules, List<Absents.Db.AbsenceConfigStorageObject> result)
        {
            return Enumerable.Where<Absents.Db.AbsenceConfigStorageObject>(result, new ModuleWorkflowFilter(modules).Invoke);
        }

        public static Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> getWorkflow
        {
            get
            {
                return AbsenceApprovalHelpers.Endpoints.Absences.GetAvailableWorkflows.WorkflowByIdEndpoint;
            }
        }

        /// <summary>
        /// Returns the argument unchanged when it is present, so a lookup can be chained straight
        /// through. A null result becomes a NotFoundException with the message "Workflow not
        /// found".
        /// </summary>
        internal static Absents.Db.AbsenceConfigStorageObject EnsureFound(Absents.Db.AbsenceConfigStorageObject result)
        {
            if (result == null)
            {
                throw new NotFoundException("Workflow not found", false);
            }
            return result;
        }

        /// <summary>
        /// Writing and reading InitFlag touches the helper class, which runs its static constructor
        /// first. That way both endpoint tuples exist before either property is read.
        /// </summary>
        static GetAvailableWorkflows()
        {
            AbsenceApprovalHelpers.Endpoints.Absences.GetAvailableWorkflows.InitFlag = 0;
            _ = AbsenceApprovalHelpers.Endpoints.Absences.GetAvailableWorkflows.InitFlag;
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal static class PersonIdClaimPredicate
        {
            /// <summary>
            /// string.Equals here is ordinal and case-sensitive, so only the exact type "person_id"
            /// matches, and a null Type gives false.
            /// </summary>
            internal static bool Invoke(System.Security.Claims.Claim v)
            {
                return string.Equals(v.Type, "person_id");
            }
        }

        [Serializable]
        internal sealed class ModuleFromIntFunc : FSharpFunc<int, ts_Module>
        {
            [DebuggerNonUserCode]
            internal ModuleFromIntFunc()
            {

            }
            /// <summary>
            /// The enum cast does no range check, so a number with no named ts_Module member passes
            /// through as an unnamed value.
            /// </summary>
            public override ts_Module Invoke(int value)
            {
                return (ts_Module)value;
            }

            internal static readonly ModuleFromIntFunc Instance = new ModuleFromIntFunc();
        }

        [Serializable]
        internal sealed class ShortToIntFunc : FSharpFunc<short, int>
        {
            [DebuggerNonUserCode]
            internal ShortToIntFunc()
            {

            }
            /// <summary>
            /// Widening short to int cannot overflow. Chained with ModuleFromIntFunc, it turns a
            /// department's Modul into a ts_Module.
            /// </summary>
            public override int Invoke(short value)
            {
                return value;
            }

            internal static readonly ShortToIntFunc Instance = new ShortToIntFunc();
        }

        [Serializable]
        internal sealed class DepartmentModuleSelector : FSharpFunc<ContractDepartment, short>
        {
            [DebuggerNonUserCode]
            internal DepartmentModuleSelector()
            {

            }
            public override short Invoke(ContractDepartment d)
            {
                // The module comes from the department's owner group through a chain of navigation
                // properties. A null link anywhere in that chain throws NullReferenceException
                // when the sequence is enumerated.
                return d.WorkArea.Department.OwnerGroup.Modul;
            }

            internal static readonly DepartmentModuleSelector Instance = new DepartmentModuleSelector();
        }

        [Serializable]
        internal sealed class ContractModulesSelector : FSharpFunc<Jalbeno.Data.Models.Contract, IEnumerable<short>>
        {
            [DebuggerNonUserCode]
            internal ContractModulesSelector()
            {

            }
            public override IEnumerable<short> Invoke(Jalbeno.Data.Models.Contract x)
            {
                ICollection<ContractDepartment> departments = x.ContractDepartments;
                // The map is lazy and keeps duplicates: a contract with two departments in module
                // 3 yields 3 twice, and a contract with no departments yields an empty sequence.
                return SeqModule.Map<ContractDepartment, short>(DepartmentModuleSelector.Instance, departments);
            }

            internal static readonly ContractModulesSelector Instance = new ContractModulesSelector();
        }

        [Serializable]
        internal sealed class ModuleMembershipPredicate : FSharpFunc<ts_Module, bool>
        {
            public IEnumerable<ts_Module> modules;
            [DebuggerNonUserCode]
            internal ModuleMembershipPredicate(IEnumerable<ts_Module> modules)
            {
                this.modules = modules;
            }

            public override bool Invoke(ts_Module m)
            {
                // Contains walks the captured sequence linearly on every call, so the sequence is
                // enumerated once per tested module.
                return modules.Contains(m);
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class ModuleWorkflowFilter
        {
            public IEnumerable<ts_Module> modules;
            public ModuleWorkflowFilter(IEnumerable<ts_Module> modules)
            {
                this.modules = modules;
            }

            internal bool Invoke(Absents.Db.AbsenceConfigStorageObject x)
            {
                // Exists stops at the first module found in the set. An empty Modules list gives
                // false, so a config with no modules is never kept.
                return ListModule.Exists(new ModuleMembershipPredicate(modules), x.Modules);
            }
        }

        [Serializable]
        internal sealed partial class AvailableWorkflowsHandler : OptimizedClosures.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Unit, Task<FSharpResult<IEnumerable<Absents.Db.AbsenceConfigStorageObject>, AbsenceError>>>
        {
            [DebuggerNonUserCode]
            internal AvailableWorkflowsHandler()
            {

            }

            /// <summary>
            /// This shared instance is the handler the helper passes to queryEndpointWithoutInput,
            /// so it receives the HttpContext plus unit and produces a result of configs or an
            /// AbsenceError.
            /// </summary>
            internal static readonly AvailableWorkflowsHandler Instance = new AvailableWorkflowsHandler();
        }

        [CLIMutable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        [Serializable]
        public sealed class GetWorkflowById : IEquatable<GetWorkflowById>, System.Collections.IStructuralEquatable, IComparable<GetWorkflowById>, IComparable, System.Collections.IStructuralComparable
        {
            /// <summary>
            /// WorkflowId is the record's only field, and equality, ordering and hashing all read
            /// it.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int WorkflowId
            {
                [DebuggerNonUserCode]
                get
                {
                    return workflowId;
                }
                [DebuggerNonUserCode]
                set
                {
                    workflowId = value;
                }
            }

            /// <summary>
            /// DynamicDependency keeps this type's fields and properties from being trimmed, so
            /// reflection-based binding can still reach WorkflowId.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GetWorkflowById))]
            public GetWorkflowById(int workflowId)
            {
                this.workflowId = workflowId;
            }

            /// <summary>
            /// CLIMutable supplies this empty constructor so a binder can create the object and
            /// then set WorkflowId, which stays 0 until set.
            /// </summary>
            public GetWorkflowById()
            {

            }

            public override string ToString()
            {
                // "%+A" prints the record in F# structured form with its field names.
                return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<GetWorkflowById, string>>(new PrintfFormat<FSharpFunc<GetWorkflowById, string>, Unit, string, string, GetWorkflowById>("%+A")).Invoke(this);
            }

            public int CompareTo(GetWorkflowById obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int leftId = workflowId;
                        int rightId = obj.workflowId;
                        // Comparing the two bools maps the ids onto -1, 0 or 1. For 5 against 3,
                        // true.CompareTo(false) gives 1; for 3 against 5, false.CompareTo(true)
                        // gives -1; equal ids give 0.
                        return (leftId > rightId).CompareTo(leftId < rightId);
                    }
                    // A non-null record compares greater than null, so null sorts first.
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
                // A null argument casts to null and compares as 1. An object of another type
                // throws InvalidCastException.
                return CompareTo((GetWorkflowById)obj);
            }

            public int CompareTo(object obj, System.Collections.IComparer comp)
            {
                GetWorkflowById other = (GetWorkflowById)obj;
                if (this != null)
                {
                    if (other != null)
                    {
                        int leftId = workflowId;
                        int rightId = other.workflowId;
                        // Uses the same bool trick as the typed CompareTo, so both overloads order
                        // ids identically.
                        return (leftId > rightId).CompareTo(leftId < rightId);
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
                    // With hash starting at 0 the shift terms vanish, so the hash is just
                    // workflowId - 1640531527; for id 7 that is -1640531520, and equal ids always
                    // hash alike, matching Equals.
                    hash = -1640531527 + (workflowId + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                return 0;
            }

            public sealed override int GetHashCode()
            {
                // Delegates to the comparer overload, so both hash methods give the same value for
                // a given id.
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(GetWorkflowById obj, System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return workflowId == obj.workflowId;
                    }
                    return false;
                }
                return obj == null;
            }

            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                // A null argument or one of another type fails the as-cast and yields false.
                GetWorkflowById getWorkflowById = obj as GetWorkflowById;
                if (getWorkflowById != null)
                {
                    return this.Equals(getWorkflowById, comp);
                }
                return false;
            }

            public bool Equals(GetWorkflowById obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Two records are equal exactly when their ids match, which agrees with
                        // the hash that depends only on the id.
                        return workflowId == obj.workflowId;
                    }
                    return false;
                }
                return obj == null;
            }

            public sealed override bool Equals(object obj)
            {
                // Routes to the typed Equals, so boxed and typed comparisons agree with
                // GetHashCode.
                GetWorkflowById getWorkflowById = obj as GetWorkflowById;
                if (getWorkflowById != null)
                {
                    return Equals(getWorkflowById);
                }
                return false;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int workflowId;
        }

        [Serializable]
        internal sealed partial class WorkflowByIdHandler : OptimizedClosures.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, GetWorkflowById, Task<FSharpResult<Absents.Db.AbsenceConfigStorageObject, AbsenceError>>>
        {
            [DebuggerNonUserCode]
            internal WorkflowByIdHandler()
            {

            }

            /// <summary>
            /// This shared instance is passed to queryEndpoint with GetWorkflowById as the input
            /// type, so it receives the HttpContext and the bound request record.
            /// </summary>
            internal static readonly WorkflowByIdHandler Instance = new WorkflowByIdHandler();
        }
    }
}

namespace AbsenceApprovalHelpers.Endpoints.Absences
{
    /// <summary>
    /// Holds the two built endpoint tuples, which the public GetAvailableWorkflows properties
    /// return.
    /// </summary>
    internal static class GetAvailableWorkflows
    {
        /// <summary>
        /// Bound to "/api/absences/get-available-workflows" with no request input.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> AvailableWorkflowsEndpoint;

        /// <summary>
        /// Bound to "/api/absences/get-workflow-by-id" and takes a GetWorkflowById as input.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Tuple<ApiEndpoint, FSharpFunc<FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, Task<FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>> WorkflowByIdEndpoint;

        /// <summary>
        /// Its value is never used for logic. The other class's static constructor touches it only
        /// so that this class gets initialized.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int InitFlag;

        static GetAvailableWorkflows()
        {
            // Runs once per app domain and builds the available-workflows tuple before the by-id
            // tuple. Both use the shared handler instances, so the handlers must be constructible
            // at this point.
            AvailableWorkflowsEndpoint = Jalbeno.Absences.ApiUtils.queryEndpointWithoutInput<IEnumerable<Absents.Db.AbsenceConfigStorageObject>>("/api/absences/get-available-workflows", Jalbeno.Absences.GetAvailableWorkflows.AvailableWorkflowsHandler.Instance);
            WorkflowByIdEndpoint = Jalbeno.Absences.ApiUtils.queryEndpoint<Jalbeno.Absences.GetAvailableWorkflows.GetWorkflowById, Absents.Db.AbsenceConfigStorageObject>("/api/absences/get-workflow-by-id", Jalbeno.Absences.GetAvailableWorkflows.WorkflowByIdHandler.Instance);
        }
    }
}
