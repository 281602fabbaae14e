/*
 * Holds one process-wide design-mode flag, which reads true until some caller sets it to false.
 */
namespace Jalbeno.Core
{
    public static class DesignUtilities
    {
        private static bool m_inDesignMode = true;

        public static bool InDesignMode
        {
            get
            {
                return m_inDesignMode;
            }
            set
            {
                m_inDesignMode = value;
            }
        }
    }
}
