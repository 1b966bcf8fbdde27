/*
 * A FAQ group holding only an identifier and a name, which starts empty.
 */
using System;

namespace Ixtetor.CmsKit.Faqs;

public class FaqGroup
{
    public Guid Id { get; set; }

    public string Name { get; set; } = string.Empty;
}
