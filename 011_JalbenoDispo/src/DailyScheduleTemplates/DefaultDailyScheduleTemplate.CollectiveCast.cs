/*
 * Fills a CastConverterFieldSetting in code and turns it into the settings string the template
 * keeps for its collective cast field.
 */
using System;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter;
using ts_Module = Jalbeno.DataClasses.ts_Module;

namespace Jalbeno.Dispo.DailyScheduleTemplates
{
    public partial class DefaultDailyScheduleTemplate
    {
        /// <summary>
        /// Ensemble cast for performances and rehearsals: every role group that is neither soloist
        /// nor leading team, as "[short first name] [last name]" joined with ", ".
        /// </summary>
        private string GetCollectiveCastSettings()
        {
            var settings = new CastConverterFieldSetting();
            // Enum.GetValues yields every RoleTypeCategory, so a category later added to the enum
            // joins the ensemble unless it is excluded here.
            settings.XmlSetting.RoleGroups = GetRoleGroups(Enum.GetValues<RoleTypeCategory>().Where(c => c != RoleTypeCategory.Solist && c != RoleTypeCategory.Leading).ToArray());
            settings.XmlSetting.Modul = ts_Module.Performance;
            settings.Seperator = ", ";
            settings.ListSettings = new System.Collections.Generic.List<ConverterFieldContentSetting>()
            {
                new ConverterFieldContentSetting()
                {
                    // Order puts the short first name before the last name, and the trailing space
                    // in the first format separates them: "[Value] " then "[Value]" gives "Max
                    // Muster".
                    Order = 1,
                    OutputFormat = "[Value] ",
                    OutputPath = "person.firstNameShort"
                },
                new ConverterFieldContentSetting()
                {
                    Order = 2,
                    OutputFormat = "[Value]",
                    OutputPath = "person.lastName"
                }
            };

            // Passing the type makes the serializer write the object as a
            // CastConverterFieldSetting.
            return m_converterFieldSettingsSerializerService.GetSettingsString(settings, typeof(CastConverterFieldSetting));
        }
    }
}
