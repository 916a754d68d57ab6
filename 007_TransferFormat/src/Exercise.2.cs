/*
 * Abstract base for every exercise type in the transfer format, together with a temp path that is
 * kept only in memory. Concrete exercises implement Copy and Merge. They pass their own state
 * along and then call the protected DoCopy and DoMerge here, so the temp path travels with each
 * copy or merge. Property changes are reported through INotifyPropertyChanged, using
 * OnPropertyChanged, which derived classes share.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TransferFormat
{
  // The XmlInclude list tells XmlSerializer which derived types may appear wherever an Exercise is
  // declared. A subclass missing from this list cannot be serialized through an Exercise-typed
  // member.
  [Serializable]
  [XmlInclude(typeof(ClozeExercise))]
  [XmlInclude(typeof(TextInputExercise))]
  [XmlInclude(typeof(CrosswordExercise))]
  [XmlInclude(typeof(TakeItImageExercise))]
  [XmlInclude(typeof(PuzzleExercise))]
  [XmlInclude(typeof(ChoiceQuestionExercise))]
  [XmlInclude(typeof(TextDragNDropExercise))]
  [XmlInclude(typeof(Assign2ImageCategoryExercise))]
  [XmlInclude(typeof(DragDropImageExercise))]
  [XmlInclude(typeof(ClozeTestExercise))]
  [XmlInclude(typeof(TakeItTextExercise))]
  [XmlInclude(typeof(TextDragAndDrop2CategoriesExercise))]
  [XmlInclude(typeof(LatinAnalysisExercise))]
  [XmlInclude(typeof(SantiaTextExercise))]
  [XmlInclude(typeof(ImageDragAndDrop2CategoriesExercise))]
  [XmlInclude(typeof(BeautifulImageExercise))]
  [XmlInclude(typeof(BeautifulImageMixedExercise))]
  [XmlInclude(typeof(BeautifulMixedImageOnWordExercise))]
  [XmlInclude(typeof(BeautifulMixedImageUnderWordExercise))]
  [XmlInclude(typeof(PairExercise))]
  [XmlInclude(typeof(SolutionExplorerExercise))]
  [XmlInclude(typeof(LanguageAreaDialogExercise))]
  [XmlInclude(typeof(LanguageAreaGapExercise))]
  [XmlInclude(typeof(LanguageAreaMatchableExercise))]
  [XmlInclude(typeof(LanguageAreaBlingExercise))]
  [XmlInclude(typeof(LanguageAreaDropDownExercise))]
  [XmlInclude(typeof(FuenfzehnTageMaterialExercise))]
  [XmlInclude(typeof(TakeItTextImageDescriptionExercise))]
  [XmlInclude(typeof(MissingLetterExercise))]
  [XmlInclude(typeof(SortTextCategoryExercise))]
  [XmlInclude(typeof(DifferenceExercise))]
  [XmlInclude(typeof(LanguageAreaMatchTextsExercise))]
  public abstract class Exercise : INotifyPropertyChanged
  {
    public const string RESOURCEPATH = "ExerciseResources";

    private string m_strTempPath;
  
    // XmlSerializer needs this parameterless constructor, so a deserialized exercise always starts
    // with an empty temp path.
    public Exercise() : this(string.Empty)
    {
    }

    public Exercise(string strTempPath)
    {
      m_strTempPath = strTempPath;
    }

    public abstract ExerciseType GetExerciseType();

    public abstract void CompressResources(ExerciseChain oExerciseChain);

    public abstract Exercise Copy();

    // Copies only the temp path, and raises no notification; subclass overloads copy their own
    // fields and chain here.
    protected void DoCopy(Exercise oCopy)
    {
      oCopy.m_strTempPath = m_strTempPath;
    }

    public abstract void Merge(Exercise oMergeobject);

    // Throws on null, then overwrites the temp path unconditionally, even with an empty value, and
    // raises no change notification.
    protected void DoMerge(Exercise oMergeobject)
    {
      if (oMergeobject == null) throw new ArgumentNullException("oMergeobject");
      m_strTempPath = oMergeobject.m_strTempPath;
    }

    // The temp path is not written to XML, so it has to be set again after loading.
    [XmlIgnore]
    public string TempPath
    { 
      get
      {
        return m_strTempPath;
      }
      set
      {
        m_strTempPath = value;
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;
    // Raises the event only when at least one handler is attached; with none, the call does
    // nothing.
    protected void OnPropertyChanged(string strObjectName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
      }
    }
  }
}
