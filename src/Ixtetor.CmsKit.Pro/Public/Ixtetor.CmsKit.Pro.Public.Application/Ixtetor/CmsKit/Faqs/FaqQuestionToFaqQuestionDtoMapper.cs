/*
 * Declares a Mapperly mapper from an FAQ question entity to its public DTO. The source generator
 * provides both Map overloads.
 */
using Riok.Mapperly.Abstractions;
using Ixtetor.Vcp.Mapperly;

namespace Ixtetor.CmsKit
{
    [Mapper]
    public partial class FaqQuestionToFaqQuestionDtoMapper : MapperBase<Ixtetor.CmsKit.Faqs.FaqQuestion, Ixtetor.CmsKit.Public.Faqs.FaqQuestionDto>
    {
        public override partial Ixtetor.CmsKit.Public.Faqs.FaqQuestionDto Map(Ixtetor.CmsKit.Faqs.FaqQuestion source);

        public override partial void Map(Ixtetor.CmsKit.Faqs.FaqQuestion source, Ixtetor.CmsKit.Public.Faqs.FaqQuestionDto destination);
    }
}
