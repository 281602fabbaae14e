/*
 * Supplies the mail-merge converters for activity cast documents. GetConverters builds a fixed
 * converter under "CastDocumentData" and a DynamicConverter over ts_DataContract, registered under
 * "dynamic.", which combines one field with a table of named switches. Each call builds new lists
 * and converter objects, and Configure keeps no state, so calls need no set order.
 */
using System.Collections.Generic;
using Jalbeno.Core;
using Jalbeno.Core.Commands;
using Jalbeno.Core.MailMerge;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Dispo.Cast
{
    class ActivityCastMailMergeInfoProvider : IMailMergeInfoProvider, IConfigurable<string>
    {
        /// <summary>
        /// Returns two entries in this order: the fixed CastDocumentData converter first, then the
        /// dynamic converter, which is added only after its field list and switch table are built.
        /// </summary>
        public List<MailMergeInfoData> GetConverters()
        {
            var result = new List<MailMergeInfoData>
            {
                new MailMergeInfoData("CastDocumentData", new CastDocumentDataConverter()),

            };

            // The only field, "hascoverdate", ignores both lambda arguments and always resolves to
            // an empty string.
            var list =
                new List<Framework.Converter.Interfaces.IConverterField>
                    {
                        new Core.FieldConverter.ConverterFields.DynamicConverterField<ts_DataContract>("hascoverdate",
                            (c, s) => string.Empty),
                    };

            // Keys compare with OrdinalIgnoreCase, so "Actors" and "actors" find the same entry,
            // and the initializer throws ArgumentException if two keys match under that
            // comparison; a new key must differ from every existing one by more than letter case.
            // Values are factories, so each lookup that invokes one gets a new converter instance
            // instead of a shared one. All leadingteam, actors and collectives keys, with or
            // without a group suffix, use RoleCastOrNNGroupConverter; only castGroupedByWorkArea
            // and partsdata map elsewhere.
            var switches = new Dictionary<string, System.Func<Framework.Converter.Interfaces.IConverter>>(System.StringComparer.OrdinalIgnoreCase)
            {
                { "leadingteam:Soli", () => new RoleCastOrNNGroupConverter() },
                { "leadingteam:Gruppe1", () => new RoleCastOrNNGroupConverter() },
                { "leadingteam:Gruppe2", () => new RoleCastOrNNGroupConverter() },
                { "leadingteam:Gruppe3", () => new RoleCastOrNNGroupConverter() },
                { "leadingteam:Gruppe4", () => new RoleCastOrNNGroupConverter() },
                { "leadingteam:Gruppe5", () => new RoleCastOrNNGroupConverter() },
                { "leadingteam:Gruppe6", () => new RoleCastOrNNGroupConverter() },
                { "leadingteam:Orchester", () => new RoleCastOrNNGroupConverter() },
                { "leadingteam:Chor", () => new RoleCastOrNNGroupConverter() },
                { "leadingteam:Ballett", () => new RoleCastOrNNGroupConverter() },
                { "leadingteam:Statisterie", () => new RoleCastOrNNGroupConverter() },
                { "leadingteamgroupedbyrole:Soli", () => new RoleCastOrNNGroupConverter() },
                { "leadingteamgroupedbyrole:Gruppe1", () => new RoleCastOrNNGroupConverter() },
                { "leadingteamgroupedbyrole:Gruppe2", () => new RoleCastOrNNGroupConverter() },
                { "leadingteamgroupedbyrole:Gruppe3", () => new RoleCastOrNNGroupConverter() },
                { "leadingteamgroupedbyrole:Gruppe4", () => new RoleCastOrNNGroupConverter() },
                { "leadingteamgroupedbyrole:Gruppe5", () => new RoleCastOrNNGroupConverter() },
                { "leadingteamgroupedbyrole:Gruppe6", () => new RoleCastOrNNGroupConverter() },
                { "leadingteamgroupedbyrole:Orchester", () => new RoleCastOrNNGroupConverter() },
                { "leadingteamgroupedbyrole:Chor", () => new RoleCastOrNNGroupConverter() },
                { "leadingteamgroupedbyrole:Ballett", () => new RoleCastOrNNGroupConverter() },
                { "leadingteamgroupedbyrole:Statisterie", () => new RoleCastOrNNGroupConverter() },
                { "leadingteam", () => new RoleCastOrNNGroupConverter() },
                { "leadingteamgroupedbyrole", () => new RoleCastOrNNGroupConverter() },
                { "actors", () => new RoleCastOrNNGroupConverter() },
                { "actorsgroupedbyrole", () => new RoleCastOrNNGroupConverter() },
                { "collectives", () => new RoleCastOrNNGroupConverter() },
                { "collectivesgroupedbyrole", () => new RoleCastOrNNGroupConverter() },
                { "castGroupedByWorkArea", () => new CastWorkAreaGroupConverter() },
                { "partsdata", () => new CastDocumentDataConverter() },
            };

            result.Add(new MailMergeInfoData("dynamic.",
                new Core.FieldConverter.DynamicConverter<ts_DataContract>(fields: list, converterSwitch: switches)));

            return result;
        }

        /// <summary>
        /// The configuration string is accepted and ignored; nothing here reads or stores it.
        /// </summary>
        public void Configure(string configuration)
        {
        }
    }
}
