/*
 * Exposes a user account under the "user." prefix through three name fields, and passes all other
 * lookups through to the contact data of the person linked to the account. The fields read
 * UserName, FullUserName and PureUsername. The unprefixed direct sub-converter wraps the linked
 * person in a ContactConverter. It can only be built over a single user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;

namespace Jalbeno.Core.FieldConverter.Converter.Contact
{
  public class UserConverter : ConverterBase<ts_DataUser>
  {
    /// <summary>
    /// All three fields share the username description, even though each reads a different
    /// property.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
                                                                               {
                                                                                 new DynamicConverterField<ts_DataUser>("username", Resources.UserConverter_UsernameDescription, (user, settings) => user.UserName),
                                                                                 new DynamicConverterField<ts_DataUser>("FullUserName", Resources.UserConverter_UsernameDescription, (user, settings) => user.FullUserName),
                                                                                 new DynamicConverterField<ts_DataUser>("PureUsername", Resources.UserConverter_UsernameDescription, (user, settings) => user.PureUsername),
                                                                               }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Static, because the lambda depends only on its argument and not on instance state.
    /// </summary>
    private static readonly List<Func<ts_DataUser, IConverter>> DirectSubConverterLookup = new List<Func<ts_DataUser, IConverter>>
                                                                                           {
                                                                                             a =>
                                                                                             {
                                                                                               // With no user, an empty ContactConverter keeps
                                                                                               // contact field names resolvable.
                                                                                               if (a == null) return new ContactConverter((ts_DataPerson)null);
                                                                                               // A user with no linked person yields an
                                                                                               // EmptyConverter built with "N/A" instead of a
                                                                                               // contact converter.
                                                                                               return a.PersObject == null ? new EmptyConverter("N/A") : new ContactConverter(a.PersObject) as IConverter;
                                                                                             },
                                                                                           };

    public UserConverter([CanBeNull] ts_DataUser data) : base(data) { }

    public override string FieldNamePrefix { get { return "user."; } }

    public override Dictionary<string, IConverterField> Fields { get { return FieldsLookup; } }
    protected override List<Func<ts_DataUser, IConverter>> DirectSubConverter { get { return DirectSubConverterLookup; } }
  }
}
