using System;

namespace Ixtetor.CmsKit.Public.Polls;

public class PollOptionDto
{
    public Guid Id { get; set; }

    public string Text { get; set; } = string.Empty;
}
