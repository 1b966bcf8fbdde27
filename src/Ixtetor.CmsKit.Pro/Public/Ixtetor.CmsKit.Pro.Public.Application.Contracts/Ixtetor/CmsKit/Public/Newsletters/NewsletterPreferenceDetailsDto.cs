/*
 * The transfer shape with the same three strings as NewsletterPreferenceDefinition, each empty by
 * default.
 */
namespace Ixtetor.CmsKit.Public.Newsletters;

public class NewsletterPreferenceDetailsDto
{
    public string Preference { get; set; } = string.Empty;

    public string DisplayPreference { get; set; } = string.Empty;

    public string Definition { get; set; } = string.Empty;
}
