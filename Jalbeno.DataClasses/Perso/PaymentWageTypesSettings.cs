using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The wage types of a report column's payout bands (RapportColumns.PaymentWageTypesSetting, XML).</summary>
    public class PaymentWageTypesSettings
    {
        public List<WageTypePaymentSetting> Settings { get; set; } = new List<WageTypePaymentSetting>();
    }
}
