/*
 * An empty module: it overrides nothing, so it adds no services and runs no startup step.
 */
using Ixtetor.Vcp.Modularity;

namespace Ixtetor.CmsKit;

public class CmsKitProPublicApplicationContractsModule : VcpModule
{
}
