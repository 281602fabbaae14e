using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core {
    /// <summary>
    /// IColorGetter should be implemented by a form or user control that needs to collect Colors
    /// within a larger form. If implemented, the control should provide its Colors.
    /// </summary>
     [PublicAPI]
    public interface IColorGetter {
      BackAndForeColor Colors { get; }
      /// <summary>
      /// This is a plain EventHandler, so the arguments carry no colours. Handlers must read
      /// Colors.
      /// </summary>
      event System.EventHandler ColorsCopied; 

    }
}
