// Stand-in for the Torlavex SDK's service container: one instance per service, of the type last
// registered for it (the service type itself when none was).
using System;
using System.Collections.Generic;

namespace Torlavex.AppBase
{
    public class AppIoc
    {
        #region 字段
        private readonly Dictionary<Type, Type> _types = new Dictionary<Type, Type>();

        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();
        #endregion

        #region 方法
        public AppIoc Register<TService, TImpl>() where TImpl : TService, new()
        {
            lock (_instances)
            {
                _types[typeof(TService)] = typeof(TImpl);
                // Registering the type already in use keeps its instance and the handlers on it.
                if (_instances.TryGetValue(typeof(TService), out var current) && current.GetType() != typeof(TImpl))
                {
                    _instances.Remove(typeof(TService));
                }
            }
            return this;
        }

        public T Resolve<T>()
        {
            lock (_instances)
            {
                if (!_instances.TryGetValue(typeof(T), out var instance))
                {
                    instance = Activator.CreateInstance(_types.TryGetValue(typeof(T), out var type) ? type : typeof(T));
                    _instances[typeof(T)] = instance;
                }
                return (T)instance;
            }
        }
        #endregion
    }
}
