/*
 * Exposes a production partner's note as a field and hands the "person." prefix to a
 * ContactConverter built on the partner's Person. Fields under that prefix are therefore resolved
 * by the contact converter. Both lookup tables are static and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Production;

public class ProductionPartnerConverter : ConverterBase<ts_DataProductionPartner>
{
    private static readonly Dictionary<string, IConverterField> FieldsLookup =
        new IConverterField[]
        {
            new DynamicStringConverterField<ts_DataProductionPartner>("note", c => c.Note)
        }.ToDictionary(c => c.Name, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Unlike the field table, this dictionary uses the default comparer, so "person." matches only
    /// in exactly that casing.
    /// </summary>
    private static readonly Dictionary<string, Func<ts_DataProductionPartner, IConverter>> SubConverterLookup = new()
    {
        { "person.", GetPersonConverter }
    };


    /// <summary>
    /// A null partner still gets a ContactConverter. Casting null to ts_DataPerson selects the
    /// constructor overload that takes a single person, the same overload the partner.Person call
    /// uses.
    /// </summary>
    private static IConverter GetPersonConverter(ts_DataProductionPartner partner)  => 
        partner == null ? new ContactConverter((ts_DataPerson)null) : new ContactConverter(partner.Person);
                                                                                
    public ProductionPartnerConverter([CanBeNull] ts_DataProductionPartner data) : base(data)
    {
    }

    public ProductionPartnerConverter([CanBeNull] IList<ts_DataProductionPartner> data) : base(data)
    {
    }

    public ProductionPartnerConverter([CanBeNull] IEnumerable<ts_DataProductionPartner> data) : base(data)
    {
    }

    /// <summary>
    /// This prefix is what ConverterBase receives from the FieldNamePrefix override.
    /// </summary>
    public override string FieldNamePrefix => "partner.";

    public override Dictionary<string, IConverterField> Fields => FieldsLookup;

    public override Dictionary<string, Func<ts_DataProductionPartner, IConverter>> SubConverter => SubConverterLookup;
}
