// Stand-in for Ixtetor.Vcp background jobs: EnqueueAsync runs the registered job for the args type at once.
using System;
using System.Threading.Tasks;
using Ixtetor.Vcp.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;

namespace Ixtetor.Vcp.BackgroundJobs;

public interface IAsyncBackgroundJob<in TArgs>
{
    Task ExecuteAsync(TArgs args);
}

public abstract class AsyncBackgroundJob<TArgs> : IAsyncBackgroundJob<TArgs>
{
    public abstract Task ExecuteAsync(TArgs args);
}

public interface IBackgroundJobManager
{
    Task EnqueueAsync<TArgs>(TArgs args);
}

public class BackgroundJobManager(IServiceProvider serviceProvider) : IBackgroundJobManager, ITransientDependency
{
    public Task EnqueueAsync<TArgs>(TArgs args)
    {
        return serviceProvider.GetRequiredService<IAsyncBackgroundJob<TArgs>>().ExecuteAsync(args);
    }
}
