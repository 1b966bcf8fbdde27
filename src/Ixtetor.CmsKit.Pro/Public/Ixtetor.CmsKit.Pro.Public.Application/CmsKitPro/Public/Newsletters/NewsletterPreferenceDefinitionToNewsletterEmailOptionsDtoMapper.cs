/*
 * Declares a Mapperly mapper that turns a newsletter preference definition into an email options
 * DTO. The source generator writes both Map bodies: one builds a new DTO, the other fills an
 * existing one.
 */
using Riok.Mapperly.Abstractions;
using Ixtetor.Vcp.Mapperly;
using Ixtetor.CmsKit.Newsletters;
using Ixtetor.CmsKit.Public.Newsletters;

namespace Ixtetor.CmsKit
{
    [Mapper]
    public partial class NewsletterPreferenceDefinitionToNewsletterEmailOptionsDtoMapper : MapperBase<NewsletterPreferenceDefinition, NewsletterEmailOptionsDto>
    {
        public override partial NewsletterEmailOptionsDto Map(NewsletterPreferenceDefinition source);

        public override partial void Map(NewsletterPreferenceDefinition source, NewsletterEmailOptionsDto destination);
    }
}
