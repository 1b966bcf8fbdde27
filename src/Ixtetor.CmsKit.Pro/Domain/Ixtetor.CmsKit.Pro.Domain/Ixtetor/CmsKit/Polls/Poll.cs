/*
 * A poll question with its options. The options start as an empty collection that is exposed as
 * read-only.
 */
using System;
using System.Collections.Generic;

namespace Ixtetor.CmsKit.Polls;

public class Poll
{
    public Guid Id { get; set; }

    public string Question { get; set; } = string.Empty;

    public IReadOnlyCollection<PollOption> PollOptions { get; set; } = [];
}
