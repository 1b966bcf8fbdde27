/*
 * Declares a Mapperly mapper from a poll to the detailed poll DTO. Private helpers supply the
 * nested option mappings.
 */
using Riok.Mapperly.Abstractions;
using Ixtetor.Vcp.Mapperly;
using System.Collections.Generic;
using Ixtetor.CmsKit.Polls;
using Ixtetor.CmsKit.Public.Polls;

namespace Ixtetor.CmsKit
{
    [Mapper]
    public partial class PollToPollWithDetailsDtoMapper : MapperBase<Poll, PollWithDetailsDto>
    {
        public override partial PollWithDetailsDto Map(Poll source);

        public override partial void Map(Poll source, PollWithDetailsDto destination);

        /// <summary>
        /// The generated code calls this for each element when it builds the option list.
        /// </summary>
        private partial PollOptionDto MapToPollOptionDto(PollOption source);

        /// <summary>
        /// Converts the poll's read-only option collection into the List that PollWithDetailsDto
        /// holds.
        /// </summary>
        private partial List<PollOptionDto> MapToListOfPollOptionDto(IReadOnlyCollection<PollOption> source);
    }
}
