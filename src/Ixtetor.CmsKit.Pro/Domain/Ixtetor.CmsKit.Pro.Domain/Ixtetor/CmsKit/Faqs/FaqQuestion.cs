/*
 * A FAQ question with an identifier, a title and a text, both strings empty by default.
 */
using System;

namespace Ixtetor.CmsKit.Faqs;

public class FaqQuestion
{
    public Guid Id { get; set; }

    public string Title { get; set; } = string.Empty;

    public string Text { get; set; } = string.Empty;
}
