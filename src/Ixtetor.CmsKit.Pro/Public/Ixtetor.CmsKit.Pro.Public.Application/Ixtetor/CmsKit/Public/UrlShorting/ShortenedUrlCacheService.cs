/*
 * Caches shortened-URL lookups in a distributed cache keyed by source string, including negative
 * entries whose Exists flag is false, and resolves incoming URLs that match regex sources. Regex
 * sources are tracked twice: in a process-wide dictionary with a one-hour expiry time, and in one
 * shared distributed list stored under the configured all-keys entry. FindAsync tests the
 * in-memory patterns first, then the plain source key, then every pattern in the shared list. When
 * several existing entries match, the configured conflict callback picks one. The add, cache-all
 * and remove calls update both regex registries along with the item cache.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ixtetor.CmsKit.UrlShorting;
using Ixtetor.Vcp;
using Ixtetor.Vcp.Caching;
using Ixtetor.Vcp.DependencyInjection;
using Ixtetor.Vcp.ObjectMapping;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Options;

namespace Ixtetor.CmsKit.Public.UrlShorting;

public class ShortenedUrlCacheService : ITransientDependency
{
    protected IShortenedUrlRepository ShortenedUrlRepository { get; }
    protected IDistributedCache<ShortenedUrlCacheItem, string> ShortenedUrlCache { get; }
    /// <summary>
    /// Holds one ShortenedUrlKeysCacheItem under CacheOptions.AllCacheKey listing regex sources, so
    /// a process whose in-memory dictionary lacks a pattern can still find it.
    /// </summary>
    protected IDistributedCache<ShortenedUrlKeysCacheItem> RegexShortenedUrlCacheKeysCache { get; }
    protected IOptions<ShortenedUrlCacheOptions> CacheOptions { get; }
    protected IOptions<UrlShortingOptions> UrlShortingOptions { get; }
    protected IObjectMapper<CmsKitProPublicApplicationModule> ObjectMapper { get; }

    /// <summary>
    /// Memory cache not expired cache keys
    /// </summary>
    private static readonly ConcurrentDictionary<string, DateTime> RegexShortenedUrlCacheKeys = new();

    public ShortenedUrlCacheService(
        IShortenedUrlRepository shortenedUrlRepository,
        IDistributedCache<ShortenedUrlCacheItem, string> shortenedUrlCache,
        IDistributedCache<ShortenedUrlKeysCacheItem> regexShortenedUrlCacheKeysCache,
        IObjectMapper<CmsKitProPublicApplicationModule> objectMapper,
        IOptions<ShortenedUrlCacheOptions> cacheOptions, IOptions<UrlShortingOptions> urlShortingOptions)
    {
        ShortenedUrlRepository = shortenedUrlRepository;
        ShortenedUrlCache = shortenedUrlCache;
        RegexShortenedUrlCacheKeysCache = regexShortenedUrlCacheKeysCache;
        ObjectMapper = objectMapper;
        CacheOptions = cacheOptions;
        UrlShortingOptions = urlShortingOptions;
    }

    public virtual async Task AddAsync(string source, ShortenedUrlCacheItem shortenedUrl)
    {
        // A null item stores a negative entry with Exists false under the source, so later lookups
        // get a cached miss. Nothing is registered as a regex.
        if (shortenedUrl == null)
        {
            await ShortenedUrlCache.SetAsync(source,
                new ShortenedUrlCacheItem
                {
                    Exists = false
                }, new DistributedCacheEntryOptions
                {
                    AbsoluteExpirationRelativeToNow = CacheOptions.Value.Expiration
                });
            return;
        }

        // Regex items are registered before the item is written; AddRegexToCacheAsync ignores
        // non-regex items.
        await AddRegexToCacheAsync(shortenedUrl);


        await ShortenedUrlCache.SetAsync(source, shortenedUrl, new DistributedCacheEntryOptions
        {
            AbsoluteExpirationRelativeToNow = CacheOptions.Value.Expiration
        });
    }

    public virtual async Task<ShortenedUrlCacheItem> FindAsync(string source)
    {
        // Expired patterns are dropped first so they are not matched below.
        InMemoryCacheRemoveExpired();
        // Each tracked key is a regex pattern tested against the incoming source; for example, key
        // ^/blog/.* matches source /blog/post-1.
        var inMemoryCaches = RegexShortenedUrlCacheKeys.Where(x => RegexIsMatch(source, x.Key)).ToArray();

        if (inMemoryCaches.Length <= 1)
        {
            // With no match, FirstOrDefault gives the default pair, whose key is null, and the
            // lookup uses the source itself. With one match it uses the pattern, because regex
            // items are stored under their pattern as Source.
            string inMemoryCache = inMemoryCaches.FirstOrDefault().Key;
            bool hasInMemoryCache = !inMemoryCache.IsNullOrWhiteSpace();
            var findCache = hasInMemoryCache ? inMemoryCache : source;
            var shortenedUrlInDistributedCache = await ShortenedUrlCache.GetAsync(findCache);

            if (shortenedUrlInDistributedCache != null)
            {
                // A negative entry under a pattern means the pattern no longer resolves, so it is
                // dropped from both registries. An existing entry re-registers its pattern; TryAdd
                // leaves a present entry unchanged, so its expiry is not extended.
                if (hasInMemoryCache && !shortenedUrlInDistributedCache.Exists)
                {
                    await RemoveRegexFromCache(inMemoryCache);
                }

                else if (shortenedUrlInDistributedCache.Exists)
                    await AddRegexToCacheAsync(shortenedUrlInDistributedCache);

                return shortenedUrlInDistributedCache;
            }

            // A tracked pattern with no distributed entry is stale and is unregistered before the
            // wider search.
            if (hasInMemoryCache)
            {
                await RemoveRegexFromCache(inMemoryCache);
            }

            // Falls back to every pattern in the shared list; this can return null.
            return await FindFromAllRegexCacheAsync(source);
        }
        else
        {
            // Several patterns matched: they are fetched in one call, and keys with no cached
            // value are discarded.
            var distributedCacheItems = await ShortenedUrlCache.GetManyAsync(inMemoryCaches.Select(x => x.Key).ToList());
            var distributedCacheItemsWithValue = distributedCacheItems.Where(x => x.Value != null).ToArray();
            // Negative entries among the matches are passed for unregistering; only those flagged
            // IsRegex are actually removed.
            await RemoveRegexManyFromCacheAsync(distributedCacheItemsWithValue.Where(x => !x.Value!.Exists)
                .Select(x => x.Value!)
                .ToList());

            if (distributedCacheItemsWithValue.Length <= 1)
            {
                // With zero or one cached value, returns it, or null from the default pair.
                return distributedCacheItemsWithValue.FirstOrDefault().Value;
            }

            var conflictItem = distributedCacheItemsWithValue
                .Where(x => x.Value.Exists)
                .Select(x => ObjectMapper.Map<ShortenedUrlCacheItem, ShortenedUrlDto>(x.Value)).ToArray();
            // With at most one existing item, sorting by Exists descending returns that item, or
            // else the first negative entry.
            if (conflictItem.Length <= 1)
            {
                return distributedCacheItemsWithValue.OrderByDescending(x => x.Value!.Exists).FirstOrDefault().Value;
            }
            
            // Two or more existing items go to the OnConflict callback with the source and their
            // DTOs; the DTO it picks is mapped back to a cache item.
            var item = await UrlShortingOptions.Value.OnConflict(new ConflictUrlContext(source, conflictItem));
            return ObjectMapper.Map<ShortenedUrlDto, ShortenedUrlCacheItem>(item);
        }
    }

    /// <summary>
    /// Each entity is mapped and keyed by Source. Regex sources are registered in both registries
    /// before one SetManyAsync writes all items, without the expiration options that AddAsync
    /// passes.
    /// </summary>
    public virtual async Task AddManyAsync(List<ShortenedUrl> shortenedUrls)
    {
        List<KeyValuePair<string, ShortenedUrlCacheItem>> cacheItems = [];
        foreach (var shortenedUrl in shortenedUrls)
        {
            cacheItems.Add(new KeyValuePair<string, ShortenedUrlCacheItem>(shortenedUrl.Source,
                ObjectMapper.Map<ShortenedUrl, ShortenedUrlCacheItem>(shortenedUrl)));
        }

        await AddRegexManyToCacheAsync(shortenedUrls);

        await ShortenedUrlCache.SetManyAsync(cacheItems);
    }

    public virtual async Task CacheAllAsync()
    {
        // Loads every shortened URL from the repository and caches them in one batch.
        List<ShortenedUrl> shortenedUrls = await ShortenedUrlRepository.GetListAsync();
        await AddManyAsync(shortenedUrls);
    }

    public virtual async Task RemoveAsync(string source)
    {
        // Removes the item and unregisters the source from both regex registries, whether or not
        // it was a regex.
        await ShortenedUrlCache.RemoveAsync(source);

        await RemoveRegexFromCache(source);
    }

    protected virtual async Task<ShortenedUrlCacheItem?> FindFromAllRegexCacheAsync(string source)
    {
        var cacheKeys = await RegexShortenedUrlCacheKeysCache.GetAsync(CacheOptions.Value.AllCacheKey);
        // A missing or empty shared list means no pattern can match.
        if (cacheKeys == null || cacheKeys.Keys.Count <= 0)
        {
            return null;
        }

        var findResultKeys = cacheKeys.Keys.Where(x => RegexIsMatch(source, x)).ToArray();
        // Matching patterns are fetched together; null values are dropped and existing items are
        // sorted first.
        var cacheItems = (await ShortenedUrlCache.GetManyAsync(findResultKeys)).Where(x => x.Value != null).OrderByDescending(x => x.Value!.Exists).ToArray();

        // Only more than one existing item triggers the conflict callback. Otherwise the first
        // entry is returned, which may be negative, or null when nothing matched.
        if (cacheItems.Count(x => x.Value!.Exists) > 1)
        {
            var item = await UrlShortingOptions.Value.OnConflict(new ConflictUrlContext(source, cacheItems
                .Where(x => x.Value!.Exists).Select(x => ObjectMapper.Map<ShortenedUrlCacheItem, ShortenedUrlDto>(x.Value)).ToArray()));
            return ObjectMapper.Map<ShortenedUrlDto, ShortenedUrlCacheItem>(item);
        }

        return cacheItems.FirstOrDefault().Value;
    }

    protected virtual void InMemoryCacheRemoveExpired()
    {
        var now = DateTime.Now;
        // Each entry holds its expiry time; entries earlier than the current local time are
        // removed.
        RegexShortenedUrlCacheKeys.RemoveAll(x => x.Value < now);
    }

    protected virtual Task AddRegexToCacheAsync(ShortenedUrlCacheItem shortenedUrl)
    {
        // The property pattern rejects both null and non-regex items.
        if (shortenedUrl is not { IsRegex: true })
        {
            return Task.CompletedTask;
        }

        // Expiry is set one hour after the first registration; TryAdd keeps an existing entry
        // unchanged.
        RegexShortenedUrlCacheKeys.TryAdd(shortenedUrl.Source, DateTime.Now.AddHours(1));
        return AddCacheKeyAsync(shortenedUrl.Source);
    }

    protected virtual Task RemoveRegexFromCache(string source)
    {
        RegexShortenedUrlCacheKeys.Remove(source, out _);
        return RemoveCacheKeyAsync(source);
    }

    protected virtual Task RemoveRegexManyFromCacheAsync(List<ShortenedUrlCacheItem> shortenedUrls)
    {
        var removeKeys = shortenedUrls.Where(x => x.IsRegex)
            .Select(x => x.Source)
            .ToList();

        foreach (var removeKey in removeKeys)
        {
            RegexShortenedUrlCacheKeys.TryRemove(removeKey, out _);
        }

        return RemoveCacheKeyManyAsync(removeKeys);
    }

    protected virtual Task AddRegexManyToCacheAsync(List<ShortenedUrl> shortenedUrls)
    {
        var addKeys = shortenedUrls
            .Where(x => x.IsRegex)
            .Select(x => x.Source)
            .ToList();

        foreach (var addKey in addKeys)
        {
            RegexShortenedUrlCacheKeys.TryAdd(addKey, DateTime.Now.AddHours(1));
        }

        return AddCacheKeyManyAsync(addKeys);
    }

    protected virtual async Task AddCacheKeyAsync(string key)
    {
        // Read-modify-write of the shared list: it starts from an empty item when none is cached
        // and adds the key only if absent.
        var cacheItem = await RegexShortenedUrlCacheKeysCache.GetAsync(CacheOptions.Value.AllCacheKey) ?? new ShortenedUrlKeysCacheItem();
        cacheItem.Keys.AddIfNotContains(key);
        await RegexShortenedUrlCacheKeysCache.SetAsync(CacheOptions.Value.AllCacheKey, cacheItem);
    }

    protected virtual async Task RemoveCacheKeyAsync(string key)
    {
        var cacheItem = await RegexShortenedUrlCacheKeysCache.GetAsync(CacheOptions.Value.AllCacheKey) ?? new ShortenedUrlKeysCacheItem();
        // Removes every copy of the key; a missing list is written back as an empty one.
        cacheItem.Keys.RemoveAll(x => x == key);
        await RegexShortenedUrlCacheKeysCache.SetAsync(CacheOptions.Value.AllCacheKey, cacheItem);
    }

    protected virtual async Task RemoveCacheKeyManyAsync(List<string> keys)
    {
        var cacheItem = await RegexShortenedUrlCacheKeysCache.GetAsync(CacheOptions.Value.AllCacheKey) ??
                        new ShortenedUrlKeysCacheItem();
        keys.ForEach(x => { cacheItem.Keys.RemoveAll(y => y == x); });
        await RegexShortenedUrlCacheKeysCache.SetAsync(CacheOptions.Value.AllCacheKey, cacheItem);
    }

    protected virtual async Task AddCacheKeyManyAsync(List<string> keys)
    {
        var cacheItem = await RegexShortenedUrlCacheKeysCache.GetAsync(CacheOptions.Value.AllCacheKey) ??
                        new ShortenedUrlKeysCacheItem();
        keys.ForEach(x => { cacheItem.Keys.AddIfNotContains(x); });
        await RegexShortenedUrlCacheKeysCache.SetAsync(CacheOptions.Value.AllCacheKey, cacheItem);
    }

    /// <summary>
    /// source is the URL being resolved and target is the pattern. Matching ignores case when
    /// RegexIgnoreCase is set, and Regex.IsMatch throws ArgumentException for an invalid pattern.
    /// </summary>
    protected virtual bool RegexIsMatch(string source, string target)
    {
        return UrlShortingOptions.Value.RegexIgnoreCase
            ? Regex.IsMatch(source, target, RegexOptions.IgnoreCase)
            : Regex.IsMatch(source, target);
    }
}
