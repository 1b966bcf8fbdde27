/*
 * Domain module that registers one in-memory shortened URL repository for the whole application.
 */
using Ixtetor.CmsKit.UrlShorting;
using Ixtetor.Vcp.Modularity;
using Microsoft.Extensions.DependencyInjection;

namespace Ixtetor.CmsKit
{
    public class CmsKitProDomainModule : VcpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            var shortenedUrlRepository = new ShortenedUrlRepository();
            context.Services.AddSingleton(shortenedUrlRepository);
            // This is the same instance as above, so entries added through the class are read back
            // through the interface.
            context.Services.AddSingleton<IShortenedUrlRepository>(shortenedUrlRepository);
        }
    }
}
