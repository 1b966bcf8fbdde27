/*
 * Declares a Mapperly mapper from the shortened URL entity directly to the public DTO. The
 * generator writes both Map overloads.
 */
using Riok.Mapperly.Abstractions;
using Ixtetor.Vcp.Mapperly;
using Ixtetor.CmsKit.Public.UrlShorting;
using Ixtetor.CmsKit.UrlShorting;

namespace Ixtetor.CmsKit
{
    [Mapper]
    public partial class ShortenedUrlToShortenedUrlDtoMapper : MapperBase<ShortenedUrl, ShortenedUrlDto>
    {
        public override partial ShortenedUrlDto Map(ShortenedUrl source);

        public override partial void Map(ShortenedUrl source, ShortenedUrlDto destination);
    }
}
