/*
 * Tests the public application module through the test host. Each test starts its own
 * VcpApplication with Start, which applies the test's services, inserts shortened URLs into the
 * repository and then calls Initialize. The tests resolve services with Get and check URL options,
 * object mapping, cache lookups, cache loading and removal, entity events and the cache-all job.
 * Each application has its own service provider, so each has its own distributed memory cache.
 * UrlShortingFeature lives in the process-wide GlobalFeatureManager.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ixtetor.CmsKit.Faqs;
using Ixtetor.CmsKit.GlobalFeatures;
using Ixtetor.CmsKit.Polls;
using Ixtetor.CmsKit.Public.Faqs;
using Ixtetor.CmsKit.Public.Polls;
using Ixtetor.CmsKit.Public.UrlShorting;
using Ixtetor.CmsKit.UrlShorting;
using Ixtetor.Vcp.BackgroundJobs;
using Ixtetor.Vcp.Caching;
using Ixtetor.Vcp.Domain.Entities.Events;
using Ixtetor.Vcp.EventBus;
using Ixtetor.Vcp.Features;
using Ixtetor.Vcp.GlobalFeatures;
using Ixtetor.Vcp.Modularity;
using Ixtetor.Vcp.ObjectMapping;
using Ixtetor.Vcp.UI.Navigation.Urls;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Xunit;

namespace Ixtetor.CmsKit;

// The regex sources and the global features are shared by the whole process: each test has sources of its own,
// and the tests of this one class run one after another.
public class CmsKitProPublicApplicationModuleTests
{
    [Fact]
    public void Module_starts_with_the_newsletter_confirmation_url()
    {
        var options = Get<IOptions<AppUrlOptions>>(Start()).Value;

        // Urls is a plain Dictionary. If the module has not set this key, the lookup throws
        // KeyNotFoundException instead of failing the comparison.
        Assert.Equal("Public/Newsletters/Confirm", options.Applications["MVC"].Urls["CmsKit.Newsletter.Confirmation"]);
    }

    [Fact]
    public void Object_mapper_maps_polls_and_faq_sections_with_their_items()
    {
        // In this host, Map resolves a MapperBase for each source and destination pair through
        // GetRequiredService. A missing mapping therefore throws instead of returning an empty
        // result.
        var mapper = Get<IObjectMapper<CmsKitProPublicApplicationModule>>(Start());
        var poll = new Poll
        {
            Id = Guid.NewGuid(), Question = "Which?",
            PollOptions = [new PollOption { Id = Guid.NewGuid(), Text = "One" }, new PollOption { Id = Guid.NewGuid(), Text = "Two" }]
        };
        var faq = new FaqSectionWithQuestions
        {
            Section = new FaqSection { Id = Guid.NewGuid(), Name = "General" },
            Questions = [new FaqQuestion { Id = Guid.NewGuid(), Title = "Why?", Text = "So." }, new FaqQuestion { Id = Guid.NewGuid(), Title = "How?", Text = "Thus." }]
        };

        var pollDto = mapper.Map<Poll, PollWithDetailsDto>(poll);
        var faqDto = mapper.Map<FaqSectionWithQuestions, FaqSectionWithQuestionsDto>(faq);

        Assert.Equal((poll.Id, "Which?"), (pollDto.Id, pollDto.Question));
        Assert.Equal(poll.PollOptions.Select(o => (o.Id, o.Text)), pollDto.PollOptions.Select(o => (o.Id, o.Text)));
        Assert.Equal((faq.Section.Id, "General"), (faqDto.Section.Id, faqDto.Section.Name));
        Assert.Equal(faq.Questions.Select(q => (q.Id, q.Title, q.Text)), faqDto.Questions.Select(q => (q.Id, q.Title, q.Text)));
    }

    [Fact]
    public async Task FindAsync_finds_exact_regex_and_not_found_entries_and_resolves_conflicts()
    {
        // RegexIgnoreCase lets "/FIND/A1" match "^/find/a.*". OnConflict picks the "/ab"
        // candidate, and Single throws if no candidate has that target.
        var application = Start(services => services.Configure<UrlShortingOptions>(options =>
        {
            options.RegexIgnoreCase = true;
            options.OnConflict = context => Task.FromResult(context.ShortenedUrls.Single(url => url.Target == "/ab"));
        }));
        var cache = Get<ShortenedUrlCacheService>(application);
        await cache.AddManyAsync([Url("/find/exact", "/exact"), Url("^/find/a.*", "/a", true), Url("^/find/ab.*", "/ab", true)]);
        // A null item records the source as known but without a shortened URL. FindAsync is
        // expected to return an entry with Exists false for it, while an unknown source gives
        // null.
        await cache.AddAsync("/find/missing", null!);

        Assert.Equal("/exact", (await cache.FindAsync("/find/exact")).Target);
        // Only "^/find/a.*" matches here, because "^/find/ab.*" needs a b after the a, so there is
        // no conflict.
        Assert.Equal("/a", (await cache.FindAsync("/FIND/A1")).Target);
        Assert.False((await cache.FindAsync("/find/missing")).Exists);
        Assert.Null(await cache.FindAsync("/find/unknown"));
        // "/find/abc" matches both regex sources. The result therefore comes from OnConflict:
        // "/ab", not the first candidate.
        Assert.Equal("/ab", (await cache.FindAsync("/find/abc")).Target);

        // Two regex sources match and one of them holds a not-found entry: the existing one is found, in either order.
        await cache.AddManyAsync([Url("^/find/x.*", "/x", true), Url("^/find/xy.*", "/xy", true)]);
        await cache.AddAsync("^/find/x.*", null!);
        // Marking "^/find/x.*" as not found leaves one candidate. If OnConflict were reached it
        // would throw, because no candidate targets "/ab".
        Assert.Equal("/xy", (await cache.FindAsync("/find/xyz")).Target);
        await cache.AddManyAsync([Url("^/find/x.*", "/x", true)]);
        await cache.AddAsync("^/find/xy.*", null!);
        Assert.Equal("/x", (await cache.FindAsync("/find/xyz")).Target);

        // The same, for regex sources that only the shared list of regex keys holds.
        await cache.AddAsync("^/find/m.*", null!);
        await Get<IDistributedCache<ShortenedUrlCacheItem, string>>(application)
            .SetAsync("^/find/mn.*", new ShortenedUrlCacheItem { Source = "^/find/mn.*", Target = "/mn", IsRegex = true });
        // This replaces the whole shared keys list, so from here on only these two regex sources
        // are candidates.
        await Get<IDistributedCache<ShortenedUrlKeysCacheItem>>(application).SetAsync(
            Get<IOptions<ShortenedUrlCacheOptions>>(application).Value.AllCacheKey, new ShortenedUrlKeysCacheItem { Keys = ["^/find/m.*", "^/find/mn.*"] });
        Assert.Equal("/mn", (await cache.FindAsync("/find/mno")).Target);
    }

    [Fact]
    public async Task Cache_all_adds_the_repository_and_remove_drops_a_regex_source()
    {
        var application = Start(null, Url("/upkeep", "/stored"));
        var cache = Get<ShortenedUrlCacheService>(application);
        // Initialize did not load the repository in this application, so the stored URL is not
        // cached yet.
        Assert.Null(await cache.FindAsync("/upkeep"));

        await cache.CacheAllAsync();
        await cache.AddAsync("^/upkeep/r.*", new ShortenedUrlCacheItem { Source = "^/upkeep/r.*", Target = "/r", IsRegex = true });
        Assert.Equal("/stored", (await cache.FindAsync("/upkeep")).Target);
        Assert.Equal("/r", (await cache.FindAsync("/upkeep/r1")).Target);

        // After removal, the regex source is expected to be gone from the shared keys list and
        // from lookups.
        await cache.RemoveAsync("^/upkeep/r.*");
        var keys = await Get<IDistributedCache<ShortenedUrlKeysCacheItem>>(application)
            .GetAsync(Get<IOptions<ShortenedUrlCacheOptions>>(application).Value.AllCacheKey);
        Assert.DoesNotContain("^/upkeep/r.*", keys!.Keys);
        Assert.Null(await cache.FindAsync("/upkeep/r1"));
    }

    [Fact]
    public async Task Entity_change_events_add_replace_and_remove_the_cache_entry()
    {
        var application = Start();
        var eventBus = Get<LocalEventBus>(application);
        var cache = Get<ShortenedUrlCacheService>(application);
        var shortenedUrl = Url("/event", "/first");

        // PublishAsync awaits every registered handler before it returns, so the cache can be
        // checked straight afterwards.
        await eventBus.PublishAsync(new EntityCreatedEventData<ShortenedUrl>(shortenedUrl));
        Assert.Equal("/first", (await cache.FindAsync("/event")).Target);

        shortenedUrl.Target = "/second";
        // The same object gets a new target. The test expects the updated event to replace the
        // cached entry.
        await eventBus.PublishAsync(new EntityUpdatedEventData<ShortenedUrl>(shortenedUrl));
        Assert.Equal("/second", (await cache.FindAsync("/event")).Target);

        await eventBus.PublishAsync(new EntityDeletedEventData<ShortenedUrl>(shortenedUrl));
        // A deleted entity leaves no entry at all, so the result is null, not a not-found entry.
        Assert.Null(await cache.FindAsync("/event"));
    }

    [Fact]
    public async Task Cache_all_job_runs_only_while_both_url_shorting_features_are_on()
    {
        // Both applications hold "/job" in their own repository and memory cache. Only featureOn
        // adds the named feature.
        var featureOn = Start(EnableUrlShortingFeature, Url("/job", "/target"));
        var featureOff = Start(null, Url("/job", "/target"));

        // The job runs before EnqueueAsync returns in this host. With the global feature off, it
        // is expected to cache nothing, even though the named feature is on.
        GlobalFeatureManager.Instance.Disable<UrlShortingFeature>();
        await Get<IBackgroundJobManager>(featureOn).EnqueueAsync(new ShortenedUrlCacheAllArgs());
        Assert.Null(await Get<ShortenedUrlCacheService>(featureOn).FindAsync("/job"));

        GlobalFeatureManager.Instance.Enable<UrlShortingFeature>();
        await Get<IBackgroundJobManager>(featureOff).EnqueueAsync(new ShortenedUrlCacheAllArgs());
        Assert.Null(await Get<ShortenedUrlCacheService>(featureOff).FindAsync("/job"));

        // Only with both features on does the job load the repository into the cache.
        await Get<IBackgroundJobManager>(featureOn).EnqueueAsync(new ShortenedUrlCacheAllArgs());
        Assert.Equal("/target", (await Get<ShortenedUrlCacheService>(featureOn).FindAsync("/job")).Target);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task Initializing_the_module_caches_all_only_when_CacheAllOnStartup_is_on(bool cacheAllOnStartup)
    {
        // The global feature is process-wide and another test disables it, so it is turned on
        // before this application starts.
        GlobalFeatureManager.Instance.Enable<UrlShortingFeature>();
        var application = Start(services =>
        {
            EnableUrlShortingFeature(services);
            // The host's Configure runs after the modules' ConfigureServices, so this value
            // overrides any the module sets.
            services.Configure<ShortenedUrlCacheOptions>(options => options.CacheAllOnStartup = cacheAllOnStartup);
        }, Url("/startup", "/target"));

        // ?.Target turns a missing entry into null. One assertion then covers both cases:
        // "/target" after a startup load, null without one.
        Assert.Equal(cacheAllOnStartup ? "/target" : null, (await Get<ShortenedUrlCacheService>(application).FindAsync("/startup"))?.Target);
    }

    /// <summary>
    /// The constructor builds the service provider. The URLs are inserted next, and only then does
    /// Initialize run, so a startup load can see them.
    /// </summary>
    private static VcpApplication Start(Action<IServiceCollection>? configureServices = null, params ShortenedUrl[] shortenedUrls)
    {
        var application = new VcpApplication(typeof(CmsKitProPublicApplicationModule), configureServices);
        foreach (var shortenedUrl in shortenedUrls)
        {
            Get<ShortenedUrlRepository>(application).Insert(shortenedUrl);
        }

        application.Initialize();
        return application;
    }

    /// <summary>
    /// The test host's FeatureChecker treats a name as enabled only if it is in this set. Without
    /// it, the cache-all job test expects nothing to be cached.
    /// </summary>
    private static void EnableUrlShortingFeature(IServiceCollection services)
    {
        services.Configure<FeatureCheckerOptions>(options => options.EnabledFeatures.Add("CmsKitPro.UrlShortingEnable"));
    }

    /// <summary>
    /// GetRequiredService throws InvalidOperationException for an unregistered type, so a missing
    /// registration fails the test here.
    /// </summary>
    private static T Get<T>(VcpApplication application) where T : notnull => application.ServiceProvider.GetRequiredService<T>();

    /// <summary>
    /// Each call gets a new Guid. isRegex defaults to false, which makes the source an exact match.
    /// </summary>
    private static ShortenedUrl Url(string source, string target, bool isRegex = false)
    {
        return new ShortenedUrl { Id = Guid.NewGuid(), Source = source, Target = target, IsRegex = isRegex };
    }
}
