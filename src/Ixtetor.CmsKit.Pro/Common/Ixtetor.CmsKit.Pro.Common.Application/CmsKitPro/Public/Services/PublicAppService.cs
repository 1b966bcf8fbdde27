/*
 * Gives public CmsKit application services a common base that sets their localization resource and
 * object-mapper context once.
 */
using Ixtetor.CmsKit.Localization;
using Ixtetor.Vcp.Application.Services;

namespace Ixtetor.CmsKit;

public abstract class PublicAppService : ApplicationService
{
    protected PublicAppService()
    {
        LocalizationResource = typeof(CmsKitResource);
        ObjectMapperContext = typeof(CmsKitProPublicApplicationModule);
    }
}
