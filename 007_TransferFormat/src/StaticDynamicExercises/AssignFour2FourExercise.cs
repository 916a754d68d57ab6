using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using TransferFormat.LicenceExport;
using TransferFormat.StaticDynamicExercises.Objects;

namespace TransferFormat.StaticDynamicExercises
{
  [Serializable]
  public class AssignFour2FourExercise : StaticDynamicExercise
  {
    private string m_strCategory;
    private List<AssignFour2FourPage> m_oPages;

    public AssignFour2FourExercise()
      : this(string.Empty)
    {
    }

    public AssignFour2FourExercise(string strTempPath)
      : base(strTempPath)
    {
    }

    [XmlElement(Order = 1)]
    public string Category
    {
      get
      {
        return m_strCategory;
      }
      set
      {
        if (m_strCategory != value)
        {
          m_strCategory = value;
          OnPropertyChanged("Category");
        }
      }
    }

    [XmlElement(Order = 2)]
    public List<AssignFour2FourPage> Pages
    {
      get
      {
        return m_oPages;
      }
      set
      {
        // The check is on reference, so assigning the same list instance again raises no
        // notification.
        if (!Object.ReferenceEquals(m_oPages, value))
        {
          m_oPages = value;
          OnPropertyChanged("Pages");
        }
      }
    }

    public override ExerciseType GetExerciseType()
    {
      // Uses the full runtime type name, so a subclass would report its own name with the same
      // version.
      return new ExerciseType(this.GetType().ToString(), new Version(1, 0, 0, 0));
    }

    public override void CompressResources(ExerciseChain oExerciseChain)
    {
      return;
    }

    public override Exercise Copy()
    {
      AssignFour2FourExercise oExercise = new AssignFour2FourExercise(this.TempPath);

      // Overload resolution picks this class's DoCopy, which in turn reaches
      // StaticDynamicExercise.DoCopy and then Exercise.DoCopy. The copy therefore gets Type, temp
      // path, Category and Pages.
      DoCopy(oExercise);

      return oExercise;
    }

    protected void DoCopy(AssignFour2FourExercise oCopy)
    {
      base.DoCopy(oCopy);
      oCopy.Category = this.Category;
      // Makes a new list with the same page objects inside it, so both copies share the pages.
      oCopy.Pages = this.Pages == null ? null : new List<AssignFour2FourPage>(this.Pages);
    }

    public override void Merge(Exercise oMergeobject)
    {
      // A different exercise type makes the cast return null, which DoMerge rejects by throwing.
      DoMerge(oMergeobject as AssignFour2FourExercise);
    }

    protected void DoMerge(AssignFour2FourExercise oMergeobject)
    {
      if (oMergeobject == null) throw new ArgumentNullException("oMergeobject");
      // Category and Pages are not merged here; only Type and the temp path are taken from the
      // other object, through the base classes.
      base.DoMerge(oMergeobject);
    }
  }
}
