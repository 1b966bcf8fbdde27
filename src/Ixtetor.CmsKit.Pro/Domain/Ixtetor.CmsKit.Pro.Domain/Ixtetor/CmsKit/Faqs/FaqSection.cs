/*
 * A FAQ section with an identifier and a name that starts as an empty string.
 */
using System;

namespace Ixtetor.CmsKit.Faqs;

public class FaqSection
{
    public Guid Id { get; set; }

    public string Name { get; set; } = string.Empty;
}
