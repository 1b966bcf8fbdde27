using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ixtetor.CmsKit.UrlShorting;

/// <summary>
/// Keeps the shortened URLs in memory, for the lifetime of the application.
/// </summary>
public class ShortenedUrlRepository : IShortenedUrlRepository
{
    private readonly ConcurrentQueue<ShortenedUrl> _shortenedUrls = new();

    public void Insert(ShortenedUrl shortenedUrl)
    {
        _shortenedUrls.Enqueue(shortenedUrl);
    }

    public Task<List<ShortenedUrl>> GetListAsync()
    {
        return Task.FromResult(_shortenedUrls.ToList());
    }
}
