/*
 * The transfer shape of a FAQ group, with the same identifier and name as FaqGroup.
 */
using System;

namespace Ixtetor.CmsKit.Public.Faqs;

public class FaqGroupDto
{
    public Guid Id { get; set; }

    public string Name { get; set; } = string.Empty;
}
