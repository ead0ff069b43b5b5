/*
 * Keeps one static Autofac container for the whole app. RegisterDependencies fills it with each
 * service as a single instance, and Resolve hands them out, so every caller gets the same object
 * per interface. A register method has to run before any Resolve, including the one in each
 * BaseViewModel constructor, since the container field starts null.
 */
using Autofac;
using PoultryButlerApp.Services.AppValidation;
using PoultryButlerApp.Services.Dialog;
using PoultryButlerApp.Services.Menu;
using PoultryButlerApp.Services.Navigation;
using PoultryButlerApp.Services.Opener;

namespace PoultryButlerApp.Services.DependencyInjectionService
{
    public class DependencyInjectionService
    {
        private static IContainer _container;

        public static void RegisterDependencies()
        {
            var builder = new ContainerBuilder();

            builder.RegisterType<OpenerService>().As<IOpenerService>()
                .SingleInstance();
            builder.RegisterType<NavigationService>().As<INavigationService>()
	            .SingleInstance();
            builder.RegisterType<MenuRepository>().As<IMenuRepository>().SingleInstance();
            builder.RegisterType<DialogService>().As<IDialogService>().SingleInstance();
            builder.RegisterType<AppValidation.AppValidation>().As<IAppValidation>().SingleInstance();

            // Running registration again disposes the old container, and with it the singletons it
            // created, before the new one replaces it.
            _container?.Dispose();
            _container = builder.Build();
        }

        public static void RegisterMockDependencies()
        {
	        var builder = new ContainerBuilder();


            _container?.Dispose();
            _container = builder.Build();
        }

        public static T Resolve<T>()
        {
            return _container.Resolve<T>();
        }
    }
}
