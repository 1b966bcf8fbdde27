/*
 * Declares a Mapperly mapper that turns a cached shortened URL item back into the public DTO. The
 * generator supplies both overloads.
 */
using Riok.Mapperly.Abstractions;
using Ixtetor.Vcp.Mapperly;
using Ixtetor.CmsKit.Public.UrlShorting;
using Ixtetor.CmsKit.UrlShorting;

namespace Ixtetor.CmsKit
{
    [Mapper]
    public partial class ShortenedUrlCacheItemToShortenedUrlDtoMapper : MapperBase<ShortenedUrlCacheItem, ShortenedUrlDto>
    {
        public override partial ShortenedUrlDto Map(ShortenedUrlCacheItem source);

        public override partial void Map(ShortenedUrlCacheItem source, ShortenedUrlDto destination);
    }
}
