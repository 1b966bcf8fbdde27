/*
 * Declares a Mapperly mapper from a page feedback entity to its public DTO. The generator writes
 * both Map overloads.
 */
using Riok.Mapperly.Abstractions;
using Ixtetor.Vcp.Mapperly;
using Ixtetor.CmsKit.PageFeedbacks;
using Ixtetor.CmsKit.Public.PageFeedbacks;

namespace Ixtetor.CmsKit
{
    [Mapper]
    public partial class PageFeedbackToPageFeedbackDtoMapper : MapperBase<PageFeedback, PageFeedbackDto>
    {
        public override partial PageFeedbackDto Map(PageFeedback source);

        public override partial void Map(PageFeedback source, PageFeedbackDto destination);
    }
}
