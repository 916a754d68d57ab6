using System.Collections;
namespace LiftTrainerDynamicExerciseExtension.Interfaces
{
   public interface IFlectionElement
   {      
      /// <summary>
      /// Page that GenerateNextUsedFlectionElement uses to find same-written siblings.
      /// </summary>
      IFlectionPage Page { get; }
      /// <summary>
      /// gibt den Wert des Werts der Grammar-Tabelle z.B. suppositum
      /// </summary>
      string FlectionName{ get; }
      /// <summary>
      /// gibt den Wert des Werts der Grammar-Tabelle z.B. suppositus, -us, -um
      /// </summary>        
      string FlectionValue{ get; }
      /// <summary>
      /// gibt den Wert der Folder-Hierarchie z.B. "Perfekt Aktiv
      /// </summary>
      IFlectionFolder Folder{ get; }
      /// <summary>
      /// gibt die Form der Tabelle auf welche das Element weist (das was beim vokabel steht also z.B.  Infinitiv Aktiv, Suppinum Akkusativ Maskulinum, ...)
      /// </summary>
      int FormId{ get; }
      /// <summary>
      /// Display flags; the quiz draw above does not read them.
      /// </summary>
      bool IsShowValue { get; }
      bool IsExisting { get; }
      bool IsLearnFlection { get; }
      IEnumerable FormValuesAsEnumerable { get; }
   }
}
