using System.Linq;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>A product licence assigned to a user or a user group (table UserLicenses).</summary>
    [ts_Table("UserLicenseId", "UserLicenses", "UserLicense")]
    public class ts_DataUserLicense : ts_DataBase
    {
        public int UserLicenseId => Get<int>("UserLicenseId");
        public int UserId { get => Get<int>("UserId"); set => Set("UserId", value); }
        public JalbenoProduct Product { get => Get<JalbenoProduct>("Product"); set => Set("Product", value); }
        public JalbenoLicenseType LicenseType { get => Get<JalbenoLicenseType>("LicenseType"); set => Set("LicenseType", value); }

        private ts_DataUser m_user;

        /// <summary>The user (or group) holding the licence; read once from UserId.</summary>
        public ts_DataUser User
        {
            get => m_user != null && m_user.UserID == UserId ? m_user : m_user = new ts_DataUser_C(Connection ?? Global.ts_evt.aktConnection, UserId).FirstOrDefault();
            set { m_user = value; UserId = value.UserID; }
        }

        public override string ToString() => $"{Product} ({LicenseType})";
    }
}
