// Stand-in for StrangeIoC's InjectionBinding (not the library): a key bound to a type, a singleton or a value.
using System;
using strange.extensions.injector.api;

namespace strange.extensions.injector.impl
{
    public class InjectionBinding : IInjectionBinding
    {
        private InjectionBinder _owner;
        private InjectionBinding _displaced;
        private Type _type;
        private object _value;
        private bool _hasValue;
        private bool _valueInjected;
        private bool _singleton;
        private bool _building;

        internal InjectionBinding(InjectionBinder owner, Type key)
        {
            _owner = owner;
            this.key = key;
        }

        public Type key { get; }

        public object name { get; private set; }

        internal InjectionBinder Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        internal InjectionBinding Displaced
        {
            set { _displaced = value; }
        }

        public IInjectionBinding To<T>()
        {
            return To(typeof(T));
        }

        public IInjectionBinding To(Type type)
        {
            _type = type;
            return this;
        }

        public IInjectionBinding ToValue(object value)
        {
            _value = value;
            _hasValue = true;
            _valueInjected = false;
            return this;
        }

        public IInjectionBinding ToSingleton()
        {
            _singleton = true;
            return this;
        }

        public IInjectionBinding ToName(object name)
        {
            _owner.Remove(this);
            if (_displaced != null)
            {
                _owner.Put(_displaced);
                _displaced = null;
            }
            this.name = name;
            _owner.Put(this);
            return this;
        }

        public IInjectionBinding CrossContext()
        {
            _displaced = null;
            ICrossContextInjectionBinder crossCapable = _owner as ICrossContextInjectionBinder;
            InjectionBinder shared = crossCapable?.CrossContextBinder as InjectionBinder;
            if (shared != null && shared != _owner)
            {
                _owner.Remove(this);
                shared.Put(this);
            }
            return this;
        }

        internal object GetValue(InjectionBinder requester)
        {
            if (_hasValue)
            {
                // A bound value is always injected on its first request; StrangeIoC lets a value
                // binding skip that through ToInject(false), which this stub lacks.
                if (!_valueInjected && _value != null)
                {
                    _valueInjected = true;
                    requester.Inject(_value);
                }
                return _value;
            }
            // This stub throws as soon as the same binding is re-entered while building;
            // StrangeIoC's injector instead counts repeats of a binding and throws only past its
            // loop limit.
            if (_building)
            {
                throw new InjectionException("Circular dependency: " + key.FullName + " is needed while it is being built.");
            }
            _building = true;
            try
            {
                Action<object> keep = null;
                if (_singleton)
                {
                    keep = made =>
                    {
                        _value = made;
                        _hasValue = true;
                        _valueInjected = true;
                    };
                }
                return requester.Create(_type ?? key, null, keep);
            }
            finally
            {
                _building = false;
            }
        }
    }
}
