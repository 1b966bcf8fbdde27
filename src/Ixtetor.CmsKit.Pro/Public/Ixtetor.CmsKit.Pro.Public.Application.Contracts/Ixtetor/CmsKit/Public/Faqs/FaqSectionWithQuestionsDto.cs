/*
 * Transfer object that pairs one FAQ section with its questions; both start as empty values.
 */
using System.Collections.Generic;

namespace Ixtetor.CmsKit.Public.Faqs;

public class FaqSectionWithQuestionsDto
{
    public FaqSectionDto Section { get; set; } = new();

    public List<FaqQuestionDto> Questions { get; set; } = [];
}
