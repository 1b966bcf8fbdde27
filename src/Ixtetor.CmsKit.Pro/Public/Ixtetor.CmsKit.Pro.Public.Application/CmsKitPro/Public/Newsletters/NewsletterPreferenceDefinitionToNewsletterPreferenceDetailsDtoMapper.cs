/*
 * Declares a Mapperly mapper from a newsletter preference definition to a preference details DTO.
 * The generator writes both Map overloads: one returns a fresh DTO, the other copies into a
 * destination the caller passes in.
 */
using Riok.Mapperly.Abstractions;
using Ixtetor.Vcp.Mapperly;
using Ixtetor.CmsKit.Newsletters;
using Ixtetor.CmsKit.Public.Newsletters;

namespace Ixtetor.CmsKit
{
    [Mapper]
    public partial class NewsletterPreferenceDefinitionToNewsletterPreferenceDetailsDtoMapper : MapperBase<NewsletterPreferenceDefinition, NewsletterPreferenceDetailsDto>
    {
        public override partial NewsletterPreferenceDetailsDto Map(NewsletterPreferenceDefinition source);

        public override partial void Map(NewsletterPreferenceDefinition source, NewsletterPreferenceDetailsDto destination);
    }
}
