using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo.Role
{
    public class ts_DataRoleJobStep_C : ts_DataBase_C<ts_DataRoleJobStep>
    {
        public ts_DataRoleJobStep_C(TsDBA connection, int roleJobStepId) : base(connection, roleJobStepId) { }
    }
}
