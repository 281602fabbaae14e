/*
 * Holds one absence-approval workflow configuration: a name, a graph of nodes and edges, lists of
 * ShiftTypeId reasons, UserId admins and modules, and request form settings, stored in mutable
 * fields behind read-write properties. The same fields back the IGraph view, which derives trigger
 * ids from the node list on each access. Ordering, equality and hashing are structural and walk
 * the fields one by one, using F# list semantics for the lists. ToString uses F# structured
 * printing.
 */
namespace Jalbeno.Absences.Config;
using System;
using System.Collections;
using static Jalbeno.Absences.Config.Implementation.Config;
using global::Absents;
using static Absents.AbstractWorkflow;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

/// <summary>
/// CLIMutable permits the empty constructor, which leaves every field unassigned; comparison,
/// hashing and equality call methods on the list fields and on requestFormConfig, so all of these
/// must be set first.
/// </summary>
[Serializable]
[CLIMutable]
public sealed class AbsentApprovalConfig :
  IEquatable<AbsentApprovalConfig>,
  IStructuralEquatable,
  IComparable<AbsentApprovalConfig>,
  IComparable,
  IStructuralComparable,
  IGraph<GraphNode<AbsentApprovalConfigNodeDetails>>
{
    internal string configName;
    internal FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>> nodeList;
    internal FSharpList<Edge> edgeList;
    internal FSharpList<ShiftTypeId> reasonList;
    internal FSharpList<UserId> adminList;
    internal RequestFormSettings requestFormConfig;
    internal FSharpList<Jalbeno.DataTypes.Enums.ts_Module> moduleList;

    public AbsentApprovalConfig(
      string name,
      FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>> nodes,
      FSharpList<Edge> edges,
      FSharpList<ShiftTypeId> reasons,
      FSharpList<UserId> admins,
      RequestFormSettings requestFormSettings,
      FSharpList<Jalbeno.DataTypes.Enums.ts_Module> modules)
    {
        configName = name;
        nodeList = nodes;
        edgeList = edges;
        reasonList = reasons;
        adminList = admins;
        requestFormConfig = requestFormSettings;
        moduleList = modules;
    }

    public AbsentApprovalConfig()
    {
    }

    public string Name
    {
        get => configName;
        set => configName = value;
    }

    public FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>> Nodes
    {
        get => nodeList;
        set => nodeList = value;
    }

    public FSharpList<Edge> Edges
    {
        get => edgeList;
        set => edgeList = value;
    }

    public FSharpList<ShiftTypeId> Reasons
    {
        get => reasonList;
        set => reasonList = value;
    }

    public FSharpList<UserId> Admins
    {
        get => adminList;
        set => adminList = value;
    }

    public RequestFormSettings RequestFormSettings
    {
        get => requestFormConfig;
        set => requestFormConfig = value;
    }

    public FSharpList<Jalbeno.DataTypes.Enums.ts_Module> Modules
    {
        get => moduleList;
        set => moduleList = value;
    }

    FSharpList<Edge> IGraph<GraphNode<AbsentApprovalConfigNodeDetails>>.Edges => edgeList;

    FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>> IGraph<GraphNode<AbsentApprovalConfigNodeDetails>>.Nodes => nodeList;

    /// <summary>
    /// Filters nodeList with RootNodeFilter, then maps each kept node through NodeIdSelector,
    /// keeping list order; the result is rebuilt on every access.
    /// </summary>
    FSharpList<NodeId> IGraph<GraphNode<AbsentApprovalConfigNodeDetails>>.Triggers =>
        ListModule.Map<GraphNode<AbsentApprovalConfigNodeDetails>, NodeId>(
            NodeIdSelector.Instance,
            ListModule.Filter<GraphNode<AbsentApprovalConfigNodeDetails>>(RootNodeFilter.Instance, nodeList));

    public override string ToString()
    {
        // "%+A" is F# structured formatting, so the text shows every field and nested list
        // element.
        var format = new PrintfFormat<FSharpFunc<AbsentApprovalConfig, string>, Unit, string, string, AbsentApprovalConfig>("%+A");
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AbsentApprovalConfig, string>>(format).Invoke(this);
    }

    public int CompareTo(AbsentApprovalConfig obj)
    {
        return CompareTo(obj, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object obj)
    {
        // A non-null object of another type throws InvalidCastException; null passes through and
        // reaches the null check below.
        return CompareTo((AbsentApprovalConfig)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        var other = (AbsentApprovalConfig)obj;
        // A null argument sorts before any instance, so this instance compares greater.
        if (other is null)
        {
            return 1;
        }

        // Fields decide the order in declaration order, name first and ordinal: names "A" and "B"
        // give a negative result and no list is compared.
        int result = string.CompareOrdinal(configName, other.configName);
        if (result != 0)
        {
            return result;
        }

        result = ((IStructuralComparable)nodeList).CompareTo(other.nodeList, comp);
        if (result != 0)
        {
            return result;
        }

        result = ((IStructuralComparable)edgeList).CompareTo(other.edgeList, comp);
        if (result != 0)
        {
            return result;
        }

        result = ((IStructuralComparable)reasonList).CompareTo(other.reasonList, comp);
        if (result != 0)
        {
            return result;
        }

        result = ((IStructuralComparable)adminList).CompareTo(other.adminList, comp);
        if (result != 0)
        {
            return result;
        }

        result = ((IStructuralComparable)requestFormConfig).CompareTo(other.requestFormConfig, comp);
        if (result != 0)
        {
            return result;
        }

        return ((IStructuralComparable)moduleList).CompareTo(other.moduleList, comp);
    }

    private static int CombineHash(int hash, int value)
    {
        // Mixes the running hash by adding its left shift by 6 and right shift by 2 to the new
        // value plus a fixed offset; overflow wraps in the default unchecked context. With hash 0
        // and value 5 the result is -1640531522.
        return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        // Folds fields in reverse declaration order, ending with the name; because the mix is not
        // symmetric, reordering these lines changes every hash.
        hash = CombineHash(hash, ((IStructuralEquatable)moduleList).GetHashCode(comp));
        hash = CombineHash(hash, ((IStructuralEquatable)requestFormConfig).GetHashCode(comp));
        hash = CombineHash(hash, ((IStructuralEquatable)adminList).GetHashCode(comp));
        hash = CombineHash(hash, ((IStructuralEquatable)reasonList).GetHashCode(comp));
        hash = CombineHash(hash, ((IStructuralEquatable)edgeList).GetHashCode(comp));
        hash = CombineHash(hash, ((IStructuralEquatable)nodeList).GetHashCode(comp));
        // The name uses its own string hash and ignores comp; a null name contributes 0.
        hash = CombineHash(hash, configName == null ? 0 : configName.GetHashCode());
        return hash;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(AbsentApprovalConfig obj, IEqualityComparer comp)
    {
        if (obj is null)
        {
            return false;
        }

        // Short-circuits at the first unequal field; the name test is an ordinal string comparison
        // that treats two null names as equal.
        return string.Equals(configName, obj.configName)
            && ((IStructuralEquatable)nodeList).Equals(obj.nodeList, comp)
            && ((IStructuralEquatable)edgeList).Equals(obj.edgeList, comp)
            && ((IStructuralEquatable)reasonList).Equals(obj.reasonList, comp)
            && ((IStructuralEquatable)adminList).Equals(obj.adminList, comp)
            && ((IStructuralEquatable)requestFormConfig).Equals(obj.requestFormConfig, comp)
            && ((IStructuralEquatable)moduleList).Equals(obj.moduleList, comp);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        // The as cast yields null for any other type, so those objects are never equal.
        var other = obj as AbsentApprovalConfig;
        if (other != null)
        {
            return Equals(other, comp);
        }
        return false;
    }

    public bool Equals(AbsentApprovalConfig obj)
    {
        if (obj is null)
        {
            return false;
        }

        // Uses F#'s equivalence-relation mode of generic equality for the lists, which the default
        // GetHashCode pairs with, instead of a passed comparer.
        return string.Equals(configName, obj.configName)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(nodeList, obj.nodeList)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(edgeList, obj.edgeList)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(reasonList, obj.reasonList)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(adminList, obj.adminList)
            && requestFormConfig.Equals(obj.requestFormConfig)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(moduleList, obj.moduleList);
    }

    public override bool Equals(object obj)
    {
        // Routes to the typed Equals, so overriding Equals and GetHashCode agree on the same
        // fields.
        var other = obj as AbsentApprovalConfig;
        if (other != null)
        {
            return Equals(other);
        }
        return false;
    }
}
