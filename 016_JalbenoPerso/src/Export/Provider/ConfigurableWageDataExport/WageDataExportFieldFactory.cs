/*
 * Offers a fixed set of nine wage-data export fields to the base factory, from which field
 * configurations are matched. A new field class needs an entry in this array before this factory
 * offers it, and the array order is the order FindAvailableFields reports.
 */
using System.Collections.Generic;
using Jalbeno.Core.Export;
using Jalbeno.Perso.Export.BSO;
using Jalbeno.Perso.Export.Provider.ConfigurableWageDataExport.ExportFields;

namespace Jalbeno.Perso.Export.Provider.ConfigurableWageDataExport
{
    public class WageDataExportFieldFactory : ExportFieldFactoryBase<BsoLohnartDaten>
    {
        protected override IEnumerable<IExportField<BsoLohnartDaten>> FindAvailableFields()
        {
            return new IExportField<BsoLohnartDaten>[]
                {
                new PersonnelNumberField(),
                new InfoTypeField(),
                new WageTypeField(),
                new ValidityPeriodField(),
                new AmountField(),
                new NumHoursField(),
                new AmountOrNumHoursField(),
		            new CostCenterNumberField(),
                new PersonNameField(),
		        };
        }
    }
    
}
