// Stand-in for StrangeIoC's InjectionBinder (not the library): bindings by type and name, constructor and [Inject] member injection, [PostConstruct].
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.extensions.injector.api;

namespace strange.extensions.injector.impl
{
    public class InjectionBinder : IInjectionBinder
    {
        private const BindingFlags DeclaredMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, InjectionPoints> _pointsCache = new Dictionary<Type, InjectionPoints>();

        private readonly Dictionary<(Type, object), InjectionBinding> _bindings = new Dictionary<(Type, object), InjectionBinding>();

        public IInjectionBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        public IInjectionBinding Bind(Type key)
        {
            InjectionBinding binding = new InjectionBinding(this, key);
            binding.Displaced = Put(binding);
            return binding;
        }

        public void Unbind<T>()
        {
            Unbind(typeof(T));
        }

        public virtual void Unbind(Type key, object name = null)
        {
            _bindings.Remove((key, name));
        }

        public IInjectionBinding GetBinding<T>()
        {
            return GetBinding(typeof(T));
        }

        public virtual IInjectionBinding GetBinding(Type key, object name = null)
        {
            InjectionBinding binding;
            return _bindings.TryGetValue((key, name), out binding) ? binding : null;
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T));
        }

        public T GetInstance<T>(object name)
        {
            return (T)GetInstance(typeof(T), name);
        }

        public object GetInstance(Type key, object name = null)
        {
            return Resolve(key, name, null, null);
        }

        public void Inject(object target)
        {
            Inject(target, null);
        }

        internal InjectionBinding Put(InjectionBinding binding)
        {
            InjectionBinding previous;
            _bindings.TryGetValue((binding.key, binding.name), out previous);
            binding.Owner = this;
            _bindings[(binding.key, binding.name)] = binding;
            return previous;
        }

        internal void Remove(InjectionBinding binding)
        {
            InjectionBinding present;
            if (_bindings.TryGetValue((binding.key, binding.name), out present) && present == binding)
            {
                _bindings.Remove((binding.key, binding.name));
            }
        }

        // Builds an instance of a concrete type: args are values given by type for this one object
        // (a signal's arguments for a command, the view for a mediator).
        internal object Create(Type type, IDictionary<Type, object> args, Action<object> onConstructed = null)
        {
            if (type.IsInterface || type.IsAbstract)
            {
                throw new InjectionException("Cannot make an instance of " + type.FullName + ": it is an interface or abstract class with no binding to a concrete type or value.");
            }
            ConstructorInfo constructor = PickConstructor(type, args);
            object[] parameters = constructor.GetParameters().Select(p => Resolve(p.ParameterType, null, args, type.FullName + " constructor")).ToArray();
            object made = constructor.Invoke(parameters);
            onConstructed?.Invoke(made);
            Inject(made, args);
            return made;
        }

        internal void Inject(object target, IDictionary<Type, object> args)
        {
            InjectionPoints points = GetPoints(target.GetType());
            foreach (PropertyInfo property in points.Properties)
            {
                Inject attribute = property.GetCustomAttribute<Inject>();
                property.SetValue(target, Resolve(property.PropertyType, attribute.name, args, target.GetType().FullName + "." + property.Name));
            }
            foreach (FieldInfo field in points.Fields)
            {
                Inject attribute = field.GetCustomAttribute<Inject>();
                field.SetValue(target, Resolve(field.FieldType, attribute.name, args, target.GetType().FullName + "." + field.Name));
            }
            foreach (MethodInfo method in points.PostConstructs)
            {
                method.Invoke(target, null);
            }
        }

        private object Resolve(Type type, object name, IDictionary<Type, object> args, string forWhom)
        {
            object given;
            if (TryGetArg(type, name, args, out given))
            {
                return given;
            }
            InjectionBinding binding = GetBinding(type, name) as InjectionBinding;
            if (binding == null)
            {
                string named = name == null ? string.Empty : " named '" + name + "'";
                string needed = forWhom == null ? string.Empty : " (needed by " + forWhom + ")";
                string kind = type.IsInterface || type.IsAbstract ? " It is an interface or abstract type: bind it to a concrete type or value." : string.Empty;
                throw new InjectionException("No injection binding for " + type.FullName + named + needed + "." + kind);
            }
            return binding.GetValue(this);
        }

        private static bool TryGetArg(Type type, object name, IDictionary<Type, object> args, out object value)
        {
            value = null;
            if (args == null || name != null)
            {
                return false;
            }
            if (args.TryGetValue(type, out value))
            {
                return true;
            }
            if (type == typeof(object))
            {
                return false;
            }
            foreach (KeyValuePair<Type, object> arg in args)
            {
                if (type.IsAssignableFrom(arg.Key))
                {
                    value = arg.Value;
                    return true;
                }
            }
            return false;
        }

        private ConstructorInfo PickConstructor(Type type, IDictionary<Type, object> args)
        {
            ConstructorInfo[] constructors = type.GetConstructors();
            ConstructorInfo marked = constructors.FirstOrDefault(c => c.IsDefined(typeof(Construct), false));
            if (marked != null)
            {
                return marked;
            }
            // With no [Construct] constructor, this stub takes the public constructor with the
            // most parameters that it can resolve, unlike StrangeIoC, which takes the constructor
            // with the fewest parameters.
            ConstructorInfo best = constructors
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => CanResolve(p.ParameterType, args)));
            if (best == null)
            {
                throw new InjectionException("No public constructor of " + type.FullName + " can be called: its parameters have no bindings.");
            }
            return best;
        }

        private bool CanResolve(Type type, IDictionary<Type, object> args)
        {
            object unused;
            return TryGetArg(type, null, args, out unused) || GetBinding(type) != null;
        }

        private static InjectionPoints GetPoints(Type type)
        {
            lock (_pointsCache)
            {
                InjectionPoints points;
                if (!_pointsCache.TryGetValue(type, out points))
                {
                    points = new InjectionPoints(type);
                    _pointsCache[type] = points;
                }
                return points;
            }
        }

        private class InjectionPoints
        {
            public readonly List<PropertyInfo> Properties = new List<PropertyInfo>();
            public readonly List<FieldInfo> Fields = new List<FieldInfo>();
            public readonly List<MethodInfo> PostConstructs = new List<MethodInfo>();

            public InjectionPoints(Type type)
            {
                List<Type> chain = new List<Type>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    chain.Insert(0, t);
                }
                HashSet<MethodInfo> seen = new HashSet<MethodInfo>();
                foreach (Type t in chain)
                {
                    Properties.AddRange(t.GetProperties(DeclaredMembers).Where(p => p.IsDefined(typeof(Inject), true) && p.CanWrite));
                    Fields.AddRange(t.GetFields(DeclaredMembers).Where(f => f.IsDefined(typeof(Inject), true)));
                    foreach (MethodInfo method in t.GetMethods(DeclaredMembers).Where(m => m.IsDefined(typeof(PostConstruct), true)))
                    {
                        if (seen.Add(method.GetBaseDefinition()))
                        {
                            PostConstructs.Add(method);
                        }
                    }
                }
            }
        }
    }
}
