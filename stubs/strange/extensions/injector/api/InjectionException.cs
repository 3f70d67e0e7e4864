// Stand-in for StrangeIoC's InjectionException (not the library): thrown when a binding cannot give an instance.
using System;

namespace strange.extensions.injector.api
{
    public class InjectionException : Exception
    {
        public InjectionException(string message)
            : base(message)
        {
        }
    }
}
