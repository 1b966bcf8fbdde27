using System;

namespace Ixtetor.CmsKit.UrlShorting;

public class ShortenedUrlCacheItem
{
    public Guid Id { get; set; }

    public string Source { get; set; } = string.Empty;

    public string Target { get; set; } = string.Empty;

    public bool IsRegex { get; set; }

    /// <summary>
    /// False for the entry that records a source without a shortened URL.
    /// </summary>
    public bool Exists { get; set; } = true;
}
