/*
 * Extension that returns an assembly's first attribute of the requested type, or
 * default(TAttributeType) when the assembly is null or declares none.
 */
using System.Reflection;

namespace Intel.SBA.Common.Extensions
{
    public static class ReflectionHelper
    {
        public static TAttributeType GetCustomAttribute<TAttributeType>(this Assembly assembly)
        {
            TAttributeType attributeInstance = default(TAttributeType);
            if(assembly != null)
            {
                object[] attributes = assembly.GetCustomAttributes(typeof(TAttributeType), false);
                if(attributes != null && attributes.Length > 0)
                {
                    // When several are declared, only the first element of the returned array is
                    // used.
                    attributeInstance = (TAttributeType)attributes[0];
                }
            }
            return attributeInstance;
        }
    }
}
