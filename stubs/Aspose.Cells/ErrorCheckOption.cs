// Stand-in for Aspose.Cells.ErrorCheckOption (paid library, not served): which error checks a sheet shows.
using System.Collections.Generic;

namespace Aspose.Cells
{
    public class ErrorCheckOption
    {
        private readonly Dictionary<ErrorCheckType, bool> m_checks = new Dictionary<ErrorCheckType, bool>();
        public void SetErrorCheck(ErrorCheckType errorCheckType, bool isCheck) => m_checks[errorCheckType] = isCheck;
    }
}
