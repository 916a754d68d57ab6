/*
 * Abstract TextItem subclass that registers AnalysisWord and CrosswordWord for XmlSerializer. Its
 * DoCopy, ModifyForPrint and DoMerge only forward to TextItem, so subclasses can chain through a
 * Word-typed overload.
 */
using System;
using System.Xml.Serialization;
using TransferFormat.Crossword;

namespace TransferFormat
{
  [Serializable]
  [XmlInclude(typeof(AnalysisWord))]
  [XmlInclude(typeof(CrosswordWord))]
  public abstract class Word : TextItem
  {
    protected virtual void DoCopy(Word oCopy)
    {
      base.DoCopy(oCopy);
    }

    public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
    {
      base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
    }

    protected virtual void DoMerge(Word oMergeobject)
    {
      // This null check comes before the base call, which checks again.
      if (oMergeobject == null) throw new ArgumentNullException("oMergeobject");

      base.DoMerge(oMergeobject);
    }
  }
}
