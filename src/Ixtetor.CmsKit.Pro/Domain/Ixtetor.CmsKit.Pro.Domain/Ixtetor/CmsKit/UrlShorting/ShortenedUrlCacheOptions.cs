/*
 * Settings for caching shortened URLs; by default entries expire after one hour and nothing is
 * preloaded at startup.
 */
using System;

namespace Ixtetor.CmsKit.UrlShorting;

public class ShortenedUrlCacheOptions
{
    public TimeSpan? Expiration { get; set; } = TimeSpan.FromHours(1);

    public string AllCacheKey { get; set; } = "AllRegexShortenedUrlKeys";

    public bool CacheAllOnStartup { get; set; }
}
