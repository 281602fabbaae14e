using System;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Matrix;

namespace Jalbeno.Perso.EinsatzPlan
{
    // The half of DienstplanSpalte the first commit lacks: its constructor.
    public partial class DienstplanSpalte
    {
        public DienstplanSpalte(MatrixplanColumn<ts_DataContract, DateTime, DutyDay> column)
        {
            m_column = column;
        }
    }
}
