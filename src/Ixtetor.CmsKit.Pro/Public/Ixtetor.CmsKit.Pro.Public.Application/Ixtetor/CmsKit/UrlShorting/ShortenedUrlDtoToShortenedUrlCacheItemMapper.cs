/*
 * Declares a Mapperly mapper from the public shortened URL DTO to the cache item type. The
 * generator writes the create and copy overloads.
 */
using Riok.Mapperly.Abstractions;
using Ixtetor.Vcp.Mapperly;
using Ixtetor.CmsKit.Public.UrlShorting;
using Ixtetor.CmsKit.UrlShorting;

namespace Ixtetor.CmsKit
{
    [Mapper]
    public partial class ShortenedUrlDtoToShortenedUrlCacheItemMapper : MapperBase<ShortenedUrlDto, ShortenedUrlCacheItem>
    {
        public override partial ShortenedUrlCacheItem Map(ShortenedUrlDto source);

        public override partial void Map(ShortenedUrlDto source, ShortenedUrlCacheItem destination);
    }
}
