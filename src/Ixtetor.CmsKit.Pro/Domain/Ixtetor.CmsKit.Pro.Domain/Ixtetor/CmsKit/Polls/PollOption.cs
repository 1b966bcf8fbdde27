/*
 * One poll option: an identifier and its text, which is empty by default.
 */
using System;

namespace Ixtetor.CmsKit.Polls;

public class PollOption
{
    public Guid Id { get; set; }

    public string Text { get; set; } = string.Empty;
}
