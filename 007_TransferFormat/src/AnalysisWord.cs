using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace TransferFormat
{
   /// <summary>
   /// Word for analysis exercise (copy and merge needed for "true" notifications)
   /// </summary>
   [Serializable]
   public class AnalysisWord : Word
   {
      int m_iVocableId;
      int m_iCompleteformId;
      List<int> m_oTranslationIds;
      bool m_bIgnore;


      [XmlElement(Order = 1)]
      /// <summary>
      /// References to the vocable, where the right analysis result can be retrieved
      /// </summary>
      public int VocableId
      {
         get
         {
            return m_iVocableId;
         }
         set
         {
            m_iVocableId = value;
         }
      }

      [XmlElement(Order = 2)]
      /// <summary>
      /// References to the completeform,, where the right analysis result can be retrieved
      /// </summary>
      public int CompleteformId
      {
         get
         {
            return m_iCompleteformId;
         }
         set
         {
            m_iCompleteformId = value;
         }
      }

      [XmlElement(Order = 3)]
      /// <summary>
      /// References to the translations, where the right analysis result can be retrieved
      /// </summary>
      public List<int> TranslationIds
      {
         get
         {
            return m_oTranslationIds;
         }
         set
         {
            m_oTranslationIds = value;
         }
      }

      [XmlElement(Order = 4)]
      /// <summary>
      /// Indicates if this word has to ignored (e.g. line breaks)
      /// </summary>
      public bool Ignore
      {
         get
         {
            return m_bIgnore;
         }
         set
         {
            m_bIgnore = value;
         }
      }

      protected override void DoCopy(Word oCopy)
      {
         base.DoCopy(oCopy);
         AnalysisWord oAnalysisCopy = oCopy as AnalysisWord;
         if (oAnalysisCopy != null)
         {
            oAnalysisCopy.m_iVocableId = m_iVocableId;
            oAnalysisCopy.m_iCompleteformId = m_iCompleteformId;
            oAnalysisCopy.m_oTranslationIds = m_oTranslationIds == null ? null : new List<int>(m_oTranslationIds);
            oAnalysisCopy.m_bIgnore = m_bIgnore;
         }
      }

      /// <summary>
      /// Always creates an AnalysisWord, so the copy keeps its runtime type; the fields are filled
      /// by DoCopy.
      /// </summary>
      public override TextItem Copy()
      {
         AnalysisWord oCopy = new AnalysisWord();
         DoCopy(oCopy);
         return oCopy;
      }

      public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
      {
         base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
      }

      /// <summary>
      /// Merging with anything other than an AnalysisWord passes null on, and DoMerge then throws
      /// ArgumentNullException.
      /// </summary>
      public override void Merge(TextItem oMergeobject)
      {
         DoMerge(oMergeobject as AnalysisWord);
      }

      /// <summary>
      /// The null check runs before the base merge, so a failed cast leaves this word unchanged.
      /// </summary>
      protected override void DoMerge(Word oMergeobject)
      {
         if (oMergeobject == null)
         {
            throw new ArgumentNullException("oMergeobject");
         }
         base.DoMerge(oMergeobject);
      }
   }
}
