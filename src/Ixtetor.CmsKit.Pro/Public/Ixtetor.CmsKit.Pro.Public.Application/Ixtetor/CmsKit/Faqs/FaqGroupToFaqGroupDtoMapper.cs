/*
 * Declares a Mapperly mapper from the FAQ group entity to its public DTO, with generated
 * new-instance and copy-into overloads.
 */
using Riok.Mapperly.Abstractions;
using Ixtetor.Vcp.Mapperly;

namespace Ixtetor.CmsKit
{
    [Mapper]
    public partial class FaqGroupToFaqGroupDtoMapper : MapperBase<Ixtetor.CmsKit.Faqs.FaqGroup, Ixtetor.CmsKit.Public.Faqs.FaqGroupDto>
    {
        public override partial Ixtetor.CmsKit.Public.Faqs.FaqGroupDto Map(Ixtetor.CmsKit.Faqs.FaqGroup source);

        public override partial void Map(Ixtetor.CmsKit.Faqs.FaqGroup source, Ixtetor.CmsKit.Public.Faqs.FaqGroupDto destination);
    }
}
