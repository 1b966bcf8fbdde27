// Stand-ins for the Ixtetor.Vcp modules, options and helpers that the module names: the emailing and
// navigation modules (nothing of theirs is called), application URLs, embedded file sets, AsyncHelper
// and the ApplicationService base.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Ixtetor.Vcp.Modularity;

namespace Ixtetor.Vcp.Emailing
{
    public class VcpEmailingModule : VcpModule;
}

namespace Ixtetor.Vcp.UI.Navigation
{
    public class VcpUiNavigationModule : VcpModule;
}

namespace Ixtetor.Vcp.UI.Navigation.Urls
{
    public class AppUrlOptions
    {
        public ApplicationUrlDictionary Applications { get; } = new();
    }

    public class ApplicationUrlDictionary : Dictionary<string, ApplicationUrlInfo>
    {
        public new ApplicationUrlInfo this[string name] =>
            TryGetValue(name, out var info) ? info : base[name] = new ApplicationUrlInfo();
    }

    public class ApplicationUrlInfo
    {
        public Dictionary<string, string> Urls { get; } = new();
    }
}

namespace Ixtetor.Vcp.VirtualFileSystem
{
    public class VcpVirtualFileSystemOptions
    {
        public VirtualFileSetList FileSets { get; } = new();
    }

    /// <summary>The assemblies whose embedded files the virtual file system serves.</summary>
    public class VirtualFileSetList : List<Assembly>
    {
        public void AddEmbedded<T>() => Add(typeof(T).Assembly);
    }
}

namespace Ixtetor.Vcp.Threading
{
    public static class AsyncHelper
    {
        public static void RunSync(Func<Task> action) => action().GetAwaiter().GetResult();
    }
}

namespace Ixtetor.Vcp.Application.Services
{
    public abstract class ApplicationService
    {
        protected Type? LocalizationResource { get; set; }

        protected Type? ObjectMapperContext { get; set; }
    }
}
