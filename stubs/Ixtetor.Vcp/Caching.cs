// Stand-in for Ixtetor.Vcp's typed distributed cache: items kept as JSON in Microsoft's IDistributedCache,
// their keys prefixed with the cache item type so that each type has its own keys.
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Distributed;

namespace Ixtetor.Vcp.Caching;

public interface IDistributedCache<TCacheItem, TKey> where TCacheItem : class
{
    Task<TCacheItem?> GetAsync(TKey key);

    Task<KeyValuePair<TKey, TCacheItem?>[]> GetManyAsync(IEnumerable<TKey> keys);

    Task SetAsync(TKey key, TCacheItem value, DistributedCacheEntryOptions? options = null);

    Task SetManyAsync(IEnumerable<KeyValuePair<TKey, TCacheItem>> items);

    Task RemoveAsync(TKey key);
}

public interface IDistributedCache<TCacheItem> : IDistributedCache<TCacheItem, string> where TCacheItem : class
{
}

public class DistributedCache<TCacheItem, TKey>(IDistributedCache cache) : IDistributedCache<TCacheItem, TKey>
    where TCacheItem : class
{
    public async Task<TCacheItem?> GetAsync(TKey key)
    {
        var bytes = await cache.GetAsync(CacheKey(key));
        return bytes == null ? null : JsonSerializer.Deserialize<TCacheItem>(bytes);
    }

    public async Task<KeyValuePair<TKey, TCacheItem?>[]> GetManyAsync(IEnumerable<TKey> keys)
    {
        var items = new List<KeyValuePair<TKey, TCacheItem?>>();
        foreach (var key in keys)
        {
            items.Add(new KeyValuePair<TKey, TCacheItem?>(key, await GetAsync(key)));
        }

        return items.ToArray();
    }

    public Task SetAsync(TKey key, TCacheItem value, DistributedCacheEntryOptions? options = null)
    {
        return cache.SetAsync(CacheKey(key), JsonSerializer.SerializeToUtf8Bytes(value), options ?? new DistributedCacheEntryOptions());
    }

    public async Task SetManyAsync(IEnumerable<KeyValuePair<TKey, TCacheItem>> items)
    {
        foreach (var item in items)
        {
            await SetAsync(item.Key, item.Value);
        }
    }

    public Task RemoveAsync(TKey key) => cache.RemoveAsync(CacheKey(key));

    private static string CacheKey(TKey key) => $"{typeof(TCacheItem).FullName}:{key}";
}

public class DistributedCache<TCacheItem>(IDistributedCache cache)
    : DistributedCache<TCacheItem, string>(cache), IDistributedCache<TCacheItem> where TCacheItem : class;
