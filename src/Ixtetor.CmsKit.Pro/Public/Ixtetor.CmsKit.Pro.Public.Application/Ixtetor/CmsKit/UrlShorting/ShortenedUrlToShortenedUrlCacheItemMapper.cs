/*
 * Declares a Mapperly mapper that builds a cache item from a shortened URL entity, with generated
 * create and copy overloads.
 */
using Riok.Mapperly.Abstractions;
using Ixtetor.Vcp.Mapperly;
using Ixtetor.CmsKit.Public.UrlShorting;
using Ixtetor.CmsKit.UrlShorting;

namespace Ixtetor.CmsKit
{
    [Mapper]
    public partial class ShortenedUrlToShortenedUrlCacheItemMapper : MapperBase<ShortenedUrl, ShortenedUrlCacheItem>
    {
        public override partial ShortenedUrlCacheItem Map(ShortenedUrl source);

        public override partial void Map(ShortenedUrl source, ShortenedUrlCacheItem destination);
    }
}
