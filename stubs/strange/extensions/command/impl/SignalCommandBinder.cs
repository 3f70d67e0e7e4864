// Stand-in for StrangeIoC's SignalCommandBinder (not the library): a signal's dispatch builds its commands through the injector, giving them the signal's arguments by type.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.impl
{
    public class SignalCommandBinder : ICommandBinder
    {
        private readonly Dictionary<object, Entry> _entries = new Dictionary<object, Entry>();

        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        public ICommandBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        public ICommandBinding Bind(object key)
        {
            Type signalType = key as Type;
            if (signalType == null || !typeof(BaseSignal).IsAssignableFrom(signalType))
            {
                throw new ArgumentException("SignalCommandBinder binds commands to signal types; " + key + " is not one.");
            }
            Entry entry;
            if (_entries.TryGetValue(key, out entry))
            {
                return entry.Binding;
            }
            if (injectionBinder.GetBinding(signalType) == null)
            {
                injectionBinder.Bind(signalType).ToSingleton();
            }
            entry = new Entry();
            entry.Binding = new CommandBinding();
            entry.Signal = (BaseSignal)injectionBinder.GetInstance(signalType);
            entry.Listener = args => OnDispatch(key, entry, args);
            entry.Signal.AddListener(entry.Listener);
            _entries[key] = entry;
            return entry.Binding;
        }

        public void Unbind(object key)
        {
            Entry entry;
            if (_entries.TryGetValue(key, out entry))
            {
                entry.Signal.RemoveListener(entry.Listener);
                _entries.Remove(key);
            }
        }

        public void UnbindAll()
        {
            foreach (object key in new List<object>(_entries.Keys))
            {
                Unbind(key);
            }
        }

        private void OnDispatch(object key, Entry entry, object[] args)
        {
            if (entry.Binding.IsOnce)
            {
                Unbind(key);
            }
            List<Type> types = entry.Signal.GetTypes();
            Dictionary<Type, object> given = new Dictionary<Type, object>();
            for (int i = 0; i < types.Count && i < args.Length; i++)
            {
                // When a signal has two arguments of one type, this stub keeps only the first and
                // silently drops the second, and it passes a null argument on unchanged;
                // StrangeIoC instead throws a SignalException in both cases.
                if (!given.ContainsKey(types[i]))
                {
                    given[types[i]] = args[i];
                }
            }
            List<Type> commands = new List<Type>(entry.Binding.Commands);
            if (entry.Binding.IsSequence)
            {
                RunFrom(commands, 0, given);
                return;
            }
            foreach (Type commandType in commands)
            {
                Make(commandType, given).Run(stopped => { });
            }
        }

        private void RunFrom(List<Type> commands, int index, Dictionary<Type, object> given)
        {
            if (index >= commands.Count)
            {
                return;
            }
            Make(commands[index], given).Run(stopped =>
            {
                if (!stopped)
                {
                    RunFrom(commands, index + 1, given);
                }
            });
        }

        private Command Make(Type commandType, Dictionary<Type, object> given)
        {
            Command command = ((InjectionBinder)injectionBinder).Create(commandType, given) as Command;
            if (command == null)
            {
                throw new InvalidOperationException(commandType.FullName + " is bound as a command but does not derive from Command.");
            }
            return command;
        }

        private class Entry
        {
            public CommandBinding Binding;
            public BaseSignal Signal;
            public Action<object[]> Listener;
        }
    }
}
