/*
 * The transfer shape of a FAQ section, with the same identifier and name as FaqSection.
 */
using System;

namespace Ixtetor.CmsKit.Public.Faqs;

public class FaqSectionDto
{
    public Guid Id { get; set; }

    public string Name { get; set; } = string.Empty;
}
