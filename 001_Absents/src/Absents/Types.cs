/*
 * Defines two record types that describe a workflow graph. GraphNode is read-only: it pairs a node
 * id, an optional name and description, a payload of any type and a position, and it exposes them
 * both directly and through INode. AbsentApprovalConfig is a settable record: it holds a name, a
 * list of GraphNode values whose payload is AbsentApprovalConfigNodeDetails, a list of edges, a
 * list of UserId values and a list of ts_Module values. Both types give structural equality,
 * hashing and ordering by walking their fields with FSharp.Core generic helpers. Equality and
 * comparison go in declared field order and stop at the first difference, while hashing folds the
 * fields in reverse order.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Absents
{
    /// <summary>
    /// Read-only node record: the constructor sets all five fields once and only getters expose
    /// them, so a node keeps its equality and hash for its lifetime. CompareTo also compares
    /// details, so an instance can only be ordered if FSharp.Core generic comparison can order its
    /// payload type.
    /// </summary>
    [global::System.Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class GraphNode<details> : global::System.IEquatable<GraphNode<details>>, global::System.Collections.IStructuralEquatable, global::System.IComparable<GraphNode<details>>, global::System.IComparable, global::System.Collections.IStructuralComparable, global::Absents.AbstractWorkflow.INode
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal global::Absents.AbstractWorkflow.NodeId _nodeId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpOption<string> _name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal global::Microsoft.FSharp.Core.FSharpOption<string> _description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal details _details;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal global::Absents.AbstractWorkflow.XYPosition _position;

        /// <summary>
        /// The Field index in CompilationMapping records declared field order for F# reflection. It
        /// matches the constructor's argument order from 0 to 4.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public global::Absents.AbstractWorkflow.NodeId NodeId
        {
            [DebuggerNonUserCode]
            get
            {
                return this._nodeId;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public global::Microsoft.FSharp.Core.FSharpOption<string> Name
        {
            [DebuggerNonUserCode]
            get
            {
                return this._name;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public global::Microsoft.FSharp.Core.FSharpOption<string> Description
        {
            [DebuggerNonUserCode]
            get
            {
                return this._description;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public details Details
        {
            [DebuggerNonUserCode]
            get
            {
                return this._details;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public global::Absents.AbstractWorkflow.XYPosition Position
        {
            [DebuggerNonUserCode]
            get
            {
                return this._position;
            }
        }

        /// <summary>
        /// Stores the arguments as given, with no validation; a null name or description is None.
        /// DynamicDependency keeps the fields and properties from being trimmed away, because
        /// reflection-based printing reaches them.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.GraphNode<>))]
        public GraphNode(global::Absents.AbstractWorkflow.NodeId nodeId, global::Microsoft.FSharp.Core.FSharpOption<string> name, global::Microsoft.FSharp.Core.FSharpOption<string> description, details nodeDetails, global::Absents.AbstractWorkflow.XYPosition position)
        {
            this._nodeId = nodeId;
            this._name = name;
            this._description = description;
            this._details = nodeDetails;
            this._position = position;
        }

        public override string ToString()
        {
            // %+A is the F# structured formatter, which prints each field by reflection. The text
            // follows the field list and can grow large when details holds a big value.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Absents.GraphNode<details>, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Absents.GraphNode<details>>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Compares lexicographically in declared field order, and the first field that differs
        /// decides. Example: two nodes with equal ids and names Some "A" and Some "B" return a
        /// negative value at the name step, so description, details and position are never
        /// compared. The comparer passed in is handed to every field so that an outer structural
        /// comparison keeps its settings.
        /// </summary>
        private static int CompareFields(global::System.Collections.IComparer comp, global::Absents.GraphNode<details> left, global::Absents.GraphNode<details> right)
        {
            int result = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left._nodeId, right._nodeId);
            if (result != 0)
            {
                return result;
            }
            result = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left._name, right._name);
            if (result != 0)
            {
                return result;
            }
            result = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left._description, right._description);
            if (result != 0)
            {
                return result;
            }
            result = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left._details, right._details);
            if (result != 0)
            {
                return result;
            }
            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left._position, right._position);
        }

        /// <summary>
        /// Null sorts below any node: a non-null node against null returns 1, and null against a
        /// node returns -1. The non-null path uses LanguagePrimitives.GenericComparer, the comparer
        /// behind F# compare.
        /// </summary>
        public int CompareTo(global::Absents.GraphNode<details> obj)
        {
            if ((object)this != null)
            {
                if ((object)obj != null)
                {
                    return CompareFields(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this, obj);
                }
                else
                {
                    return 1;
                }
            }
            else if ((object)obj != null)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        public int CompareTo(object obj)
        {
            // Casts rather than tests the type, so an argument of another type throws
            // InvalidCastException. A null argument casts without error and takes the null branch,
            // which returns 1.
            return this.CompareTo((global::Absents.GraphNode<details>)obj);
        }

        /// <summary>
        /// Entry point for structural comparison when this node sits inside a larger value being
        /// compared. Null ordering matches the typed overload, but the caller's comparer is used
        /// for the whole field walk.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            global::Absents.GraphNode<details> other = (global::Absents.GraphNode<details>)obj;
            if ((object)this != null)
            {
                if ((object)(global::Absents.GraphNode<details>)obj != null)
                {
                    return CompareFields(comp, this, other);
                }
                else
                {
                    return 1;
                }
            }
            else if ((object)(global::Absents.GraphNode<details>)obj != null)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Combines field hashes in reverse field order, position first and nodeId last. Each step
        /// computes constant + fieldHash + (hash &lt;&lt; 6) + (hash &gt;&gt; 2), and overflowing
        /// sums wrap in the default unchecked context. Trace: starting from 0, the first step gives
        /// the constant plus the position hash; the next step mixes that result with shifted copies
        /// of itself before adding the details hash. Values that Equals treats as equal get equal
        /// hashes, which keeps dictionaries and sets consistent.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if ((object)this != null)
            {
                int hash = 0;
                hash = -1640531527 + (this._position.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                int seed = -1640531527;
                details value = this._details;
                hash = seed + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, value) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this._description) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this._name) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (this._nodeId.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            else
            {
                return 0;
            }
        }

        public sealed override int GetHashCode()
        {
            // Delegates to the comparer overload with GenericEqualityComparer, so the plain and
            // comparer-taking hashes agree in default use.
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Uses as, so an object of another type yields false rather than throwing, unlike
        /// CompareTo(object). Fields are checked in declared order and the first mismatch returns
        /// false. NodeId and position use their own comparer-taking Equals, while the option and
        /// payload fields go through the generic helper with comp.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            if ((object)this != null)
            {
                global::Absents.GraphNode<details> other = obj as global::Absents.GraphNode<details>;
                if ((object)other != null)
                {
                    if (this._nodeId.Equals(other._nodeId, comp))
                    {
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._name, other._name))
                        {
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this._description, other._description))
                            {
                                details thisDetails = this._details;
                                details otherDetails = other._details;
                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, thisDetails, otherDetails))
                                {
                                    return this._position.Equals(other._position, comp);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (object)obj == null;
            }
        }

        /// <summary>
        /// Factory for a node that has only an id and a payload. Name and description are None
        /// (null), and the position is the origin (0, 0).
        /// </summary>
        public static global::Absents.GraphNode<details> New(global::Absents.AbstractWorkflow.NodeId nodeId, details nodeDetails)
        {
            return new global::Absents.GraphNode<details>(nodeId, null, null, nodeDetails, new global::Absents.AbstractWorkflow.XYPosition(0, 0));
        }

        public static global::Absents.GraphNode<details> New<T0>(details nodeDetails)
        {
            // A fresh random Guid becomes the id, so two calls with the same payload give nodes
            // whose NodeId, and therefore equality, differ.
            return global::Absents.GraphNode<details>.New(global::Absents.AbstractWorkflow.NodeId.NewNodeId(global::System.Guid.NewGuid()), nodeDetails);
        }

        /// <summary>
        /// The explicit INode members return the same backing fields as the public properties, so
        /// reading a node through INode or directly gives identical values.
        /// </summary>
        global::Absents.AbstractWorkflow.NodeId global::Absents.AbstractWorkflow.INode.NodeId
        {
            get
            {
                return this._nodeId;
            }
        }

        global::Absents.AbstractWorkflow.XYPosition global::Absents.AbstractWorkflow.INode.Position
        {
            get
            {
                return this._position;
            }
        }

        global::Microsoft.FSharp.Core.FSharpOption<string> global::Absents.AbstractWorkflow.INode.Description
        {
            get
            {
                return this._description;
            }
        }

        global::Microsoft.FSharp.Core.FSharpOption<string> global::Absents.AbstractWorkflow.INode.Name
        {
            get
            {
                return this._name;
            }
        }

        /// <summary>
        /// Uses the ER form of generic equality, which treats equality as an equivalence relation:
        /// a floating-point NaN inside the compared values counts as equal to itself. This keeps a
        /// node equal to itself even when its payload holds NaN.
        /// </summary>
        public bool Equals(global::Absents.GraphNode<details> obj)
        {
            if ((object)this != null)
            {
                if ((object)obj != null)
                {
                    if (this._nodeId.Equals(obj._nodeId))
                    {
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._name, obj._name))
                        {
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._description, obj._description))
                            {
                                details thisDetails = this._details;
                                details otherDetails = obj._details;
                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisDetails, otherDetails))
                                {
                                    return this._position.Equals(obj._position);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (object)obj == null;
            }
        }

        /// <summary>
        /// Returns false for null and for any other type; a null argument fails the as test and
        /// never reaches the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            global::Absents.GraphNode<details> other = obj as global::Absents.GraphNode<details>;
            if ((object)other != null)
            {
                return this.Equals(other);
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Settable configuration record. CLIMutable adds the parameterless constructor and the setters
    /// so serializers and data mappers can fill it property by property. The setters change fields
    /// that GetHashCode reads, so an instance must not be changed while it is a key in a hash-based
    /// collection.
    /// </summary>
    [global::System.Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [CLIMutable]
    public sealed class AbsentApprovalConfig : global::System.IEquatable<global::Absents.AbsentApprovalConfig>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Absents.AbsentApprovalConfig>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Compared ordinally and first, so it decides the ordering of configs before any list is
        /// looked at.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _name;

        /// <summary>
        /// An immutable F# list. The setter swaps the whole list; elements are never edited in
        /// place.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>> _nodes;

        /// <summary>
        /// Edges between nodes. Nothing in this type checks that an edge refers to a node present
        /// in Nodes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<global::Absents.AbstractWorkflow.Edge> _edges;

        /// <summary>
        /// UserId entries, compared and equated by position in the list, so order matters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<UserId> _admins;

        /// <summary>
        /// ts_Module entries; like the other lists, they take part in ordering, equality and
        /// hashing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<global::Jalbeno.DataTypes.Enums.ts_Module> _modules;

        /// <summary>
        /// The getter and setter read and write the backing field directly with no validation, and
        /// the other four properties follow the same pattern.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Name
        {
            [DebuggerNonUserCode]
            get
            {
                return this._name;
            }

            [DebuggerNonUserCode]
            set
            {
                this._name = value;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>> Nodes
        {
            [DebuggerNonUserCode]
            get
            {
                return this._nodes;
            }

            [DebuggerNonUserCode]
            set
            {
                this._nodes = value;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpList<global::Absents.AbstractWorkflow.Edge> Edges
        {
            [DebuggerNonUserCode]
            get
            {
                return this._edges;
            }

            [DebuggerNonUserCode]
            set
            {
                this._edges = value;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpList<UserId> Admins
        {
            [DebuggerNonUserCode]
            get
            {
                return this._admins;
            }

            [DebuggerNonUserCode]
            set
            {
                this._admins = value;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpList<global::Jalbeno.DataTypes.Enums.ts_Module> Modules
        {
            [DebuggerNonUserCode]
            get
            {
                return this._modules;
            }

            [DebuggerNonUserCode]
            set
            {
                this._modules = value;
            }
        }

        /// <summary>
        /// Assigns all five fields exactly as given. DynamicDependency keeps them reachable by
        /// reflection when the assembly is trimmed.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Absents.AbsentApprovalConfig))]
        public AbsentApprovalConfig(string name, FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>> nodes, FSharpList<global::Absents.AbstractWorkflow.Edge> edges, FSharpList<UserId> admins, FSharpList<global::Jalbeno.DataTypes.Enums.ts_Module> modules)
        {
            this._name = name;
            this._nodes = nodes;
            this._edges = edges;
            this._admins = admins;
            this._modules = modules;
        }

        /// <summary>
        /// Used by CLIMutable-based construction. Every field stays at its default null until the
        /// setters run.
        /// </summary>
        public AbsentApprovalConfig()
        {
        }

        public override string ToString()
        {
            // %+A prints the record with field names and recurses into every node and edge.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Absents.AbsentApprovalConfig, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Absents.AbsentApprovalConfig>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Continues the ordering after Name with nodes, then edges, then admins, then modules. F#
        /// lists compare element by element, and a list that is a prefix of a longer one sorts
        /// first.
        /// </summary>
        private static int CompareRemainingFields(global::System.Collections.IComparer comp, global::Absents.AbsentApprovalConfig left, global::Absents.AbsentApprovalConfig right)
        {
            int result = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left._nodes, right._nodes);
            if (result != 0)
            {
                return result;
            }
            result = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left._edges, right._edges);
            if (result != 0)
            {
                return result;
            }
            result = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left._admins, right._admins);
            if (result != 0)
            {
                return result;
            }
            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left._modules, right._modules);
        }

        /// <summary>
        /// Name comparison is ordinal by UTF-16 code unit, not culture-aware: "B" (66) sorts before
        /// "a" (97). A null name sorts below any non-null name, and the list fields are compared
        /// only when the names tie.
        /// </summary>
        public int CompareTo(global::Absents.AbsentApprovalConfig obj)
        {
            if ((object)this != null)
            {
                if ((object)obj != null)
                {
                    int result;
                    // The generic comparer is fetched up front but is used only when the names are
                    // equal.
                    System.Collections.IComparer comparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                    result = global::System.String.CompareOrdinal(this._name, obj._name);
                    if (result < 0)
                    {
                        return result;
                    }
                    else if (result > 0)
                    {
                        return result;
                    }
                    else
                    {
                        return CompareRemainingFields(comparer, this, obj);
                    }
                }
                else
                {
                    return 1;
                }
            }
            else if ((object)obj != null)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        public int CompareTo(object obj)
        {
            // Casts, so an argument of another type throws InvalidCastException, while null is
            // handled by the typed overload's null rule.
            return this.CompareTo((global::Absents.AbsentApprovalConfig)obj);
        }

        /// <summary>
        /// Same name-first ordering as the typed overload, but the lists use the caller's comparer.
        /// The name is still compared ordinally whatever comp is.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            global::Absents.AbsentApprovalConfig other = (global::Absents.AbsentApprovalConfig)obj;
            if ((object)this != null)
            {
                if ((object)(global::Absents.AbsentApprovalConfig)obj != null)
                {
                    int result = global::System.String.CompareOrdinal(this._name, other._name);
                    if (result < 0)
                    {
                        return result;
                    }
                    else if (result > 0)
                    {
                        return result;
                    }
                    else
                    {
                        return CompareRemainingFields(comp, this, other);
                    }
                }
                else
                {
                    return 1;
                }
            }
            else if ((object)(global::Absents.AbsentApprovalConfig)obj != null)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Hashes in reverse field order, modules first and name last, with the same shift-and-add
        /// step as GraphNode. A null name contributes 0; otherwise string.GetHashCode is used, and
        /// on modern .NET that is randomized per process, so these hashes should not be stored or
        /// shared across processes.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if ((object)this != null)
            {
                int hash = 0;
                hash = -1640531527 + (this._modules.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (this._admins.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (this._edges.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (this._nodes.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                int seed = -1640531527;
                string name = this._name;
                int nameHash;
                if ((object)name == null)
                {
                    nameHash = 0;
                }
                else
                {
                    nameHash = name.GetHashCode();
                }
                hash = seed + (nameHash + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            else
            {
                return 0;
            }
        }

        public sealed override int GetHashCode()
        {
            // Delegates to the comparer overload with GenericEqualityComparer, so both hash entry
            // points agree.
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The name check uses String.Equals, which is ordinal and case-sensitive and ignores comp.
        /// Each list then uses its structural Equals with comp, stopping at the first mismatch.
        /// Example: two configs with the same name, nodes and edges but admins in a different order
        /// are unequal, because F# list equality is positional.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            if ((object)this != null)
            {
                global::Absents.AbsentApprovalConfig other = obj as global::Absents.AbsentApprovalConfig;
                if ((object)other != null)
                {
                    if (global::System.String.Equals(this._name, other._name))
                    {
                        FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>> thisNodes = this._nodes;
                        FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>> otherNodes = other._nodes;
                        if (thisNodes.Equals((object)otherNodes, comp))
                        {
                            FSharpList<global::Absents.AbstractWorkflow.Edge> thisEdges = this._edges;
                            FSharpList<global::Absents.AbstractWorkflow.Edge> otherEdges = other._edges;
                            if (thisEdges.Equals((object)otherEdges, comp))
                            {
                                FSharpList<UserId> thisAdmins = this._admins;
                                FSharpList<UserId> otherAdmins = other._admins;
                                if (thisAdmins.Equals((object)otherAdmins, comp))
                                {
                                    FSharpList<global::Jalbeno.DataTypes.Enums.ts_Module> thisModules = this._modules;
                                    FSharpList<global::Jalbeno.DataTypes.Enums.ts_Module> otherModules = other._modules;
                                    return thisModules.Equals((object)otherModules, comp);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (object)obj == null;
            }
        }

        /// <summary>
        /// Typed equality applies ER generic equality to the lists and checks them in the same
        /// order as the comparer overload. A null receiver equals only a null argument.
        /// </summary>
        public bool Equals(global::Absents.AbsentApprovalConfig obj)
        {
            if ((object)this != null)
            {
                if ((object)obj != null)
                {
                    if (global::System.String.Equals(this._name, obj._name))
                    {
                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._nodes, obj._nodes))
                        {
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._edges, obj._edges))
                            {
                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._admins, obj._admins))
                                {
                                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this._modules, obj._modules);
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (object)obj == null;
            }
        }

        /// <summary>
        /// Returns false for null or a non-config object before delegating to the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            global::Absents.AbsentApprovalConfig other = obj as global::Absents.AbsentApprovalConfig;
            if ((object)other != null)
            {
                return this.Equals(other);
            }
            else
            {
                return false;
            }
        }
    }
}
