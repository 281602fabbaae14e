/*
 * XML-serialized general application settings: title text, a database colour stored as an int, the
 * cost-unit trigger behaviour, and whether cost units are created with the production id.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Management.Options
{
    [XmlRoot]
    public class GeneralSettings
    {
        public string ApplicationTitleText { get; set; }
        public int ApplicationDatabaseColor { get; set; }
        public CostUnitTriggerBehaviour KeepCostUnitNoUnique { get; set; }
        public bool CreateCostUnitWithProductionId { get; set; }
    }
}
