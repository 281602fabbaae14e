using System.Xml.Serialization;
using Jalbeno.Framework;
using Jalbeno.Perso.Localization;

namespace Jalbeno.Perso.FormulaSettings
{
}
