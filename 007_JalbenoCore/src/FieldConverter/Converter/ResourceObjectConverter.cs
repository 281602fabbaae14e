/*
 * Turns a resource object into named output fields and hands nested lookups to other converters.
 * The static constructor builds the field table, two prefix-to-sub-converter tables and an ordered
 * list of direct sub-converter factories. These tables are built once and shared by every
 * instance. Each instance only stores whether the current-insurance prefixes are offered, and the
 * SubConverter property uses that flag to pick one of the two prefix tables. Field names and
 * prefixes are matched without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.Converter
{
  public class ResourceObjectConverter : ConverterBase<ts_DataResourceObject>
  {
    /// <summary>
    /// When excludeCurrentInsurances is true, only the "currentDutyInsurance." and
    /// "currentPrivateInsurance." prefixes disappear. The "insurances", "privateInsurances" and
    /// "dutyInsurances" list fields in Fields are still available.
    /// </summary>
    public ResourceObjectConverter( [CanBeNull] ts_DataResourceObject data, bool excludeCurrentInsurances ) : base( data )
    {
      m_excludeCurrentInsurances = excludeCurrentInsurances;
    }

    public ResourceObjectConverter( [CanBeNull] ts_DataResourceObject data ) : this( data, false ) { }
    /// <summary>
    /// The list and sequence constructors leave m_excludeCurrentInsurances at false, so they always
    /// expose the full prefix table.
    /// </summary>
    public ResourceObjectConverter( [NotNull] IList<ts_DataResourceObject> data ) : base( data ) { }
    public ResourceObjectConverter( [NotNull] IEnumerable<ts_DataResourceObject> data ) : base( data ) { }

    public override string FieldNamePrefix
    {
      get { return "ResourceObject."; }
    }

    public override Dictionary<string, IConverterField> Fields
    {
      get { return FieldsLookup; }
    }

    public override Dictionary<string, Func<ts_DataResourceObject, IConverter>> SubConverter
    {
      // The table is chosen on every read, but both tables are static and shared, so callers must
      // not modify the returned dictionary.
      get { return m_excludeCurrentInsurances ? SubConverterFunctionsWithoutInsurances : SubConverterFunctions; }
    }

    protected override List<Func<ts_DataResourceObject, IConverter>> DirectSubConverter
    {
      get { return DirectSubConverterList; }
    }

    static ResourceObjectConverter()
    {
      // The dictionary is keyed by each field's Name with OrdinalIgnoreCase, so "Name" and "name"
      // collide. ToDictionary throws on such a duplicate, which makes the static constructor fail
      // and leaves the type unusable. "purchasePrice" is formatted with the "C" currency format of
      // the current culture and becomes an empty string when there is no price. "condition"
      // likewise becomes empty when Condition is null. "privateInsurances" and "dutyInsurances"
      // split Insurances on IsPrivateInsurance, so each insurance lands in exactly one of them,
      // while "insurances" lists them all.
      FieldsLookup = new IConverterField[]
      {
        new DynamicNumberConverterField<ts_DataResourceObject>(
          "id",
          Resources.ResourceObjectConverter_IdDescription,
          data => data.ResourceObjectId,
          "N2" ),
        new DynamicConverterField<ts_DataResourceObject>(
          "name",
          Resources.ResourceObjectConverter_NameDescription,
          (data, settings, dict) => data.DisplayName ),
        new DynamicConverterField<ts_DataResourceObject>(
          "identifierCode",
          Resources.ResourceObjectConverter_IdentificationCode,
          ( data, setting ) => data?.IdentificationCode ),
        new DynamicConverterField<ts_DataResourceObject>(
          "note",
          Resources.ResourceObjectConverter_NoteDescription,
          (data, settings, dict) => data.Note ),
        new DynamicNumberConverterField<ts_DataResourceObject>(
          "resourceValue",
          Resources.ResourceObjectConverter_ResourceValueDescription,
          data => (double?)data.ResourceValue,
          "N2" ),
        new DynamicStringConverterField<ts_DataResourceObject>(
          "fieldDescription",
          Resources.ResourceObjectConverter_ResourceValueDescription,
          data => data.GetFieldsDescription() ),
        new DynamicConverterField<ts_DataResourceObject>(
          "purchasePrice",
          Resources.ResourceObjectConverter_ResourceValueDescription,
          (data, settings, dict) => data.PurchasePrice != null ? data.PurchasePrice.Value.ToString("C") : string.Empty ),
        new DynamicConverterField<ts_DataResourceObject>(
          "condition",
          Resources.ResourceObjectConverter_ConditionDescription,
          ( o, setting ) => o.Condition == null ? string.Empty : o.Condition.Name ),
        new DynamicBoolConverterField<ts_DataResourceObject>(
          "isInactive",
          Resources.ResourceObjectConverter_IsInactiveDescription,
          o => o.IsInactive ),
        new DynamicListConverterField<ts_DataResourceObject, ts_DataResourceObjectMonetaryValue, ResourceObjectMonetaryValueConverter>(
          "monetaryValues",
          resource => resource.MonetaryValues,
          (resource, monetaryvalues) => new ResourceObjectMonetaryValueConverter(monetaryvalues),
          (pq,s) => true ),
        new DynamicListConverterField<ts_DataResourceObject, ts_DataResourceObjectInsurance, ResourceObjectInsuranceConverter>(
          "privateInsurances",
          resource => resource.Insurances.Where( i => i.IsPrivateInsurance ),
          ( resource, insurances ) => new ResourceObjectInsuranceConverter( insurances ),
          ( pq, s ) => true ),
        new DynamicListConverterField<ts_DataResourceObject, ts_DataResourceObjectInsurance, ResourceObjectInsuranceConverter>(
          "dutyInsurances",
          resource => resource.Insurances.Where( i => !i.IsPrivateInsurance ),
          ( resource, insurances ) => new ResourceObjectInsuranceConverter( insurances ),
          ( pq, s ) => true ),
        new DynamicListConverterField<ts_DataResourceObject, ts_DataResourceObjectInsurance, ResourceObjectInsuranceConverter>(
          "insurances",
          data => data.Insurances,
          ( data, insurances ) => new ResourceObjectInsuranceConverter( insurances ),
          ( pg, s ) => true ),
        new DynamicFieldDataConverterField<ts_DataResourceObject>( GetFieldData ),
        new ResourceObjectAttachmentToolsImageConverterField( "InstrumentImage" ),
      }.ToDictionary( f => f.Name, f => f, StringComparer.OrdinalIgnoreCase );

      // Every key ends with a dot because it is a field-name prefix such as "person." rather than
      // a field name.
      SubConverterFunctions = new Dictionary<string, Func<ts_DataResourceObject, IConverter>>( StringComparer.OrdinalIgnoreCase )
      {
        { "resource.", GetResourceConverter },
        { "condition.", GetResourceObjectConditionConverter },
        { "currentMonetaryValue.", GetCurrentMonetaryValueConverter },
        { "currentDutyInsurance.", GetCurrentDutyInsuranceConverter },
        { "currentPrivateInsurance.", GetCurrentPrivateInsuranceConverter },
        { "person.", GetCurrentOwnerConverter }
      };

      // The copy constructor copies the entries into a new dictionary. Removing the two insurance
      // prefixes here therefore leaves SubConverterFunctions untouched.
      SubConverterFunctionsWithoutInsurances = new Dictionary<string, Func<ts_DataResourceObject, IConverter>>( SubConverterFunctions, StringComparer.OrdinalIgnoreCase );
      SubConverterFunctionsWithoutInsurances.Remove( "currentDutyInsurance." );
      SubConverterFunctionsWithoutInsurances.Remove( "currentPrivateInsurance." );

      // Every factory in this list is called with the same resource object. The three that cast
      // with "as" pass null to their converter when the object is of another subtype, while the
      // case factory returns EmptyConverter instead.
      DirectSubConverterList = new List<Func<ts_DataResourceObject, IConverter>>
      {
        GetNoteResourceObjectConverter,
        GetInstrumentResourceObjectConverter,
        GetMiscellaneousResourceObjectConverter,
        GetCaseResourceObjectConverter
      };
    }

    /// <summary>
    /// Two situations are kept apart. A null resource object still yields a ContactConverter, built
    /// on null. A resource object that is present but has no Person yields EmptyConverter.
    /// </summary>
    private static IConverter GetCurrentOwnerConverter( ts_DataResourceObject data )
    {
      if ( data == null )
      {
        return new ContactConverter( (ts_DataPerson)null );
      }
      if ( data.Person == null )
      {
        return new EmptyConverter();
      }
      return new ContactConverter( data.Person );
    }

    /// <summary>
    /// Starts with the resource's field types whose visibility is OnlyOwnResourceObject and adds
    /// the type's default data for each one the object has no value for. It then appends all of the
    /// object's own field data. Example: the resource has such types 1 and 2, and the object holds
    /// values for 2 and 5. The result is type 1's default followed by the object's values for 2 and
    /// 5. Types with any other visibility are never taken from the resource.
    /// </summary>
    private static IEnumerable<IFieldData> GetFieldData( ts_DataResourceObject ro )
    {
      IList<IFieldData> newList = new List<IFieldData>();

      foreach ( var type in ro.Resource.FieldData.Where( n => n.Value.ResourceFieldType.IsVisibleInOn == ts_DataResourceFieldType.ResourceFieldVisibility.OnlyOwnResourceObject ) )
      {
        ts_DataResourceObjectFieldData fieldData;

        // The lookup is by ResourceFieldTypeId, so a type the object already fills is not added a
        // second time.
        if ( !ro.FieldData.TryGetValue( type.Value.ResourceFieldTypeId, out fieldData ) )
        {
          newList.Add( type.Value.AsFieldData() );
        }
      }

      newList.AddRange( ro.FieldData.Select( n => n.Value.AsFieldData() ) );

      return newList;
    }

    /// <summary>
    /// Follows the same null-versus-missing split as GetCurrentOwnerConverter, here for
    /// CurrentMonetaryValue.
    /// </summary>
    private static IConverter GetCurrentMonetaryValueConverter( [CanBeNull] ts_DataResourceObject data )
    {
      if ( data == null )
      {
        return new ResourceObjectMonetaryValueConverter( (ts_DataResourceObjectMonetaryValue)null );
      }
      if ( data.CurrentMonetaryValue == null )
      {
        return new EmptyConverter();
      }
      return new ResourceObjectMonetaryValueConverter( data.CurrentMonetaryValue );
    }

    /// <summary>
    /// Same split for CurrentDutyInsurance. This factory is reachable only through
    /// SubConverterFunctions, not through the table without insurances.
    /// </summary>
    private static IConverter GetCurrentDutyInsuranceConverter( [CanBeNull] ts_DataResourceObject data )
    {
      if ( data == null )
      {
        return new ResourceObjectInsuranceConverter( (ts_DataResourceObjectInsurance)null );
      }
      if ( data.CurrentDutyInsurance == null )
      {
        return new EmptyConverter();
      }
      return new ResourceObjectInsuranceConverter( data.CurrentDutyInsurance );
    }

    /// <summary>
    /// Same split for CurrentPrivateInsurance, and likewise absent from the table without
    /// insurances.
    /// </summary>
    private static IConverter GetCurrentPrivateInsuranceConverter( [CanBeNull] ts_DataResourceObject data )
    {
      if ( data == null )
      {
        return new ResourceObjectInsuranceConverter( (ts_DataResourceObjectInsurance)null );
      }
      if ( data.CurrentPrivateInsurance == null )
      {
        return new EmptyConverter();
      }
      return new ResourceObjectInsuranceConverter( data.CurrentPrivateInsurance );
    }

    [NotNull]
    private static IConverter GetResourceConverter( [CanBeNull] ts_DataResourceObject data )
    {
      // Unlike the other factories, this one never returns EmptyConverter. A missing Resource is
      // passed as null to ResourceConverter.
      return new ResourceConverter( data == null ? null : data.Resource );
    }

    /// <summary>
    /// A null resource object yields a condition converter built on null, while a present object
    /// without Condition yields EmptyConverter.
    /// </summary>
    private static IConverter GetResourceObjectConditionConverter( [CanBeNull] ts_DataResourceObject data )
    {
      if ( data == null )
      {
        return new ResourceObjectConditionConverter( null );
      }
      if ( data.Condition == null )
      {
        return new EmptyConverter();
      }
      return new ResourceObjectConditionConverter( data.Condition );
    }

    [NotNull]
    private static IConverter GetMiscellaneousResourceObjectConverter( [CanBeNull] ts_DataResourceObject resourceObject )
    {
      // Any object that is not a ts_DataMiscellaneousResourceObject reaches the converter as null.
      return new MiscellaneousResourceObjectConverter( resourceObject as ts_DataMiscellaneousResourceObject );
    }

    [NotNull]
    private static IConverter GetInstrumentResourceObjectConverter( [CanBeNull] ts_DataResourceObject resourceObject )
    {
      // Any object that is not a ts_DataInstrumentResourceObject reaches the converter as null.
      return new InstrumentResourceObjectConverter( resourceObject as ts_DataInstrumentResourceObject );
    }

    [NotNull]
    private static IConverter GetNoteResourceObjectConverter( [CanBeNull] ts_DataResourceObject resourceObject )
    {
      // Any object that is not a ts_DataNoteResourceObject reaches the converter as null.
      return new NoteResourceObjectConverter( resourceObject as ts_DataNoteResourceObject );
    }

    [NotNull]
    private static IConverter GetCaseResourceObjectConverter( [CanBeNull] ts_DataResourceObject resourceObject )
    {
      // A null input and a non-case subtype are handled differently. Only the null input gets a
      // CaseResourceObjectConverter, built on null, while a resource object of another subtype
      // gets EmptyConverter.
      if ( resourceObject == null )
      {
        return new CaseResourceObjectConverter( (ts_DataCaseResourceObject)null );
      }
      var caseResourceObject = resourceObject as ts_DataCaseResourceObject;
      if ( caseResourceObject == null )
      {
        return new EmptyConverter();
      }
      return new CaseResourceObjectConverter( caseResourceObject );
    }

    [NotNull]
    private static readonly Dictionary<string, IConverterField> FieldsLookup;

    [NotNull]
    private static readonly Dictionary<string, Func<ts_DataResourceObject, IConverter>> SubConverterFunctions;

    [NotNull]
    private static readonly Dictionary<string, Func<ts_DataResourceObject, IConverter>> SubConverterFunctionsWithoutInsurances;

    /// <summary>
    /// Holds the four direct sub-converter factories in the order the static constructor adds them.
    /// </summary>
    private static List<Func<ts_DataResourceObject, IConverter>> DirectSubConverterList;

    /// <summary>
    /// Set only by the first constructor; it is the only per-instance input to the SubConverter
    /// choice.
    /// </summary>
    private readonly bool m_excludeCurrentInsurances;
  }
}
