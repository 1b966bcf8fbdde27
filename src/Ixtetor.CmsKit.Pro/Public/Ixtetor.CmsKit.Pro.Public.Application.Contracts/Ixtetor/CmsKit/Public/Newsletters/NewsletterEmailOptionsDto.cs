/*
 * Carries a newsletter preference and its display form, without the definition string.
 */
namespace Ixtetor.CmsKit.Public.Newsletters;

public class NewsletterEmailOptionsDto
{
    public string Preference { get; set; } = string.Empty;

    public string DisplayPreference { get; set; } = string.Empty;
}
