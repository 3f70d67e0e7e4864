// Stand-in for StrangeIoC's ICommandBinding (not the library): the commands bound to one trigger and how they run.
using System;

namespace strange.extensions.command.api
{
    public interface ICommandBinding
    {
        ICommandBinding To<T>();

        ICommandBinding To(Type commandType);

        ICommandBinding InSequence();

        ICommandBinding Once();
    }
}
