/*
 * One dictionary search hit as returned by DictionaryFactoryBase.Search: base form, forms, word
 * class, translations and grammar forms, all as strings. The constructor trims each argument, so "
 * Haus " is stored as "Haus", while the setters store values unchanged.
 */
using System;

namespace LiftTrainerContent.Data.Objects
{
    public class DictionarySearchResult
    {
        private string m_strBasisForm;
        private string m_strForms;
        private string m_strWordclass;
        private string m_strTranslations;
        private string m_strGrammarForms;

        /// <summary>
        /// Every argument must be non-null, because Trim is called on each.
        /// </summary>
        public DictionarySearchResult(string strBasisForm, string strForms, string strWordclass, string strTranslations, string strGrammarForms)
        {
            m_strBasisForm = strBasisForm.Trim();
            m_strForms = strForms.Trim();
            m_strWordclass = strWordclass.Trim();
            m_strTranslations = strTranslations.Trim();
            m_strGrammarForms = strGrammarForms.Trim();
        }

        public string BasisForm
        {
            get { return m_strBasisForm; }
            set { m_strBasisForm = value; }
        }

        public string Forms
        {
            get { return m_strForms; }
            set { m_strForms = value; }
        }

        public string Wordclass
        {
            get { return m_strWordclass; }
            set { m_strWordclass = value; }
        }

        public string Translations
        {
            get { return m_strTranslations; }
            set { m_strTranslations = value; }
        }

        public string GrammarForms
        {
            get { return m_strGrammarForms; }
            set { m_strGrammarForms = value; }
        }
    }
}
