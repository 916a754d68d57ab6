/*
 * Describes a weightable folder on a flection page, with its name, headline, column count and
 * elements fetched per column index.
 */
using System.Collections.Generic;
using TransferFormat;

namespace LiftTrainerDynamicExerciseExtension.Interfaces
{
   public interface IFlectionFolder : IWeightable
   {
      int Columns { get; }
      IFlectionPage Page { get; }
      string FolderName { get; }
      List<IFlectionElement> GetColumn( int iColumn );
      string GetHeadLine();
   }
}
