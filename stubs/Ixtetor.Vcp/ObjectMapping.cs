// Stand-in for Ixtetor.Vcp object mapping through Mapperly: each MapperBase class of the context's
// assembly is registered for its source and destination types, and IObjectMapper maps through it.
using System;
using System.Linq;
using Ixtetor.Vcp.ObjectMapping;
using Microsoft.Extensions.DependencyInjection;

namespace Ixtetor.Vcp.ObjectMapping
{
    public interface IObjectMapper<TContext>
    {
        TDestination Map<TSource, TDestination>(TSource source);
    }
}

namespace Ixtetor.Vcp.Mapperly
{
    public abstract class MapperBase<TSource, TDestination>
    {
        public abstract TDestination Map(TSource source);

        public abstract void Map(TSource source, TDestination destination);
    }

    public class MapperlyObjectMapper<TContext>(IServiceProvider serviceProvider) : IObjectMapper<TContext>
    {
        public TDestination Map<TSource, TDestination>(TSource source)
        {
            return serviceProvider.GetRequiredService<MapperBase<TSource, TDestination>>().Map(source);
        }
    }

    public static class MapperlyServiceCollectionExtensions
    {
        public static IServiceCollection AddMapperlyObjectMapper<TContext>(this IServiceCollection services)
        {
            foreach (var type in typeof(TContext).Assembly.GetTypes().Where(t => !t.IsAbstract &&
                         t.BaseType is { IsGenericType: true } baseType && baseType.GetGenericTypeDefinition() == typeof(MapperBase<,>)))
            {
                services.AddTransient(type.BaseType!, type);
            }

            return services.AddTransient<IObjectMapper<TContext>, MapperlyObjectMapper<TContext>>();
        }
    }
}
