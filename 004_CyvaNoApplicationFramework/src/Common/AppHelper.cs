using System;
using System.Resources;

namespace CyvaNo.ApplicationFramework.Common
{
    /// <summary>
    /// AppHelper Class
    /// </summary>
    public sealed class AppHelper
    {
        private AppHelper() { }

        /// <summary>
        /// Converts the given string value to a double without any
        /// exceptions.  If unable to convert it returns 0.
        /// </summary>
        /// <param name="s">string</param>
        /// <returns>double value</returns>
        public static double ConvertToDouble(string s)
        {
            double d = 0;
            try
            {
                d = Convert.ToDouble(s);
            }
            catch
            {
                // Format and overflow failures both yield 0, so callers cannot tell a failed parse
                // from a real zero.
                d = 0;
            }
            return d;
        }
    }//end of class

}//end of namespace
