using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LiftServicesShared.Util;
using SharedElements.Tools;
using LiftTrainerDynamicExerciseExtension.Interfaces;
using TransferFormat;
using TransferFormat.DynamicExercises;
using TransferFormat.LicenceExport;
using TransferFormat.StaticDynamicExercises.Objects;
using log4net;
using System.Reflection;

namespace LiftTrainerDynamicExerciseExtension.Factory
{
   /// <summary>
   /// Base for grammar quiz generators; pages draw random inflected forms and avoid repeats while
   /// unused vocables remain.
   /// </summary>
   public abstract class LearningGrammarFactory : ExerciseFactory
   {
      private static readonly ILog s_oLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      public abstract int GetFormsCount( List<int> oLessons, string strSeriesCode, DynamicExerciseParamType oWordclass, bool bUseOnlyLessonWords, int iLimit );      
      public abstract List<IFlectionVocable> DoLoadFlectionVocables( List<int> oLessons, string strSeriesCode, DynamicExerciseParamType oWordclass, bool bUseOnlyLessonWords );
      
      /// <summary>
      /// Liest aus der Datenbank alle Wortarten welche in den gegebenen Lektionen und im Wortart-Multiselect-Container vorkommen
      /// </summary>
      /// <param name="strSeriesCode"></param>
      /// <param name="oLessons"></param>
      /// <param name="oWordclass"></param>
      /// <param name="oSelectedLessons"></param>
      /// <param name="oMultiSelectList"> die Kategorie "Kategorienmix 1. bzw. 2. Rolle mischen" hat im DynamicExercises.xml die MultiSelectList "Gemischte Lektion - Auswahl" als Child - daher werden hier die Child-ID's aus der DynamicExercises.xml "wrdcls_*" gesetzt, welche dann auch in xml angewendet wird - sind weniger als 2 Wortarten frei welche für die Categorie-Auswahl übrig bleiben - dann kann die Category nicht angezeigt werden</param>
      /// <returns></returns>
      public abstract List<IntellegoWordclass> GetCategories( string strSeriesCode, List<int> oLessons, DynamicExerciseParamType oWordclass, ReadOnlyCollection<int> oSelectedLessons, ref List<string> oMultiSelectList );

      /// <summary>
      /// Diese Methode dient der Merge der Antworten anhand der Attributnamen, welche aus der DynamicExercises.xml gelesen werden
      /// </summary>
      /// <param name="oVocables"></param>
      /// <param name="oAttributes"></param>
      /// <returns></returns>
      public abstract List<string> MergeSolutionsByAttributes( List<IFlectionElement> oVocables, List<string> oAttributes );
      public abstract List<IFlectionElement> GetSameWrittenElements( object oPage, string strValue );
      public abstract List<FlectionFolderMatrix> GetFoldersAsMatrix( IFlectionVocable oVocable, IFlectionElement oFlection );
      public abstract FlectionFolderMatrix GetFoldersAsMatrix( IFlectionFolder oFolder, IFlectionElement oFlection );

      /// <summary>
      /// Asks for the form name and expects its written value; returns null once both lists are
      /// empty and nothing could be drawn.
      /// </summary>
      public LearningGrammarFormoExercisePage GenerateFormoExercisePage( List<IFlectionVocable> oUnusedFlectionVocableList,Dictionary<IFlectionVocable, List<IFlectionElement>> oUsedFlectionVocableList )
      {            
         IFlectionElement oElement = null;
         // A draw can yield null when a vocable has no queried elements, so keep drawing; every
         // call shrinks the unused list or a used entry, so the loop ends.
         while ( oElement == null && ( oUnusedFlectionVocableList.Count > 0 || oUsedFlectionVocableList.Count > 0 ) )
         {
            oElement = GenerateNextUsedFlectionElement( oUnusedFlectionVocableList, oUsedFlectionVocableList );
         }
         if ( oElement != null )
         {
            var oExercisePage = new LearningGrammarFormoExercisePage();
            oExercisePage.Question = oElement.FlectionName;
            // The infinitive is taken from the element's own page vocable, not from the lists
            // passed in.
            oExercisePage.Infinitiv = GetFormString( oElement.Folder.Page.Vocable );
            oExercisePage.Solution = oElement.FlectionValue;
            return oExercisePage;
         }
         return null;
      }


