using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A work role a person has in the repertoire: of which kind, where and when last played (table WorkVersionRolesRepertoires).</summary>
    [ts_Table("WorkVersionRoleRepertoireId", "WorkVersionRolesRepertoires", "WorkVersionRolesRepertoire")]
    public class ts_DataWorkVersionRoleRepertoire : ts_DataBase
    {
        public int WorkVersionRoleRepertoireId => Get<int>("WorkVersionRoleRepertoireId");
        public int WorkVersionRoleId { get => Get<int>("WorkVersionRoleId"); set => Set("WorkVersionRoleId", value); }
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int RepertoireTypeId { get => Get<int>("RepertoireTypeId"); set => Set("RepertoireTypeId", value); }
        public int? TheaterId { get => Get<int?>("TheaterId"); set => Set("TheaterId", value); }
        public string LanguageCode { get => Get<string>("LanguageCode"); set => Set("LanguageCode", value); }
        public int? LastPerformanceYear { get => Get<int?>("LastPerformanceYear"); set => Set("LastPerformanceYear", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }

        public ts_DataWorkVersionRole WorkRole => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWorkVersionRole_C, ts_DataWorkVersionRole>(WorkVersionRoleId);
        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
        /// <summary>The theatre (a contact) the role was played at.</summary>
        public ts_DataPerson Theater => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(TheaterId);
        /// <summary>The repertoire category of the entry (named after its key column, as the callers do).</summary>
        public ts_DataRepertoireCategory RepertoireCategoryId => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRepertoireCategory_C, ts_DataRepertoireCategory>(RepertoireTypeId);
    }
}
