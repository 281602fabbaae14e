/*
 * Exposes five budget item properties, from Number to ChapterNumber, as named fields for
 * ConverterBase. The constructor builds the lookup table and Fields returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Budget;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
namespace Jalbeno.Core.FieldConverter.Converter.Payment;

public class BudgetItemConverter : ConverterBase<ts_DataBudgetItem>
{
    public BudgetItemConverter([CanBeNull] ts_DataBudgetItem budgetItem) : base(budgetItem)
    {
        // Every construction builds a new case-insensitive table and stores it in the static
        // m_fields. That replaces the table every other instance returns from Fields. Names must
        // stay unique when case is ignored, or ToDictionary throws.
        m_fields = new IConverterField[]
            {
                new DynamicConverterField<ts_DataBudgetItem>("number", (item, setting) => item.Number),
                new DynamicConverterField<ts_DataBudgetItem>("Description", (item, setting) => item.Description),
                new DynamicConverterField<ts_DataBudgetItem>("DescriptionEN", (item, setting) => item.DescriptionEN),
                new DynamicConverterField<ts_DataBudgetItem>("AccountGroup", (item, setting) => item.AccountGroup),
                new DynamicStringConverterField<ts_DataBudgetItem>("ChapterNumber", b => b.ChapterNumber),
            }
            .ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// This field is static, so all instances share one reference, last set by the most recent
    /// constructor call.
    /// </summary>
    private static Dictionary<string, IConverterField> m_fields;

    public override string FieldNamePrefix => "budgetitem.";

    public override Dictionary<string, IConverterField> Fields => m_fields;
}
