/*
 * Cache entry that holds a list of key strings, empty by default.
 */
using System.Collections.Generic;

namespace Ixtetor.CmsKit.UrlShorting;

public class ShortenedUrlKeysCacheItem
{
    public List<string> Keys { get; set; } = [];
}
