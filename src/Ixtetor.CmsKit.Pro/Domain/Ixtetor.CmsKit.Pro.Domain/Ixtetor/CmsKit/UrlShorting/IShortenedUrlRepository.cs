/*
 * Read-only repository contract that returns all stored shortened URLs in one asynchronous call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixtetor.CmsKit.UrlShorting;

public interface IShortenedUrlRepository
{
    Task<List<ShortenedUrl>> GetListAsync();
}
