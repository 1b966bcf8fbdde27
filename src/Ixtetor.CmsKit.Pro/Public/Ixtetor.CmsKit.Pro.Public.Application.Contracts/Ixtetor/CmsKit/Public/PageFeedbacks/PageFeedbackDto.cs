/*
 * Page feedback transfer object; UserNote is its only nullable field.
 */
using System;

namespace Ixtetor.CmsKit.Public.PageFeedbacks;

public class PageFeedbackDto
{
    public Guid Id { get; set; }

    public string Url { get; set; } = string.Empty;

    public bool IsUseful { get; set; }

    public string? UserNote { get; set; }
}
