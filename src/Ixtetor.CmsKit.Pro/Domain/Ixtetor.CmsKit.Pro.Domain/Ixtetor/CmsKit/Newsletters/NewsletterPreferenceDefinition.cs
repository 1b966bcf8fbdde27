/*
 * Holds three strings for one newsletter preference: the preference, its display form and its
 * definition, each empty by default.
 */
namespace Ixtetor.CmsKit.Newsletters;

public class NewsletterPreferenceDefinition
{
    public string Preference { get; set; } = string.Empty;

    public string DisplayPreference { get; set; } = string.Empty;

    public string Definition { get; set; } = string.Empty;
}
