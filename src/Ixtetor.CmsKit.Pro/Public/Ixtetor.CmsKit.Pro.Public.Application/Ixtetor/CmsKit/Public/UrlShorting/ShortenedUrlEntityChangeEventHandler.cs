/*
 * Keeps the URL cache in step with ShortenedUrl entity events. Creations and updates write a
 * freshly built cache item under the entity's source, and deletions remove that source's item and
 * its regex registrations.
 */
using System.Threading.Tasks;
using Ixtetor.CmsKit.UrlShorting;
using Ixtetor.Vcp.DependencyInjection;
using Ixtetor.Vcp.Domain.Entities.Events;
using Ixtetor.Vcp.EventBus;

namespace Ixtetor.CmsKit.Public.UrlShorting;

public class ShortenedUrlEntityChangeEventHandler :
    ILocalEventHandler<EntityCreatedEventData<ShortenedUrl>>,
    ILocalEventHandler<EntityUpdatedEventData<ShortenedUrl>>,
    ILocalEventHandler<EntityDeletedEventData<ShortenedUrl>>,
    ITransientDependency
{
    private readonly ShortenedUrlCacheService _shortenedUrlCacheService;

    public ShortenedUrlEntityChangeEventHandler(ShortenedUrlCacheService shortenedUrlCacheService)
    {
        _shortenedUrlCacheService = shortenedUrlCacheService;
    }

    public async Task HandleEventAsync(EntityUpdatedEventData<ShortenedUrl> eventData)
    {
        await AddOrUpdateCacheAsync(eventData.Entity);
    }

    public async Task HandleEventAsync(EntityDeletedEventData<ShortenedUrl> eventData)
    {
        await _shortenedUrlCacheService.RemoveAsync(eventData.Entity.Source);
    }

    public async Task HandleEventAsync(EntityCreatedEventData<ShortenedUrl> eventData)
    {
        await AddOrUpdateCacheAsync(eventData.Entity);
    }

    /// <summary>
    /// Copies Id, Source, Target and IsRegex into a new cache item. AddAsync registers the item as
    /// a regex pattern when IsRegex is set, and overwrites any earlier entry under that source,
    /// including a negative one.
    /// </summary>
    private async Task AddOrUpdateCacheAsync(ShortenedUrl shortenedUrl)
    {
        await _shortenedUrlCacheService.AddAsync(shortenedUrl.Source,
            new ShortenedUrlCacheItem
            {
                Id = shortenedUrl.Id,
                Source = shortenedUrl.Source,
                Target = shortenedUrl.Target,
                IsRegex = shortenedUrl.IsRegex
            });
    }
}
