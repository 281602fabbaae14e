/*
 * Defines five CSV column layouts for the BuehnenJahrbuch export: departments, forms,
 * subdivisions, functions, and the person-to-function assignments read from contracts. Each
 * builder subclasses CsvDataBuilder<T> and overrides InitializeFunctions to return an array that
 * pairs each header name with a function reading a value from one record. The id columns tie the
 * layouts together: forms carry DepartmentId, subdivisions carry FormId, functions carry
 * SubdivisionId and contract rows carry FunctionId. Every layout ends with the same LastModifiedOn
 * and LastModifiedBy pair, formatted through GetInvariantLongDate and GetUserName.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_2
{
    /// <summary>
    /// Column layout for department records, the top level of the chain; no parent id column
    /// appears in this row, only the department's own id.
    /// </summary>
    public class BuehnenJahrbuchDepartmentDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchDepartment>
    {
        /// <summary>
        /// Builds a new array on each call. The lambdas capture nothing and only read the record
        /// passed to them when invoked, so rows share no state.
        /// </summary>
        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchDepartment, Object>>[] InitializeFunctions()
        {
            // Pairs are listed in header order. Reordering or inserting entries changes the
            // sequence of pairs the base class receives. The last two entries convert the
            // modification timestamp into invariant long-date text and the modifying user into a
            // name.
            return new Tuple<string, Func<ts_DataBuehnenJahrbuchDepartment, Object>>[]
                   {
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchDepartment, Object>>(
                                                    "DepartmentId",
                                                    (data) => data.DepartmentId),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchDepartment, Object>>(
                                                    "Name",
                                                    (data) => data.Name),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchDepartment, Object>>(
                                                    "Sort",
                                                    (data) => data.Sort),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchDepartment, Object>>(
                                                    "LastModifiedOn",
                                                    (data) => data.LastModified.GetInvariantLongDate()),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchDepartment, Object>>(
                                                    "LastModifiedBy",
                                                    (data) => data.UserModified.GetUserName())
                   };
        }
    }

    /// <summary>
    /// Column layout for form records, each pointing at its department through DepartmentId.
    /// </summary>
    public class BuehnenJahrbuchFormDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchForm>
    {
        /// <summary>
        /// Returns seven pairs, two more than the department layout, adding DepartmentId and
        /// DisplayName.
        /// </summary>
        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchForm, Object>>[] InitializeFunctions()
        {
            // The Sort header is filled from OrderIndex, not from a property named Sort. Renaming
            // either side must keep this mapping so the column keeps its header.
            return new Tuple<string, Func<ts_DataBuehnenJahrbuchForm, Object>>[]
                   {
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchForm, Object>>(
                                                    "FormId",
                                                    (data) => data.FormId),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchForm, Object>>(
                                                    "DepartmentId",
                                                    (data) => data.DepartmentId),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchForm, Object>>(
                                                    "Name",
                                                    (data) => data.Name),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchForm, Object>>(
                                                    "Sort",
                                                    (data) => data.OrderIndex),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchForm, Object>>(
                                                    "DisplayName",
                                                    (data) => data.DisplayName),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchForm, Object>>(
                                                    "LastModifiedOn",
                                                    (data) => data.LastModified.GetInvariantLongDate()),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchForm, Object>>(
                                                    "LastModifiedBy",
                                                    (data) => data.UserModified.GetUserName())
                   };
        }
    }

    /// <summary>
    /// Column layout for function records, each linked to a subdivision through SubdivisionId.
    /// </summary>
    public class BuehnenJahrbuchFunctionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchFunction>
    {
        /// <summary>
        /// Seven pairs. SortByGender is the only boolean column in this file, and it goes through
        /// ConvertBoolToString instead of being returned as a raw bool.
        /// </summary>
        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchFunction, Object>>[] InitializeFunctions()
        {
            // Apart from the two modification columns, each header here matches the name of the
            // property it reads.
            return new Tuple<string, Func<ts_DataBuehnenJahrbuchFunction, Object>>[]
                   {
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchFunction, Object>>(
                                                    "FunctionId",
                                                    (data) => data.FunctionId),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchFunction, Object>>(
                                                    "SubdivisionId",
                                                    (data) => data.SubdivisionId),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchFunction, Object>>(
                                                    "Name",
                                                    (data) => data.Name),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchFunction, Object>>(
                                                    "Sort",
                                                    (data) => data.Sort),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchFunction, Object>>(
                                                    "SortByGender",
                                                    (data) => data.SortByGender.ConvertBoolToString()),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchFunction, Object>>(
                                                    "LastModifiedOn",
                                                    (data) => data.LastModified.GetInvariantLongDate()),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchFunction, Object>>(
                                                    "LastModifiedBy",
                                                    (data) => data.UserModified.GetUserName())
                   };
        }
    }

    /// <summary>
    /// Unlike the other builders in this file, this one reads ts_DataContract, so each exported row
    /// is one contract record carrying a PersonId and the function id stored on that contract.
    /// </summary>
    public class BuehnenJahrbuchPersonsFunctionsDataBuilder : CsvDataBuilder<ts_DataContract>
    {
        /// <summary>
        /// Six pairs. The headers FunctionId, Sort and PositionDescription are filled from
        /// BJBAufgabeNr, BJBSort and BJBGenPos, so the CSV names differ from the contract's
        /// property names.
        /// </summary>
        protected override Tuple<string, Func<ts_DataContract, Object>>[] InitializeFunctions()
        {
            // FunctionId uses the same header as the id column of the function layout, so rows
            // from the two exports can be matched on that value.
            return new Tuple<string, Func<ts_DataContract, Object>>[]
                   {
                       Tuple.Create<String, Func<ts_DataContract, Object>>(
                                                    "PersonId",
                                                    (data) => data.PersonId),
                       Tuple.Create<String, Func<ts_DataContract, Object>>(
                                                    "FunctionId",
                                                    (data) => data.BJBAufgabeNr),
                       Tuple.Create<String, Func<ts_DataContract, Object>>(
                                                    "Sort",
                                                    (data) => data.BJBSort),
                       Tuple.Create<String, Func<ts_DataContract, Object>>(
                                                    "PositionDescription",
                                                    (data) => data.BJBGenPos),
                       Tuple.Create<String, Func<ts_DataContract, Object>>(
                                                    "LastModifiedOn",
                                                    (data) => data.LastModified.GetInvariantLongDate()),
                       Tuple.Create<String, Func<ts_DataContract, Object>>(
                                                    "LastModifiedBy",
                                                    (data) => data.UserModified.GetUserName())
                   };
        }
    }

    /// <summary>
    /// Column layout for subdivisions, which sit between forms and functions: they carry FormId,
    /// and function rows carry SubdivisionId.
    /// </summary>
    public class BuehnenJahrbuchSubdivisionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchSubdivision>
    {
        /// <summary>
        /// Seven pairs. DisplayNumber is emitted as the raw property value with no conversion.
        /// </summary>
        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>[] InitializeFunctions()
        {
            // Apart from the last two, the values are returned as Object without conversion, so
            // their text form depends on how the base class turns objects into fields.
            return new Tuple<string, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>[]
                   {
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>(
                                                    "SubdivisionId",
                                                    (data) => data.SubdivisionId),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>(
                                                    "FormId",
                                                    (data) => data.FormId),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>(
                                                    "Name",
                                                    (data) => data.Name),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>(
                                                    "Sort",
                                                    (data) => data.Sort),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>(
                                                    "DisplayNumber",
                                                    (data) => data.DisplayNumber),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>(
                                                    "LastModifiedOn",
                                                    (data) => data.LastModified.GetInvariantLongDate()),
                       Tuple.Create<String, Func<ts_DataBuehnenJahrbuchSubdivision, Object>>(
                                                    "LastModifiedBy",
                                                    (data) => data.UserModified.GetUserName())
                   };
        }
    }
}
