/*
 * Empty marker type that the host program enables as a global feature.
 */
namespace Ixtetor.CmsKit.GlobalFeatures;

public class UrlShortingFeature
{
}
