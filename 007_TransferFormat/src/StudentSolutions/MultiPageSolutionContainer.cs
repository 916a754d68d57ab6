using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using TransferFormat.ContentType;
using System.Reflection;

namespace TransferFormat.StudentSolutions
{
  /// <summary>
  /// Provides the possibility to serialize several StudentExerciseSolutions.
  /// </summary>
  [Serializable]
  public class MultiPageSolutionContainer : StudentExerciseSolution
  {
    #region members

    private List<StudentContentTypeExerciseSolution> m_oPageResults; 
    private Type m_oInnerType;
    #endregion

    #region Constructor

    /// <summary>
    /// For internal testing purposes and serialization only.
    /// </summary>
    public MultiPageSolutionContainer()
      : base()
    {
      m_oPageResults = new List<StudentContentTypeExerciseSolution>();
    }

    /// <summary>
    /// Initializes a new instance of the MultiPageSolutionContainer class.
    /// </summary>
    /// <param name="oInnerType">Type oInnerType.</param>
    public MultiPageSolutionContainer(Type oInnerType)
      : this()
    {
      m_oInnerType = oInnerType;
    }
    #endregion

    #region Properties

    /// <summary>
    /// Holds all page results.
    /// </summary>
    [XmlElement(Order=1)]
    public List<StudentContentTypeExerciseSolution> PageResults
    {
      get
      {
        return m_oPageResults;
      }
      set
      {
        if (!object.ReferenceEquals(m_oPageResults, value))
        {
          m_oPageResults = value;
          OnPropertyChanged("PageResults");
        }
      }
    }

    /// <summary>
    /// Defines the name of the ContentType of the page results.
    /// </summary>
    [XmlElement(Order=2)]
    public string InnerType
    {
      get
      {
        return m_oInnerType.ToString();
      }
      set
      {
        Type oType = Type.GetType(value);
        if (!object.ReferenceEquals(m_oInnerType, oType))
        {
          m_oInnerType = oType;
          OnPropertyChanged("InnerType");
        }
      }
    }

    /// <summary>
    /// Defines the page currently analyzed.
    /// </summary>
    [XmlIgnore]
    public int? CurrentPage
    {
      get;
      set;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Does the create inner values.
    /// </summary>
    /// <param name="eEvaluationType">The evaluation type.</param>
    protected override void DoSetInnerValues(EvaluationType eEvaluationType)
    {
      int? iTotalLessonWords = null;
      int? iCorrectAnswers = null;
      int? iWrongAnswers = null;
      int? iHelpCount = null;
      int? iNotAnswered = null;
      int? iExternalEvaluationCount = null;

      // A page that needs a tutor makes the container and all its pages External already on the
      // first Evaluate, as the container's summed count would on the next one.
      if (m_oPageResults.Any(oPage => oPage.ExternalEvaluationCount > 0))
      {
        eEvaluationType = EvaluationType.External;
        m_eEvaluationType = eEvaluationType;
      }

      foreach (StudentContentTypeExerciseSolution oPageResult in m_oPageResults)
      {
        // Every page is given the container's evaluation type.
        oPageResult.ExerciseEvaluationType = eEvaluationType;

        if (oPageResult.TotalLessonWords.HasValue)
        {
          iTotalLessonWords = iTotalLessonWords == null ? oPageResult.TotalLessonWords.Value :
            iTotalLessonWords.Value + oPageResult.TotalLessonWords.Value;
        }

        if (oPageResult.CorrectAnswers.HasValue)
        {
          iCorrectAnswers = iCorrectAnswers == null ? oPageResult.CorrectAnswers.Value :
            iCorrectAnswers.Value + oPageResult.CorrectAnswers.Value;
        }

        if (oPageResult.WrongAnswers.HasValue)
        {
          iWrongAnswers = iWrongAnswers == null ? oPageResult.WrongAnswers.Value :
            iWrongAnswers.Value + oPageResult.WrongAnswers.Value;
        }

        if (oPageResult.HelpCount.HasValue)
        {
          iHelpCount = iHelpCount == null ? oPageResult.HelpCount.Value :
            iHelpCount.Value + oPageResult.HelpCount.Value;
        }

        if (oPageResult.NotAnswered.HasValue)
        {
          iNotAnswered = iNotAnswered == null ? oPageResult.NotAnswered.Value :
            iNotAnswered.Value + oPageResult.NotAnswered.Value;
        }

        if (oPageResult.ExternalEvaluationCount.HasValue)
        {
          iExternalEvaluationCount = iExternalEvaluationCount == null ? oPageResult.ExternalEvaluationCount.Value :
            iExternalEvaluationCount.Value + oPageResult.ExternalEvaluationCount.Value;
        }
      }

      m_iTotalLessonWords = iTotalLessonWords;
      m_iCorrectAnswers = iCorrectAnswers;
      m_iWrongAnswers = iWrongAnswers;
      m_iHelpCount = iHelpCount;
      m_iNotAnswered = iNotAnswered;
      m_iExternalEvaluationCount = iExternalEvaluationCount;
    }

    /// <summary>
    /// Gets a solution for a specific page.
    /// </summary>
    /// <param name="iPage">The current page.</param>
    public StudentContentTypeExerciseSolution GetPageSolution( int iPage )
    {
      while ( iPage + 1 > m_oPageResults.Count )
      {
        ConstructorInfo oCtror = m_oInnerType.GetConstructor( new Type[0] );
        StudentContentTypeExerciseSolution oSolution = oCtror.Invoke( null ) as StudentContentTypeExerciseSolution;
        if ( oSolution != null )
        {
          oSolution.IncrementTotalWordsOnAnalyze = this.IncrementTotalWordsOnAnalyze;

          // reset totalwords if analyzer already adds them 
          if ( oSolution.IncrementTotalWordsOnAnalyze )
            oSolution.TotalLessonWords = 0;

          // A new page's counts start at 0 only where the container already tracks that count, so
          // summing keeps null meaning "not tracked".
          if ( CorrectAnswers != null )
            oSolution.CorrectAnswers = 0;
          if ( WrongAnswers != null )
            oSolution.WrongAnswers = 0;
          if ( HelpCount != null )
            oSolution.HelpCount = 0;
          if ( NotAnswered != null )
            oSolution.NotAnswered = 0;
          if ( ExternalEvaluationCount != null )
            oSolution.ExternalEvaluationCount = 0;

          m_oPageResults.Add( oSolution );
        }
        if ( oSolution == null )
          return oSolution;
      }

      return m_oPageResults[ iPage ];
    }

    /// <summary>
    /// Gets Solution for the current page.
    /// </summary>
    /// <returns></returns>
    public StudentContentTypeExerciseSolution GetCurrentPageSolution()
    {
      if ( CurrentPage != null )
        return GetPageSolution( CurrentPage.Value );

      return null;
    }
    #endregion 
  }
}
