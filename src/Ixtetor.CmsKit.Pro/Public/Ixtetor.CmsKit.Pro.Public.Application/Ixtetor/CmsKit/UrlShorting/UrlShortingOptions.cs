using System;
using System.Linq;
using System.Threading.Tasks;
using Ixtetor.CmsKit.Public.UrlShorting;

namespace Ixtetor.CmsKit.UrlShorting;

public class UrlShortingOptions
{
    public bool RegexIgnoreCase { get; set; }

    /// <summary>
    /// Picks the shortened URL for a source that more than one regex source matches.
    /// </summary>
    public Func<ConflictUrlContext, Task<ShortenedUrlDto>> OnConflict { get; set; } =
        context => Task.FromResult(context.ShortenedUrls.First());
}
