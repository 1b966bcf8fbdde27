/*
 * Empty argument type; its only job is to select the cache-all shortened URL background job.
 */
namespace Ixtetor.CmsKit.Public.UrlShorting;

public class ShortenedUrlCacheAllArgs
{
}
