using System;
using System.Collections.Generic;
using CommonServiceLocator;
using Unity;

namespace SolroRen.Services
{
    /// <summary>
    /// The app's one container. Registered instances are kept; an unregistered concrete type, such
    /// as a page, is built anew through its constructor on every Resolve. CommonServiceLocator's
    /// ServiceLocator.Current answers from the same container.
    /// </summary>
    public static class IOC
    {
        private static IUnityContainer _container;

        public static void Init()
        {
            _container = new UnityContainer();
            ServiceLocator.SetLocatorProvider(() => new UnityServiceLocator(_container));
        }

        public static void RegisterInstance<T>(T instance)
        {
            _container.RegisterInstance(instance);
        }

        public static T Resolve<T>()
        {
            return _container.Resolve<T>();
        }

        private class UnityServiceLocator : ServiceLocatorImplBase
        {
            private readonly IUnityContainer _unityContainer;

            public UnityServiceLocator(IUnityContainer unityContainer)
            {
                _unityContainer = unityContainer;
            }

            protected override object DoGetInstance(Type serviceType, string key)
            {
                return _unityContainer.Resolve(serviceType, key);
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return _unityContainer.ResolveAll(serviceType);
            }
        }
    }
}
