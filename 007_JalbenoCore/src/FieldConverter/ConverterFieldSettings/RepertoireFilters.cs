using System;
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum CastFieldFilter
    {
        /// <summary>
        /// None = 0 is the default, so an unset filter removes nothing.
        /// </summary>
        None = 0,
        /// <summary>
        /// Die Aufzählungsplätze für Leporello-Listen werden ausgefiltert.
        /// </summary>
        Lepo,
        /// <summary>
        /// Die Aufzählungsplätze für Plakate werden ausgefiltert.
        /// </summary>
        Placard,
        /// <summary>The names newer callers use for the same choices.</summary>
        AllCast = None,
        MainCast = None,
        LeporelloCast = Lepo,
        PosterCast = Placard
    }

    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum CollectivesOrPersonsFilter
    {
        /// <summary>
        /// Both is 0 by position, so an unset value keeps collectives and persons.
        /// </summary>
        Both,
        Collectives,
        Persons
    }
}
