// Stand-in for Ixtetor.Vcp features and global features: a feature is on when the host application enables it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixtetor.Vcp.DependencyInjection;
using Microsoft.Extensions.Options;

namespace Ixtetor.Vcp.Features
{
    public interface IFeatureChecker
    {
        Task<bool> IsEnabledAsync(string name);
    }

    public class FeatureCheckerOptions
    {
        public HashSet<string> EnabledFeatures { get; } = [];
    }

    public class FeatureChecker(IOptions<FeatureCheckerOptions> options) : IFeatureChecker, ITransientDependency
    {
        public Task<bool> IsEnabledAsync(string name) => Task.FromResult(options.Value.EnabledFeatures.Contains(name));
    }
}

namespace Ixtetor.Vcp.GlobalFeatures
{
    public class GlobalFeatureManager
    {
        private readonly HashSet<Type> _enabledFeatures = [];

        public static GlobalFeatureManager Instance { get; } = new();

        public bool IsEnabled<TFeature>() => _enabledFeatures.Contains(typeof(TFeature));

        public void Enable<TFeature>() => _enabledFeatures.Add(typeof(TFeature));

        public void Disable<TFeature>() => _enabledFeatures.Remove(typeof(TFeature));
    }
}
