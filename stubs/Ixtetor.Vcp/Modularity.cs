// Stand-in for Ixtetor.Vcp modularity and its host application: modules with DependsOn,
// started by VcpApplication, which registers the ITransientDependency classes of the modules' assemblies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Ixtetor.Vcp.Caching;
using Ixtetor.Vcp.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;

namespace Ixtetor.Vcp.DependencyInjection
{
    public interface ITransientDependency
    {
    }
}

namespace Ixtetor.Vcp.Modularity
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DependsOnAttribute(params Type[] dependedModuleTypes) : Attribute
    {
        public Type[] DependedModuleTypes { get; } = dependedModuleTypes;
    }

    public record ServiceConfigurationContext(IServiceCollection Services);

    public record ApplicationInitializationContext(IServiceProvider ServiceProvider);

    public abstract class VcpModule
    {
        internal ServiceConfigurationContext? ServiceConfigurationContext { get; set; }

        public virtual void ConfigureServices(ServiceConfigurationContext context)
        {
        }

        public virtual void OnApplicationInitialization(ApplicationInitializationContext context)
        {
        }

        public virtual Task OnApplicationInitializationAsync(ApplicationInitializationContext context) => Task.CompletedTask;

        protected void Configure<TOptions>(Action<TOptions> configureOptions) where TOptions : class
        {
            ServiceConfigurationContext!.Services.Configure(configureOptions);
        }
    }

    /// <summary>
    /// The host application: loads the startup module after its dependencies (each module once),
    /// configures the services of every module, then <paramref name="configureServices"/> of the host.
    /// </summary>
    public class VcpApplication
    {
        private readonly List<VcpModule> _modules = [];

        public IServiceProvider ServiceProvider { get; }

        public VcpApplication(Type startupModuleType, Action<IServiceCollection>? configureServices = null)
        {
            Load(startupModuleType);
            var context = new ServiceConfigurationContext(new ServiceCollection());
            context.Services.AddDistributedMemoryCache();
            context.Services.AddTransient(typeof(IDistributedCache<,>), typeof(DistributedCache<,>));
            context.Services.AddTransient(typeof(IDistributedCache<>), typeof(DistributedCache<>));
            foreach (var type in _modules.Select(m => m.GetType().Assembly).Distinct().SelectMany(a => a.GetTypes())
                         .Where(t => t is { IsClass: true, IsAbstract: false, IsGenericTypeDefinition: false } && typeof(ITransientDependency).IsAssignableFrom(t)))
            {
                context.Services.AddTransient(type);
                foreach (var serviceType in type.GetInterfaces())
                {
                    context.Services.AddTransient(serviceType, type);
                }
            }

            foreach (var module in _modules)
            {
                module.ServiceConfigurationContext = context;
                module.ConfigureServices(context);
            }

            configureServices?.Invoke(context.Services);
            ServiceProvider = context.Services.BuildServiceProvider();
        }

        public void Initialize()
        {
            var context = new ApplicationInitializationContext(ServiceProvider);
            _modules.ForEach(m => m.OnApplicationInitialization(context));
        }

        private void Load(Type moduleType)
        {
            if (_modules.Any(m => m.GetType() == moduleType))
            {
                return;
            }

            foreach (var dependsOn in moduleType.GetCustomAttributes<DependsOnAttribute>())
            {
                foreach (var dependedModuleType in dependsOn.DependedModuleTypes)
                {
                    Load(dependedModuleType);
                }
            }

            _modules.Add((VcpModule)Activator.CreateInstance(moduleType)!);
        }
    }
}
