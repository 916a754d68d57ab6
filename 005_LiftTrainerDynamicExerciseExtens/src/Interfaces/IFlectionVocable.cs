using System.Collections.Generic;

namespace LiftTrainerDynamicExerciseExtension.Interfaces
{
   /// <summary>
   /// A vocable with inflection tables; Vocable is the headword prepended by GetFormString in the
   /// factory.
   /// </summary>
   public interface IFlectionVocable 
   {      
      string Form { get; }
      string Vocable { get; }
      
      string GetFormString();      
      /// <summary>
      /// The quiz draw always passes false.
      /// </summary>
      List<IFlectionPage> GetPages( bool bShowNotLearnForms );  //(true): alle, (false): nur die welche auch tatsächlich abgefragt werden

      /// <summary>
      /// Diese Methode existiert ursprünglich für die Grammarcoverage.
      /// 
      /// Ziel: Es soll von einer bestimmten Vokabel aus allen Grammarvokabeln der gleichen Wordclass ausgewählt werden, welche den gleichen Wert der Coverageanzeige haben (bspw. Es wurden noch Flexionen auf einer Seite gefunden welche den gleichen itPD Flexionen haben - für die Sie einen selben Wert aufzufinden ist.).
      /// </summary>
      /// <param name="strElementValue"></param>
      /// <returns></returns>
      List<IFlectionFolder> GetAllFoldersToShow( string strElementValue );
   }
}
