/*
 * Specializes the generic dynamic list converter field for lists of contract converter models,
 * with ContractConverter as the converter type argument; all behaviour comes from the base class.
 */
namespace Jalbeno.Core.FieldConverter.ConverterFields.Contract;

using System;
using System.Collections.Generic;
using global::Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using global::Jalbeno.Core.FieldConverter.ConverterFields.Base;
using global::Jalbeno.Core.FieldConverter.Converter.Contract;
using global::Jalbeno.DataClasses.Dispo;
using global::Jalbeno.DataClasses.Personal;
using global::Jalbeno.Framework.Annotations;
using global::Jalbeno.Framework.Converter.Interfaces;


public class ContractsConverterField<TBaseData> : DynamicListConverterField<TBaseData, ContractConverterModel, ContractConverter>
{
    /// <summary>
    /// The data function is wrapped in a lambda before it reaches the base. The converter factory
    /// and the item-equality function, which compares a model with a string array, pass through
    /// unchanged.
    /// </summary>
    public ContractsConverterField([NotNull] string name, Func<TBaseData, List<ContractConverterModel>> getDataFunc, [NotNull] Func<TBaseData, IEnumerable<ContractConverterModel>, IConverter> getConverterFunction, [NotNull] Func<ContractConverterModel,string[],bool> equalsItemFunction) : base(name, a => getDataFunc(a), getConverterFunction, equalsItemFunction)
    {
    }
}
