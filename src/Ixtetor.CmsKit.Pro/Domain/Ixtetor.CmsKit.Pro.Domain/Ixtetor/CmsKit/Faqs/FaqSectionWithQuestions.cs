/*
 * Pairs a FAQ section with its questions. Both start non-null: a new section and an empty
 * collection.
 */
using System.Collections.Generic;

namespace Ixtetor.CmsKit.Faqs;

public class FaqSectionWithQuestions
{
    public FaqSection Section { get; set; } = new();

    public IReadOnlyCollection<FaqQuestion> Questions { get; set; } = [];
}
