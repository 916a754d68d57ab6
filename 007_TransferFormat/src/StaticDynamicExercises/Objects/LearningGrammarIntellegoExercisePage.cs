/*
 * Page of a learning grammar exercise that adds a list of solution strings and a list of
 * FlectionFolderMatrix objects to the LearningGrammarExercisePage base, both serialized as XML
 * elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TransferFormat.ContentType;
using TransferFormat.DynamicExercises;

namespace TransferFormat.StaticDynamicExercises.Objects
{
    [Serializable]
    public class LearningGrammarIntellegoExercisePage : LearningGrammarExercisePage
    {
        #region Members

        private List<string> m_oSolutions;
        private List<FlectionFolderMatrix> m_oSolutionMatrixes;

        #endregion

        #region Properties

        [XmlElement(Order = 1)]
        public List<string> Solutions
        {
            get
            {
                return this.m_oSolutions;
            }
            set
            {
                // Reference comparison: assigning the same list again does not call
                // OnPropertyChanged, and changes inside the list do not either. SolutionMatrixes
                // behaves the same way.
                if (!Object.ReferenceEquals(this.m_oSolutions, value))
                {
                    this.m_oSolutions = value;
                    this.OnPropertyChanged("Solutions");
                }
            }
        }

        [XmlElement(Order = 2)]
        public List<FlectionFolderMatrix> SolutionMatrixes
        {
            get
            {
                return this.m_oSolutionMatrixes;
            }
            set
            {
                if (!Object.ReferenceEquals(this.m_oSolutionMatrixes, value))
                {
                    this.m_oSolutionMatrixes = value;
                    this.OnPropertyChanged("SolutionMatrixes");
                }
            }
        }

        #endregion
    }
}
