/*
 * The transfer shape of a poll. Unlike Poll, its options are a mutable List of PollOptionDto,
 * which starts empty.
 */
using System;
using System.Collections.Generic;

namespace Ixtetor.CmsKit.Public.Polls;

public class PollWithDetailsDto
{
    public Guid Id { get; set; }

    public string Question { get; set; } = string.Empty;

    public List<PollOptionDto> PollOptions { get; set; } = [];
}
