// Stand-in for StrangeIoC's CommandBinding (not the library): the command types of one signal, in order, with sequence and once flags.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;

namespace strange.extensions.command.impl
{
    public class CommandBinding : ICommandBinding
    {
        internal readonly List<Type> Commands = new List<Type>();

        internal bool IsSequence { get; private set; }

        internal bool IsOnce { get; private set; }

        public ICommandBinding To<T>()
        {
            return To(typeof(T));
        }

        public ICommandBinding To(Type commandType)
        {
            Commands.Add(commandType);
            return this;
        }

        public ICommandBinding InSequence()
        {
            IsSequence = true;
            return this;
        }

        public ICommandBinding Once()
        {
            IsOnce = true;
            return this;
        }
    }
}
