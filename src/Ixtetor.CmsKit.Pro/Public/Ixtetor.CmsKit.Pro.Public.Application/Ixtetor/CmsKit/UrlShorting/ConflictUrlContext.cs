/*
 * Input for UrlShortingOptions.OnConflict: the requested source and its matching shortened URLs.
 */
using Ixtetor.CmsKit.Public.UrlShorting;

namespace Ixtetor.CmsKit.UrlShorting;

public record ConflictUrlContext(string Source, ShortenedUrlDto[] ShortenedUrls);
