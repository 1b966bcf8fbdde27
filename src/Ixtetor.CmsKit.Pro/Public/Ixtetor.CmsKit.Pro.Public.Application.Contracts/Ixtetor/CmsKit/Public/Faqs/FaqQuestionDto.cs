/*
 * The transfer shape of a FAQ question, with the same identifier, title and text as FaqQuestion.
 */
using System;

namespace Ixtetor.CmsKit.Public.Faqs;

public class FaqQuestionDto
{
    public Guid Id { get; set; }

    public string Title { get; set; } = string.Empty;

    public string Text { get; set; } = string.Empty;
}
