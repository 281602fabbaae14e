using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Security
{
    public static class UserLicenseExtensions
    {
        /// <summary>How many of the assigned licences are view (read-only) licences and how many full ones.</summary>
        public static (int viewLicenseCount, int fullLicenseCount) CountLicenses(this IEnumerable<ts_DataUserLicense> licenses)
        {
            var list = licenses.ToList();
            var view = list.Count(l => l.LicenseType == JalbenoLicenseType.ReadOnly);
            return (view, list.Count - view);
        }
    }
}
