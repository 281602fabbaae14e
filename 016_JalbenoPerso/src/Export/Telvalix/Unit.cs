/*
 * Stunden is 1 and TageBetrag follows implicitly as 2, so no member has the value 0.
 */
using Jalbeno.Core.Services;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Export.Telvalix
{
	public enum Unit
    {
        Stunden = 1,
        TageBetrag
    }
}