      /// <summary>
      /// Reverse direction of the formo page: shows the written value and expects the matching form
      /// names as solutions.
      /// </summary>
      public LearningGrammarIntellegoExercisePage GenerateIntellegoExercisePage( List<IFlectionVocable> oUnusedFlectionVocableList, Dictionary<IFlectionVocable, List<IFlectionElement>> oUsedFlectionVocableList, List<string> oAttributeMergeList)
      {
         IFlectionElement oElement = null;
         while ( oElement == null && ( oUnusedFlectionVocableList.Count > 0 || oUsedFlectionVocableList.Count > 0 ) )
         {
            oElement = GenerateNextUsedFlectionElement( oUnusedFlectionVocableList, oUsedFlectionVocableList );
         }

         if ( oElement != null )
         {
            var oExercisePage = new LearningGrammarIntellegoExercisePage();
            oExercisePage.Question = oElement.FlectionValue;
            oExercisePage.Infinitiv = GetFormString( oElement.Folder.Page.Vocable );

            // Matrix holen            
            oExercisePage.SolutionMatrixes = GetFoldersAsMatrix( oElement.Folder.Page.Vocable, oElement );
            
            // hier wird ermittelt welche Einträge auf der gleichen Seite noch gleich geschrieben sind
            List<IFlectionElement> aSameWrittenElements = GetSameWrittenElements( oElement.Folder.Page, oElement.FlectionValue );

            // With a null merge list Solutions is never set and the log check below is skipped.
            if ( oAttributeMergeList != null ) // nur wenn Attribut-Namen aus der DynamicExercises.xml gelesen werden
            {
               oExercisePage.Solutions = MergeSolutionsByAttributes( aSameWrittenElements, oAttributeMergeList );

               var iSolutionsCount = oExercisePage.Solutions.Count;
               // More than six merged answers is only logged; the page is still returned with all
               // of them.
               if ( iSolutionsCount > 6 )
               {
                  string strSolutionsCount = "";
                  foreach (string strSolution in oExercisePage.Solutions)
                  {
                     strSolutionsCount += "'" + strSolution + "', ";
                  }
                  s_oLog.Error("Es sind mehr als sechs Antwortmöglichkeiten für '" + oElement.FlectionValue + "'möglich: " + Environment.NewLine + strSolutionsCount);
               }
            }

            return oExercisePage;
         }
         return null;
      }

