using System;
using System.Xml.Serialization;

namespace TransferFormat.StudentSolutions.DynamicExercises
{
    /// <summary>
    /// Implementiert den Container einer Schülerlösung für eine dynamische Übung.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(StaticAssign2CategorySolution))]
    [XmlInclude(typeof(StaticCounterCouplesSolution))]
    [XmlInclude(typeof(StaticGrammarFormoSolution))]
    [XmlInclude(typeof(StaticAssignFour2FourSolution))]
    [XmlInclude(typeof(StaticTestingVocablesSolution))]
    [XmlInclude(typeof(StaticGrammarIntellegoSolution))]
    [XmlInclude(typeof(StaticMemorySolution))]
    public class StaticDynamicExerciseSolution : StudentContentTypeExerciseSolution
    {
        /// <summary>
        /// Konstruktor nur für XML-Serialisierung
        /// </summary>
        public StaticDynamicExerciseSolution()
        {

        }
    }
}
