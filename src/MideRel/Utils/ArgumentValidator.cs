/*
 * Throws ArgumentNullException, named after the argument, when a reference-type argument is null.
 */
using System;

namespace MideRel.Utils
{
    public static class ArgumentValidator
    {
        public static void AssertNotNull<T>(T argument, string argumentName) where T : class
        {
            if (argument == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }
    }
}
