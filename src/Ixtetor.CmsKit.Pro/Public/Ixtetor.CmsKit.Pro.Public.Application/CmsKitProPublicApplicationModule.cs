/*
 * Wires the public CmsKit Pro application layer into the module system. At service configuration
 * it sets the MVC route used for newsletter confirmation links, registers the Mapperly mappers
 * declared in this assembly, and embeds its files in the virtual file system. At startup it may
 * queue a background job that preloads shortened URLs into the cache.
 */
using System.Threading.Tasks;
using Ixtetor.CmsKit.Public;
using Ixtetor.CmsKit.Public.UrlShorting;
using Ixtetor.CmsKit.UrlShorting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Ixtetor.Vcp;
using Ixtetor.Vcp.BackgroundJobs;
using Ixtetor.Vcp.Emailing;
using Ixtetor.Vcp.Mapperly;
using Ixtetor.Vcp.Modularity;
using Ixtetor.Vcp.Threading;
using Ixtetor.Vcp.UI.Navigation;
using Ixtetor.Vcp.UI.Navigation.Urls;
using Ixtetor.Vcp.VirtualFileSystem;

namespace Ixtetor.CmsKit
{
    [DependsOn(typeof(CmsKitProDomainModule),
        typeof(CmsKitProPublicApplicationContractsModule),
        typeof(CmsKitPublicApplicationModule),
        typeof(CmsKitProCommonApplicationModule),
        typeof(VcpEmailingModule),
        typeof(VcpUiNavigationModule)
    )]
    public class CmsKitProPublicApplicationModule : VcpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            Configure<AppUrlOptions>(options =>
            {
                // The key "CmsKit.Newsletter.Confirmation" is the name other code must use to look
                // up this relative path under the "MVC" application.
                options.Applications["MVC"].Urls["CmsKit.Newsletter.Confirmation"] = "Public/Newsletters/Confirm";
            });

            // Ties mapper lookup to this module type, which PublicAppService sets as its
            // ObjectMapperContext, so those services resolve the mappers declared here.
            context.Services.AddMapperlyObjectMapper<CmsKitProPublicApplicationModule>();

            Configure<VcpVirtualFileSystemOptions>(options =>
            {
                options.FileSets.AddEmbedded<CmsKitProPublicApplicationModule>();
            });
        }

        public override void OnApplicationInitialization(ApplicationInitializationContext context)
        {
            // The synchronous hook blocks on the async one, so both startup paths run the same
            // logic.
            AsyncHelper.RunSync(() => OnApplicationInitializationAsync(context));
        }

        public override async Task OnApplicationInitializationAsync(ApplicationInitializationContext context)
        {
            // Only queues the job; the cache fill happens later, and the job itself checks the URL
            // shortening features before doing any work.
            if (context.ServiceProvider.GetRequiredService<IOptions<ShortenedUrlCacheOptions>>().Value.CacheAllOnStartup)
            {
                await context.ServiceProvider
                    .GetRequiredService<IBackgroundJobManager>()
                    .EnqueueAsync(new ShortenedUrlCacheAllArgs());
            }
        }

    }
}
