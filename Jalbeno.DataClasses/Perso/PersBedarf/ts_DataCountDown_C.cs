using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso.PersBedarf
{
    public class ts_DataCountDown_C : ts_DataBase_C<ts_DataCountDown>
    {
        public ts_DataCountDown_C(TsDBA connection) : base(connection) { }
        public ts_DataCountDown_C(TsDBA connection, int countDownId) : base(connection, countDownId) { }
    }
}
