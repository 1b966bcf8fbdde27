/*
 * Declares a Mapperly mapper from a poll option entity to its public DTO, with generated create
 * and copy overloads.
 */
using Riok.Mapperly.Abstractions;
using Ixtetor.Vcp.Mapperly;
using Ixtetor.CmsKit.Polls;
using Ixtetor.CmsKit.Public.Polls;

namespace Ixtetor.CmsKit
{
    [Mapper]
    public partial class PollOptionToPollOptionDtoMapper : MapperBase<PollOption, PollOptionDto>
    {
        public override partial PollOptionDto Map(PollOption source);

        public override partial void Map(PollOption source, PollOptionDto destination);
    }
}