      /// <summary>
      /// Es werden zunächst die noch nicht benutzten Vokabeln verwendet:
      /// 
      /// Es wird eine Vokabel aus unused ausgewählt. Daraus wird eine zufällige Flexion ausgewählt, danach werden
      /// sämtliche gleich geschriebenen Geschwister der Flexion entfernt und die übrigen Flexionen in die Used-Liste verschoben,
      /// wobei die Vokabel aus der Unused-Liste entfernt wird.
      /// 
      /// Wenn keine unused Elemente mehr vorhanden sind, wird aus used ausgewählt und das ausgewählte Element samt seinen
      /// gleich geschriebenen Geschwistern entfernt; bleibt keine Flexion übrig, wird die Vokabel aus used entfernt.
      /// </summary>
      /// <param name="oUnusedFlectionVocableList">Liste der nicht benutzten Wordclass-Vocables</param>
      /// <param name="oUsedFlectionVocableList">Liste der benutzten Wordclass-Vocables</param>
      /// <returns></returns>
      private IFlectionElement GenerateNextUsedFlectionElement( List<IFlectionVocable> oUnusedFlectionVocableList, Dictionary<IFlectionVocable,List<IFlectionElement>> oUsedFlectionVocableList )
      {
         // Both lists are changed in place; the caller must keep passing the same instances across
         // pages for the no-repeat rule to hold.
         IFlectionVocable oVocable = null;
         IFlectionElement oElementToShow = null;

         if ( oUnusedFlectionVocableList.Count > 0 )
         {
            // aus den nicht benutzten FlectionVocablesList eines auswählen
            int iRandom = Randomizer.Instance.Next( oUnusedFlectionVocableList.Count );
            oVocable = oUnusedFlectionVocableList[iRandom];

            // nur die Seiten welche auch tatsächlich abgefragt werden
            List<IFlectionPage> oPageList = oVocable.GetPages( false );

            // eine (Gruppen-)Liste der einzelnen GrammarList-Elemente erstellen - aus welcher wir dann ein Zufallselement auswählen können
            List<IFlectionElement> oGrammarElementList = new List<IFlectionElement>();
            foreach (IFlectionPage oPage in oPageList)
            {
                foreach (IFlectionElement oElement in oPage.GrammarList)
                {
                    oGrammarElementList.Add(oElement);
                }
            }

            

            // A vocable without queried elements gives null here but is still removed below, so
            // the caller's loop moves on.
            if (oGrammarElementList.Count > 0)
            {
                // aus dieser Flexionen-Liste nun eine zufällige auswählen
                int iFlectionRandom = Randomizer.Instance.Next(oGrammarElementList.Count);
                oElementToShow = oGrammarElementList[iFlectionRandom];

                // In den benutzten Flexionsobjekten den Eintrag (und alle weiteren - welche gleich geschrieben sind) entfernen
                // und die übrigen in die Used-Liste legen              
                List<IFlectionElement> aSameWrittenGrammar = oElementToShow.Page.GetSameWrittenElements( oElementToShow.FlectionValue );
                // Same-written siblings are dropped too, so one displayed value counts for all
                // forms spelled alike; two forms spelled "amavi" are then asked only once.
                foreach (IFlectionElement oGrammar in aSameWrittenGrammar)
                {
                    oGrammarElementList.Remove(oGrammar);
                }
                // Only vocables with forms left go into the used dictionary, so used entries are
                // never empty.
                if ( oGrammarElementList.Count > 0 )
                {
                    // Add throws on a duplicate key; this is safe only because the vocable is
                    // taken from the unused list and removed right after.
                    oUsedFlectionVocableList.Add( oVocable, oGrammarElementList );
                }
            }
            
            oUnusedFlectionVocableList.Remove( oVocable );
         }
         else if ( oUsedFlectionVocableList.Count > 0 )
         {
            // aus den benutzten FlectionVocablesList eines auswählen
            int iRandom = Randomizer.Instance.Next( oUsedFlectionVocableList.Count );
            // Keys and Values of the same unchanged Dictionary enumerate in matching order, so
            // both ElementAt calls refer to the same entry.
            oVocable = oUsedFlectionVocableList.Keys.ElementAt( iRandom );
            var oGrammarElementList = oUsedFlectionVocableList.Values.ElementAt( iRandom );
            int iFlectionRandom = Randomizer.Instance.Next( oGrammarElementList.Count );
            oElementToShow = oGrammarElementList[iFlectionRandom];

            // hier werden die gleich geschriebenen Einträge aus den noch nicht abgefragten Grammar entfernt
            List<IFlectionElement> aSameWrittenGrammar = oElementToShow.Page.GetSameWrittenElements( oElementToShow.FlectionValue );
            foreach ( IFlectionElement oGrammar in aSameWrittenGrammar )
            {
               oGrammarElementList.Remove( oGrammar );
            }
            // The entry is removed once its last form is asked; this empties the dictionary and
            // ends the caller's loop.
            if ( oGrammarElementList.Count == 0 )
            {
               oUsedFlectionVocableList.Remove( oVocable );
            }  
         }
         return oElementToShow;
      }

      /// <summary>
      /// Ensures the form string starts with the vocable itself, e.g. "amo" with "amare, amavi"
      /// becomes "amo, amare, amavi"; a trailing comma from an empty form string is cut.
      /// </summary>
      private string GetFormString( IFlectionVocable oVocable )
      {
         string strVocableName = oVocable.Vocable;
         string strFormString = oVocable.GetFormString();
         // Ordinal comparison, so a culture or case difference still counts as not starting with
         // the vocable and gets it prepended.
         if ( strFormString.IndexOf( strVocableName, StringComparison.Ordinal ) != 0 )
            strFormString = strVocableName + ", " + strFormString;
         strFormString = strFormString.Trim();
         // Trims before and after, because the comma may sit behind spaces and removing it may
         // uncover more.
         strFormString = strFormString.TrimEnd( new[] { ',' } );
         strFormString = strFormString.Trim();
         return strFormString;
      }

      protected override void Dispose(bool disposing)
      {
         if ( !Disposed )
         {
            base.Dispose( disposing );
         }
      }
   }
}
