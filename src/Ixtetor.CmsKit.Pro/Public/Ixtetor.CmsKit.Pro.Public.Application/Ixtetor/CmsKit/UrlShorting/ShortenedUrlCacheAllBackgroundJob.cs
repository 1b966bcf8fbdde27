/*
 * Background job that fills the shortened URL cache by calling
 * ShortenedUrlCacheService.CacheAllAsync. It returns early, doing nothing, unless both the global
 * UrlShortingFeature and the CmsKitPro.UrlShortingEnable feature are enabled.
 */
using System.Threading.Tasks;
using Ixtetor.CmsKit.GlobalFeatures;
using Ixtetor.Vcp.BackgroundJobs;
using Ixtetor.Vcp.DependencyInjection;
using Ixtetor.Vcp.Features;
using Ixtetor.Vcp.GlobalFeatures;

namespace Ixtetor.CmsKit.Public.UrlShorting;

public class ShortenedUrlCacheAllBackgroundJob : AsyncBackgroundJob<ShortenedUrlCacheAllArgs>, ITransientDependency
{
    private readonly IFeatureChecker _featureChecker;
    private readonly ShortenedUrlCacheService _shortenedUrlCacheService;

    public ShortenedUrlCacheAllBackgroundJob(ShortenedUrlCacheService shortenedUrlCacheService, IFeatureChecker featureChecker)
    {
        _shortenedUrlCacheService = shortenedUrlCacheService;
        _featureChecker = featureChecker;
    }

    public override async Task ExecuteAsync(ShortenedUrlCacheAllArgs args)
    {
        // The static global check runs first and needs no await, so the async feature lookup is
        // skipped when the module feature is off.
        if (!GlobalFeatureManager.Instance.IsEnabled<UrlShortingFeature>())
        {
            return;
        }

        if (!await _featureChecker.IsEnabledAsync("CmsKitPro.UrlShortingEnable"))
        {
            return;
        }

        await _shortenedUrlCacheService.CacheAllAsync();
    }
}
