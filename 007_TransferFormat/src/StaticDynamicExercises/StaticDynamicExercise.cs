/*
 * Abstract base for the static-dynamic exercises, which adds a DynamicExerciseType on top of
 * Exercise. Its XmlInclude list registers the concrete types for XmlSerializer. The DoCopy and
 * DoMerge overloads handle Type and then chain to Exercise for the temp path.
 */
using System;
using System.Xml.Serialization;

using TransferFormat.LicenceExport;

namespace TransferFormat.StaticDynamicExercises
{
  [Serializable]
  [XmlInclude(typeof(MemoryExercise))]
  [XmlInclude(typeof(AssignFour2FourExercise))]
  [XmlInclude(typeof(CounterCouplesExercise))]
  [XmlInclude(typeof(LearningVocablesExercise))]
  [XmlInclude(typeof(Assign2CategoryExercise))]
  [XmlInclude(typeof(FlippingTheCoinExercise))]
  [XmlInclude(typeof(LearningGrammarExercise))]
  [XmlInclude(typeof(OneFromFourExercise))]
  [XmlInclude(typeof(InflectTimeExercise))]
  public abstract class StaticDynamicExercise : Exercise
  {
    private DynamicExerciseType m_eType;

    public StaticDynamicExercise() : this(string.Empty)
    {
    }

    public StaticDynamicExercise(string strTempPath) : base(strTempPath)
    {
    }

    [XmlElement(Order = 1)]
    public DynamicExerciseType Type
    {
      get
      {
        return m_eType;
      }
      set
      {
        if (m_eType != value)
        {
          m_eType = value;
          OnPropertyChanged("Type");
        }
      }
    }

    /// <summary>
    /// Type is set on the field directly, so the copy raises no notification.
    /// </summary>
    protected void DoCopy(StaticDynamicExercise oCopy)
    {
      oCopy.m_eType = this.m_eType;

      base.DoCopy(oCopy);
    }

    protected void DoMerge(StaticDynamicExercise oMergeobject)
    {
      if (oMergeobject == null) throw new ArgumentNullException("oMergeobject");

      // Goes through the Type setter, so listeners hear about a real change; the temp path is then
      // taken over by the base.
      if (!object.Equals(oMergeobject.m_eType, this.m_eType))
      {
        this.Type = oMergeobject.m_eType;
      }
      base.DoMerge(oMergeobject);
    }
  }
}
