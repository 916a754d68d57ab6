using System.Collections.Generic;

namespace LiftTrainerDynamicExerciseExtension.Interfaces
{
   /// <summary>
   /// One page of a vocable's inflection tables; GrammarList is the source of the quiz draw.
   /// </summary>
   public interface IFlectionPage
   {
      /// <summary>
      /// Das des IFlectionPage zugehörige Flexionsvokabel
      /// </summary>
      IFlectionVocable Vocable { get; }
      /// <summary>
      /// Liste aller Elemente einer Seite
      /// </summary>
      List<IFlectionElement> GrammarList { get; }
      /// <summary>
      /// Alle Ordner welche auf einer Seite verortet sind
      /// </summary>
      List<IFlectionFolder> Folders { get; }
      /// <summary>
      /// Gibt alle Seiten welchen auf die gleiche Grammar / Lexikonform zeigen wie die aktuelle.       
      /// </summary>
      /// <param name="strKey"></param>
      /// <returns></returns>
      List<IFlectionElement> GetSameWrittenElements(string strKey);
   }
}
