using System;

namespace MideRel.Utils
{
    public static class JBReflectionUtils
    {
        /// <summary>
        /// True when the type is, derives from or implements the base type.
        /// </summary>
        public static bool IsDerivingFrom(Type type, Type baseType)
        {
            return baseType.IsAssignableFrom(type);
        }
    }
}
