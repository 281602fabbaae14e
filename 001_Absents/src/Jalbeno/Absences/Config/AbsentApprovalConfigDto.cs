/*
 * Holds an absence-approval configuration in a serializable, settable shape and converts it to and
 * from AbsentApprovalConfig. Convert fills the two Skippable fields with defaults when they are
 * skipped. From always marks both of them as included. Equality checks all seven fields in
 * declaration order. Ordering compares name, nodes and edges here and hands the rest to
 * Implementation.Config helpers, which also supply the hash.
 */
namespace Jalbeno.Absences.Config {
  using System;
  using System.Collections;
  using System.Text.Json.Serialization;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;
  
  
  /// <summary>
  /// The CompilationMapping field indices fix the record field order from 0 to 6, and the public
  /// setters together with the parameterless constructor let a serializer fill an instance property
  /// by property.
  /// </summary>
  [Serializable()]
  [CLIMutable()]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class AbsentApprovalConfigDto : IEquatable<AbsentApprovalConfigDto>, IStructuralEquatable, IComparable<AbsentApprovalConfigDto>, IComparable, IStructuralComparable {
    
    internal string name;
    
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Name {
      get {
        return this.name;
      }
      set {
        this.name = value;
      }
    }
    
    internal global::Microsoft.FSharp.Collections.FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>> nodes;
    
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public global::Microsoft.FSharp.Collections.FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>> Nodes {
      get {
        return this.nodes;
      }
      set {
        this.nodes = value;
      }
    }
    
    internal global::Microsoft.FSharp.Collections.FSharpList<global::Absents.AbstractWorkflow.Edge> edges;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public global::Microsoft.FSharp.Collections.FSharpList<global::Absents.AbstractWorkflow.Edge> Edges {
      get {
        return this.edges;
      }
      set {
        this.edges = value;
      }
    }
    
    /// <summary>
    /// Skippable lets a serializer leave this field out; when it is skipped, Convert substitutes an
    /// empty list.
    /// </summary>
    internal Skippable<global::Microsoft.FSharp.Collections.FSharpList<global::Absents.ShiftTypeId>> reasons;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public Skippable<global::Microsoft.FSharp.Collections.FSharpList<global::Absents.ShiftTypeId>> Reasons {
      get {
        return this.reasons;
      }
      set {
        this.reasons = value;
      }
    }
    
    /// <summary>
    /// When skipped, Convert substitutes settings whose description field has its flag set to false
    /// and its other three values null.
    /// </summary>
    internal Skippable<RequestFormSettingsDto> requestFormSettings;
    
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public Skippable<RequestFormSettingsDto> RequestFormSettings {
      get {
        return this.requestFormSettings;
      }
      set {
        this.requestFormSettings = value;
      }
    }
    
    internal global::Microsoft.FSharp.Collections.FSharpList<global::Absents.UserId> admins;
    
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public global::Microsoft.FSharp.Collections.FSharpList<global::Absents.UserId> Admins {
      get {
        return this.admins;
      }
      set {
        this.admins = value;
      }
    }
    
    internal global::Microsoft.FSharp.Collections.FSharpList<global::Jalbeno.DataTypes.Enums.ts_Module> modules;
    
    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public global::Microsoft.FSharp.Collections.FSharpList<global::Jalbeno.DataTypes.Enums.ts_Module> Modules {
      get {
        return this.modules;
      }
      set {
        this.modules = value;
      }
    }
    
    /// <summary>
    /// DynamicDependency keeps this type's constructors and properties when the app is trimmed,
    /// since a serializer may reach them only by reflection.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicConstructors | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicConstructors | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Jalbeno.Absences.Config.AbsentApprovalConfigDto))]
    public AbsentApprovalConfigDto(string name, global::Microsoft.FSharp.Collections.FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>> nodes, global::Microsoft.FSharp.Collections.FSharpList<global::Absents.AbstractWorkflow.Edge> edges, Skippable<global::Microsoft.FSharp.Collections.FSharpList<global::Absents.ShiftTypeId>> reasons, Skippable<RequestFormSettingsDto> requestFormSettings, global::Microsoft.FSharp.Collections.FSharpList<global::Absents.UserId> admins, global::Microsoft.FSharp.Collections.FSharpList<global::Jalbeno.DataTypes.Enums.ts_Module> modules) {
      this.name = name;
      this.nodes = nodes;
      this.edges = edges;
      this.reasons = reasons;
      this.requestFormSettings = requestFormSettings;
      this.admins = admins;
      this.modules = modules;
    }
    
    /// <summary>
    /// Every field stays at its default value until the property setters assign it.
    /// </summary>
    public AbsentApprovalConfigDto() {
    }
    
    /// <summary>
    /// The %+A format prints the record with its field names and values.
    /// </summary>
    public override string ToString() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AbsentApprovalConfigDto, string>>(new PrintfFormat<FSharpFunc<AbsentApprovalConfigDto, string>, Unit, string, string, AbsentApprovalConfigDto>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Orders first by name with ordinal comparison, so "Leave" sorts before "leave" because 'L' is
    /// 76 and 'l' is 108. Only when the names tie are nodes and then edges compared with the F#
    /// generic comparer, and only when all three tie does CompareConfigs decide.
    /// </summary>
    public int CompareTo(AbsentApprovalConfigDto obj) {
      if (this != null) {
        if (obj == null) {
          return 1;
        }
        else {
          IComparer gcomp = LanguagePrimitives.GenericComparer;
          var comparison = string.CompareOrdinal(this.name, obj.name);
          if (comparison < 0) {
            return comparison;
          }
          if (comparison > 0) {
            return comparison;
          }
          comparison = this.nodes.CompareTo(obj.nodes, gcomp);
          if (comparison < 0) {
            return comparison;
          }
          if (comparison > 0) {
            return comparison;
          }
          comparison = this.edges.CompareTo(obj.edges, gcomp);
          if (comparison < 0) {
            return comparison;
          }
          if (comparison > 0) {
            return comparison;
          }
          return Implementation.Config.CompareConfigs(this, obj, null);
        }
      }
      else if (obj != null) {
        return -1;
      }
      else {
        return 0;
      }
    }
    
    /// <summary>
    /// The direct cast turns a null argument into a null record, which compares as smaller than
    /// this one (result 1), while an object of another type throws InvalidCastException.
    /// </summary>
    public int CompareTo(object obj) {
      return this.CompareTo(((AbsentApprovalConfigDto)(obj)));
    }
    
    /// <summary>
    /// Follows the same name, nodes and edges order as the typed overload, but compares the lists
    /// with the caller's comparer. A negative edge result returns here; otherwise that result is
    /// passed on to CompareConfigsWithComparer, which produces the final value.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      var other = (AbsentApprovalConfigDto)obj;
      if (this != null) {
        if (other == null) {
          return 1;
        }
        else {
          var comparison = string.CompareOrdinal(this.name, other.name);
          if (comparison < 0) {
            return comparison;
          }
          if (comparison > 0) {
            return comparison;
          }
          comparison = this.nodes.CompareTo(other.nodes, comp);
          if (comparison < 0) {
            return comparison;
          }
          if (comparison > 0) {
            return comparison;
          }
          comparison = this.edges.CompareTo(other.edges, comp);
          if (comparison < 0) {
            return comparison;
          }
          return Implementation.Config.CompareConfigsWithComparer(comp, this, other, comparison, null);
        }
      }
      else if (other != null) {
        return -1;
      }
      else {
        return 0;
      }
    }
    
    /// <summary>
    /// The hash comes entirely from GetConfigHashCode using the comparer passed in.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        return Implementation.Config.GetConfigHashCode(comp, this, null);
      }
      else {
        return 0;
      }
    }
    
    /// <summary>
    /// Hashes with the F# generic equality comparer, the same comparer the typed CompareTo uses for
    /// its list comparisons.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// Comparer-aware equality; once both sides are non-null, the field-by-field check is left to
    /// ConfigEquals.
    /// </summary>
    public bool Equals(AbsentApprovalConfigDto obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj == null) {
          return false;
        }
        else {
          return Implementation.Config.ConfigEquals(this, obj, comp, null);
        }
      }
      else {
        return obj == null;
      }
    }
    
    /// <summary>
    /// Any object that is null or not of this record type is unequal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      AbsentApprovalConfigDto dtoOfStruct = obj as AbsentApprovalConfigDto;
      if (dtoOfStruct != null) {
        return this.Equals(dtoOfStruct, comp);
      }
      else {
        return false;
      }
    }
    
    /// <summary>
    /// Checks fields in declaration order and stops at the first mismatch. Name uses ordinal string
    /// equality, then come nodes and edges, the two Skippable fields through their own Equals, then
    /// admins and modules. For example, two records that differ only in modules pass six checks
    /// before returning false.
    /// </summary>
    public bool Equals(AbsentApprovalConfigDto obj) {
      if (this != null) {
        if (obj == null) {
          return false;
        }
        else if (global::System.String.Equals(this.name, obj.name)) {
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>>>(this.nodes, obj.nodes)) {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<global::Absents.AbstractWorkflow.Edge>>(this.edges, obj.edges)) {
              Skippable<FSharpList<global::Absents.ShiftTypeId>> ownReasons = this.reasons;
              // A skipped value and an included value count as different here, even though Convert
              // would turn a skipped reason list into an empty one.
              if (ownReasons.Equals(obj.reasons)) {
                Skippable<RequestFormSettingsDto> ownFormSettings = this.requestFormSettings;
                if (ownFormSettings.Equals(obj.requestFormSettings)) {
                  if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<global::Absents.UserId>>(this.admins, obj.admins)) {
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<global::Jalbeno.DataTypes.Enums.ts_Module>>(this.modules, obj.modules);
                  }
                  else {
                    return false;
                  }
                }
                else {
                  return false;
                }
              }
              else {
                return false;
              }
            }
            else {
              return false;
            }
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return obj == null;
      }
    }
    
    public sealed override bool Equals(object obj) {
      AbsentApprovalConfigDto dtoOfStruct = obj as AbsentApprovalConfigDto;
      if (dtoOfStruct != null) {
        return this.Equals(dtoOfStruct);
      }
      else {
        return false;
      }
    }
    
    /// <summary>
    /// Builds the domain config. Name, nodes, edges, admins and modules pass through unchanged, and
    /// a skipped Reasons becomes an empty list. RequestFormSettings goes through
    /// RequestFormSettingsConverter when it is included and is replaced by the default built here
    /// when it is skipped.
    /// </summary>
    public AbsentApprovalConfig Convert() {
      FSharpList<global::Absents.ShiftTypeId> emptyReasons = FSharpList<global::Absents.ShiftTypeId>.Empty;
      // This default is used only when the form settings were skipped.
      RequestFormSettings defaultFormSettings = new RequestFormSettings(new DescriptionFieldSettings(false, null, null, null));
      return new AbsentApprovalConfig(this.Name, this.Nodes, this.Edges, Skippable.defaultValue<FSharpList<global::Absents.ShiftTypeId>>(emptyReasons, this.reasons), this.Admins, Skippable.defaultValue<RequestFormSettings>(defaultFormSettings, Skippable.map<RequestFormSettingsDto, RequestFormSettings>(Implementation.Config.RequestFormSettingsConverter.Instance, this.RequestFormSettings)), this.Modules);
    }
    
    /// <summary>
    /// Reads the domain record's fields directly and wraps reasons and form settings as included,
    /// so a DTO built here never has a skipped field.
    /// </summary>
    public static AbsentApprovalConfigDto From(AbsentApprovalConfig x) {
      string name = x.configName;
      FSharpList<GraphNode<AbsentApprovalConfigNodeDetails>> nodes = x.nodeList;
      FSharpList<global::Absents.AbstractWorkflow.Edge> edges = x.edgeList;
      Skippable<FSharpList<global::Absents.ShiftTypeId>> reasons = Skippable<FSharpList<global::Absents.ShiftTypeId>>.NewInclude(x.reasonList);
      RequestFormSettings formSettings = x.requestFormConfig;
      // The description settings are converted through DescriptionFieldSettingsDto.From before
      // being wrapped.
      RequestFormSettingsDto formSettingsDto = new RequestFormSettingsDto(DescriptionFieldSettingsDto.From(formSettings.descriptionSettings));
      return new AbsentApprovalConfigDto(name, nodes, edges, reasons, Skippable<RequestFormSettingsDto>.NewInclude(formSettingsDto), x.adminList, x.moduleList);
    }
  }
}
