// A host application: starts the module with the shortened URLs read from standard input
// ("source target" a line, "regex" as a third word for a regex source), then looks up each argument.
using System;
using Ixtetor.CmsKit;
using Ixtetor.CmsKit.GlobalFeatures;
using Ixtetor.CmsKit.Public.UrlShorting;
using Ixtetor.CmsKit.UrlShorting;
using Ixtetor.Vcp.Features;
using Ixtetor.Vcp.GlobalFeatures;
using Ixtetor.Vcp.Modularity;
using Microsoft.Extensions.DependencyInjection;

GlobalFeatureManager.Instance.Enable<UrlShortingFeature>();
var application = new VcpApplication(typeof(CmsKitProPublicApplicationModule), services =>
{
    services.Configure<ShortenedUrlCacheOptions>(options => options.CacheAllOnStartup = true);
    services.Configure<FeatureCheckerOptions>(options => options.EnabledFeatures.Add("CmsKitPro.UrlShortingEnable"));
});

var repository = application.ServiceProvider.GetRequiredService<ShortenedUrlRepository>();
while (Console.ReadLine() is { } line)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length >= 2)
    {
        repository.Insert(new ShortenedUrl { Id = Guid.NewGuid(), Source = words[0], Target = words[1], IsRegex = words.Length > 2 && words[2] == "regex" });
    }
}

application.Initialize();

var cache = application.ServiceProvider.GetRequiredService<ShortenedUrlCacheService>();
foreach (var argument in args)
{
    var shortenedUrl = await cache.FindAsync(argument);
    Console.WriteLine($"{argument} -> {(shortenedUrl is { Exists: true } ? shortenedUrl.Target : "not found")}");
}
