// Stand-ins for the open-source Ixtetor.CmsKit module: its localization resource and public application module.
using Ixtetor.Vcp.Modularity;

namespace Ixtetor.CmsKit.Localization
{
    public class CmsKitResource;
}

namespace Ixtetor.CmsKit.Public
{
    public class CmsKitPublicApplicationModule : VcpModule;
}
