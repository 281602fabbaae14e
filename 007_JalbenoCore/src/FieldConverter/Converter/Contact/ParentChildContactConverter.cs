/*
 * Exposes a parent-child relation between two persons: its note text as the field
 * "ParentChildNote", and the persons it links as contact sub-converters. Which person is the
 * direct contact and which is "OtherContact." is left to the two delegates passed in.
 * "ReceivingContactPerson." reads the relation's own ContactPerson instead. Both constructors
 * build the same lookups, one for a single relation and one for a sequence, so a change to one
 * must be mirrored in the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;

namespace Jalbeno.Core.FieldConverter.Converter.Contact
{
  public class ParentChildContactConverter : ConverterBase<ts_DataPersonChild>
  {
    /// <summary>
    /// Chooses the person whose contact fields are read without a prefix.
    /// </summary>
    private readonly Func<ts_DataPersonChild, ts_DataPerson> m_getPersonFunc;
    /// <summary>
    /// Chooses the person behind "OtherContact."; it may be null, in which case that prefix yields
    /// an EmptyConverter.
    /// </summary>
    private readonly Func<ts_DataPersonChild, ts_DataPerson> m_getOtherPersonFunc;

    /// <summary>
    /// The note field reads the relation's Function value and ignores the settings argument.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
      {
          new DynamicConverterField<ts_DataPersonChild>("ParentChildNote", Resources.ParentChildContactConverter_ParentChildNote_Description, (data, sett) => data.Function)
      }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

    private readonly List<Func<ts_DataPersonChild, IConverter>> m_directSubConverterList;
    private Dictionary<string, Func<ts_DataPersonChild, IConverter>> m_subConverterLookup;

    public ParentChildContactConverter([CanBeNull] ts_DataPersonChild data, Func<ts_DataPersonChild, ts_DataPerson> getPersonFunc, Func<ts_DataPersonChild, ts_DataPerson> getOtherPersonFunc)
    : base(data)
    {
      m_getPersonFunc = getPersonFunc;
      m_getOtherPersonFunc = getOtherPersonFunc;

      // The lookups are instance fields rather than static ones because they close over the
      // delegates given to this instance.
      m_directSubConverterList = new List<Func<ts_DataPersonChild, IConverter>>
                                   {
                                     parentChild =>
                                     {
                                       // With no current relation, an empty ContactConverter is
                                       // returned so that contact field names still resolve.
                                       if (parentChild == null) return new ContactConverter((ts_DataPerson)null);
                                       // A relation whose chosen person is null yields an
                                       // EmptyConverter instead of a contact converter; the
                                       // delegate is invoked twice here, once for the check and
                                       // once to build the converter.
                                       return m_getPersonFunc(parentChild) == null ? new EmptyConverter() : new ContactConverter(m_getPersonFunc(parentChild)) as IConverter;
                                     },
                                   };
      m_subConverterLookup = new Dictionary<string, Func<ts_DataPersonChild, IConverter>>(StringComparer.OrdinalIgnoreCase)
                               {
                                 { "OtherContact.", GetOtherContactConverter },
                                 { "ReceivingContactPerson.", GetReceivingContactPersonConverter },
                               };
    }

    /// <summary>
    /// Same set-up as the single-item constructor, over a sequence of relations.
    /// </summary>
    public ParentChildContactConverter(IEnumerable<ts_DataPersonChild> data, Func<ts_DataPersonChild, ts_DataPerson> getPersonFunc, Func<ts_DataPersonChild, ts_DataPerson> getOtherPersonFunc)
    : base(data)
    {
      m_getPersonFunc = getPersonFunc;
      m_getOtherPersonFunc = getOtherPersonFunc;

      m_directSubConverterList = new List<Func<ts_DataPersonChild, IConverter>>
                                   {
                                     parentChild =>
                                     {
                                       if (parentChild == null) return new ContactConverter((ts_DataPerson)null);
                                       return m_getPersonFunc(parentChild) == null ? new EmptyConverter() : new ContactConverter(m_getPersonFunc(parentChild)) as IConverter;
                                     },
                                   };
      m_subConverterLookup = new Dictionary<string, Func<ts_DataPersonChild, IConverter>>(StringComparer.OrdinalIgnoreCase)
                               {
                                 { "OtherContact.", GetOtherContactConverter },
                                 { "ReceivingContactPerson.", GetReceivingContactPersonConverter },
                               };
    }

    /// <summary>
    /// Reads the receiving contact person straight from the relation, with no delegate involved.
    /// </summary>
    private IConverter GetReceivingContactPersonConverter(ts_DataPersonChild arg)
    {
      if (arg == null) return new ContactConverter((ts_DataPerson)null);
      return arg.ContactPerson == null ? new EmptyConverter() : new ContactConverter(arg.ContactPerson);
    }

    /// <summary>
    /// The three outcomes are an empty ContactConverter for no relation, an EmptyConverter when no
    /// delegate was given, and otherwise a ContactConverter over whatever the delegate returns,
    /// which may be null.
    /// </summary>
    private IConverter GetOtherContactConverter(ts_DataPersonChild relation)
    {
      if (relation == null) return new ContactConverter((ts_DataPerson)null);
      if (m_getOtherPersonFunc == null) return new EmptyConverter();
      return new ContactConverter(m_getOtherPersonFunc(relation));
    }

    public override string FieldNamePrefix { get { return "ParentChildContact."; } }

    public override Dictionary<string, IConverterField> Fields { get { return FieldsLookup; } }
    protected override List<Func<ts_DataPersonChild, IConverter>> DirectSubConverter { get { return m_directSubConverterList; } }
    public override Dictionary<string, Func<ts_DataPersonChild, IConverter>> SubConverter { get { return m_subConverterLookup; } }
  }
}
