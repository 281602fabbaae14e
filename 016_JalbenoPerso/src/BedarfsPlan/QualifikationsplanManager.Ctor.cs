using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Perso.BedarfsPlan
{
    // The half of QualifikationsplanManager the first commit lacks: the constructor over persons and productions.
    public partial class QualifikationsplanManager
    {
        public QualifikationsplanManager(IndexedDataClassList<ts_DataPerson> personal, IndexedDataClassList<ts_DataProduction> stuecke)
        {
            m_personal = personal;
            m_stuecke = stuecke;
        }
    }
}
