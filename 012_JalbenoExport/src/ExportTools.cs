using System;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.FieldConverter;

namespace Jalbeno.Export
{
    /// <summary>
    ///     Class that contains some static helper methods for the export plugins
    /// </summary>
    public static class ExportTools
    {
        /// <summary>
        ///     Determine whether the basic cast is assigned to a role of the production and takes place during the season
        /// </summary>
        /// <param name="basicCast">Basic cast that should be checked</param>
        /// <param name="productionId">Production id of the season</param>
        /// <param name="season">Season that contains the activity</param>
        /// <returns>True if the basic cast is assigned to this production and takes place during the season</returns>
        public static bool IsBasicCastOfProductionInSeason(ts_DataBasicCast basicCast, int productionId, ts_DataSeason season)
        {
            // The production check runs first so the season period is only compared for matching
            // roles.
            if (basicCast.Role.ProductionId != productionId)
                return false;
            return basicCast.Period.OverlapsWith(season.DatePeriod);
        }

        /// <summary>
        ///     Return the source strin with the replaced placeholder (e.g. timestamp)
        /// </summary>
        /// <param name="source">Source string</param>
        /// <returns>Resulting string</returns>
        public static string ReplacePlaceholder(string source)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(source))
                return source;

            var parser = new FieldParser();
            parser.OnToken += (sender, args) =>
            {
                // Only the timestamp field is replaced; other tokens are left to the parser's
                // default handling.
                if (args.Field.Name.EqualsIC("timestamp"))
                {
                    // use date time converter
                    var converter = new DynamicDateTimeConverterField<DateTime>(
                        "timestamp", string.Empty, time => time, "yyyyMMddHHmmss");
                    var converterSettings = new DynamicDateTimeConverterFieldSetting();
                    converterSettings.Configure();
                    // An optional format property overrides the default yyyyMMddHHmmss pattern.
                    converterSettings.Pattern = args.Field.Properties.GetOrDefault("format");
                    // Uses local time at the moment of the call, so names differ between runs.
                    var replacement = converter.GetValue(DateTime.Now, converterSettings, null);
                    args.Replacement = replacement;
                }
            };
            return parser.ParseString(source);
        }
    }
}
