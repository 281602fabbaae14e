/*
 * Maps ts_DataRoleType records to five CSV columns: the id, the name, a type id and the last
 * modification date and user. Header names differ from property names, so the RoleTypeId property
 * feeds the RoleCategoryId column.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_4
{
    public class RoleCategoryDataBuilder : CsvDataBuilder<ts_DataRoleType>
    {
        override protected Tuple<String, Func<ts_DataRoleType, Object>>[] InitializeFunctions()
        {
            // The TypeId column reads RoleTypeCategoryId, not RoleTypeId. Name goes through
            // ConvertLineBreaks, while both ids are written as read.
            return new[]
            {
                // G1
                new Tuple<String, Func<ts_DataRoleType, object>>("RoleCategoryId",
                    data => data.RoleTypeId),
           
                // G2
                new Tuple<String, Func<ts_DataRoleType, object>>("Name",
                    data => ExportHelper.ConvertLineBreaks(data.Name)),

                // G3
                new Tuple<String, Func<ts_DataRoleType, object>>("TypeId",
                    data => data.RoleTypeCategoryId),
     
                // G4
                new Tuple<String, Func<ts_DataRoleType, object>>("LastModifiedOn",
                    production => ExportHelper.GetInvariantLongDate(production.LastModified)),
                
                // G5
                new Tuple<String, Func<ts_DataRoleType, object>>("LastModifiedBy",
                    production => ExportHelper.GetUserName(production.UserModified)),
            };
        }
    }

}
