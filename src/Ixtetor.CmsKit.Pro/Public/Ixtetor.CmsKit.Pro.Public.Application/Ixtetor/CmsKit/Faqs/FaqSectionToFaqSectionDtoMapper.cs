/*
 * Declares a Mapperly mapper from an FAQ section entity to its public DTO, with generated
 * overloads that create or fill a DTO.
 */
using Riok.Mapperly.Abstractions;
using Ixtetor.Vcp.Mapperly;

namespace Ixtetor.CmsKit
{
    [Mapper]
    public partial class FaqSectionToFaqSectionDtoMapper : MapperBase<Ixtetor.CmsKit.Faqs.FaqSection, Ixtetor.CmsKit.Public.Faqs.FaqSectionDto>
    {
        public override partial Ixtetor.CmsKit.Public.Faqs.FaqSectionDto Map(Ixtetor.CmsKit.Faqs.FaqSection source);

        public override partial void Map(Ixtetor.CmsKit.Faqs.FaqSection source, Ixtetor.CmsKit.Public.Faqs.FaqSectionDto destination);
    }
}
