/*
 * The transfer shape of a shortened URL, with the same four fields as ShortenedUrl.
 * UrlShortingOptions.OnConflict chooses one of these and returns it.
 */
using System;

namespace Ixtetor.CmsKit.Public.UrlShorting;

public class ShortenedUrlDto
{
    public Guid Id { get; set; }

    public string Source { get; set; } = string.Empty;

    public string Target { get; set; } = string.Empty;

    public bool IsRegex { get; set; }
}
