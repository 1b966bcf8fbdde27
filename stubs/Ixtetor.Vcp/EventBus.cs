// Stand-in for Ixtetor.Vcp's local event bus and entity change events: PublishAsync calls every
// registered handler of the event.
using System;
using System.Threading.Tasks;
using Ixtetor.Vcp.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;

namespace Ixtetor.Vcp.EventBus
{
    public interface ILocalEventHandler<in TEvent>
    {
        Task HandleEventAsync(TEvent eventData);
    }

    public class LocalEventBus(IServiceProvider serviceProvider) : ITransientDependency
    {
        public async Task PublishAsync<TEvent>(TEvent eventData)
        {
            foreach (var handler in serviceProvider.GetServices<ILocalEventHandler<TEvent>>())
            {
                await handler.HandleEventAsync(eventData);
            }
        }
    }
}

namespace Ixtetor.Vcp.Domain.Entities.Events
{
    public record EntityCreatedEventData<TEntity>(TEntity Entity);

    public record EntityUpdatedEventData<TEntity>(TEntity Entity);

    public record EntityDeletedEventData<TEntity>(TEntity Entity);
}
