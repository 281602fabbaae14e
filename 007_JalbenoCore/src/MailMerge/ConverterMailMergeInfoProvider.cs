/*
 * Builds a one-entry list of mail-merge data from a converter type whose name is given as
 * configuration. Configure stores the type name, and GetConverters resolves it by reflection. It
 * then picks a constructor that accepts the base class's first generic type argument, invokes it,
 * and wraps the resulting converter with its FieldNamePrefix as the title. A name that does not
 * resolve, or a type without such a constructor, gives null rather than an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.MailMerge
{
    /// <summary>
    ///     Stellt eine Liste an <see cref="MailMergeInfoData" /> der angegebenen Konverter zur Verfügung.
    ///     Der Konverter muss eine Konstruktor von <see cref="IConverter" /> haben.
    /// </summary>
    public class ConverterMailMergeInfoProvider : IMailMergeInfoProvider, Core.Commands.IConfigurable<string>
    {
        /// <summary>
        /// Set only by Configure and read by GetConverters through Type.GetType, so Configure must
        /// run first or the lookup sees null.
        /// </summary>
        private string m_converterTypeName;

        /// <inheritdoc cref="IMailMergeInfoProvider.GetConverters" />
        public List<MailMergeInfoData> GetConverters()
        {
            return CreateConverter();
        }

        private List<MailMergeInfoData> CreateConverter()
        {
            var converterType = Type.GetType(m_converterTypeName);

            if (converterType == null) return null;

            // The converter's base class must be a closed generic type, and its first type
            // argument is the parameter type searched for below.
            var converterGenerictype = converterType.BaseType.GenericTypeArguments[0];

            // Takes the first constructor that has that type anywhere in its parameter list, not
            // necessarily as the first parameter.
            var converterConstructorInfo = converterType.GetConstructors()
                .Where(n => n.GetParameters().Select(nm => nm.ParameterType).Contains(converterGenerictype))
                .FirstOrDefault();

            if (converterConstructorInfo == null) return null;

            var parameters = converterConstructorInfo.GetParameters();
            var values = new object[parameters.Length];

            for (var i = 0; i > parameters.Length; i++) values[i] = GetDefault(parameters[i].ParameterType);

            var mailMergeInfoDatas = new List<MailMergeInfoData>();

            var converter = (IConverter)converterConstructorInfo.Invoke(values);
            mailMergeInfoDatas.Add(new MailMergeInfoData(converter.FieldNamePrefix, converter));

            return mailMergeInfoDatas;
        }

        private static object GetDefault(Type type)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        /// <inheritdoc cref="Core.Commands.IConfigurable{TConfiguration}.Configure" />
        public void Configure(string configuration)
        {
            m_converterTypeName = configuration;
        }
    }
}
