/*
 * Declares a Mapperly mapper that turns a section with its questions into the matching public DTO.
 * The private partial methods give the generator the nested mappings it needs for the section and
 * its question collection.
 */
using Riok.Mapperly.Abstractions;
using Ixtetor.Vcp.Mapperly;
using System.Collections.Generic;

namespace Ixtetor.CmsKit
{
    [Mapper]
    public partial class FaqSectionWithQuestionsToFaqSectionWithQuestionsDtoMapper : MapperBase<Ixtetor.CmsKit.Faqs.FaqSectionWithQuestions, Ixtetor.CmsKit.Public.Faqs.FaqSectionWithQuestionsDto>
    {
        public override partial Ixtetor.CmsKit.Public.Faqs.FaqSectionWithQuestionsDto Map(Ixtetor.CmsKit.Faqs.FaqSectionWithQuestions source);

        public override partial void Map(Ixtetor.CmsKit.Faqs.FaqSectionWithQuestions source, Ixtetor.CmsKit.Public.Faqs.FaqSectionWithQuestionsDto destination);

        /// <summary>
        /// Used by the generated code for the nested section member. It keeps that mapping inside
        /// this class.
        /// </summary>
        private partial Ixtetor.CmsKit.Public.Faqs.FaqSectionDto MapToFaqSectionDto(Ixtetor.CmsKit.Faqs.FaqSection source);

        private partial Ixtetor.CmsKit.Public.Faqs.FaqQuestionDto MapToFaqQuestionDto(Ixtetor.CmsKit.Faqs.FaqQuestion source);

        /// <summary>
        /// Converts the read-only question collection into the List the DTO holds, calling
        /// MapToFaqQuestionDto for each item.
        /// </summary>
        private partial List<Ixtetor.CmsKit.Public.Faqs.FaqQuestionDto> MapToListOfFaqQuestionDto(IReadOnlyCollection<Ixtetor.CmsKit.Faqs.FaqQuestion> source);
    }
}
