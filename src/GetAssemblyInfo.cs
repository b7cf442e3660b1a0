using System;
using System.Reflection;

namespace WebTV
{
    /// <summary>
    /// Company and product from the assembly's attributes. Settings builds its registry key and the
    /// Run entry's name from them.
    /// </summary>
    static class GetAssemblyInfo
    {
        #region Properties

        public static string AssemblyCompany
        {
            get
            {
                return (((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(typeof(GetAssemblyInfo).Assembly, typeof(AssemblyCompanyAttribute))).Company);
            }
        }

        public static string AssemblyProduct
        {
            get
            {
                return (((AssemblyProductAttribute)Attribute.GetCustomAttribute(typeof(GetAssemblyInfo).Assembly, typeof(AssemblyProductAttribute))).Product);
            }
        }

        #endregion
    }
}
