/*
 * Attaches to a class the set of Jalbeno products it belongs to. AllowMultiple lets several
 * attributes list products, and Inherited = false keeps derived classes from picking them up.
 */
using System;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class JalbenoProductAttribute : Attribute
    {
        private JalbenoProduct[] m_products;

        public JalbenoProductAttribute(params JalbenoProduct[] products) { m_products = products; }

        public JalbenoProduct[] Products => m_products;
    }
}
