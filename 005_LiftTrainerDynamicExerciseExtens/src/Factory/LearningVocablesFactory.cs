/*
 * Builds a vocable exercise page from an opaque vocable object: the abstract accessors,
 * implemented by a subclass, supply the word, forms, foreign words and wave number, and then one
 * synonym element is added per translation index. The vocable is passed as object, so every
 * accessor must accept whatever the subclass's DoLoadVocables returns.
 */
using System.Collections;
using System.Collections.Generic;
using TransferFormat.StaticDynamicExercises.Objects;

namespace LiftTrainerDynamicExerciseExtension.Factory
{
   public abstract class LearningVocablesFactory : ExerciseFactory
   {
      public abstract int GetVocablesCount( List<int> oLessons,string strSeriesCode  );

      public abstract int GetTranslationsCount( object oVocable );
      public abstract string GetVocableWord( object oVocable  );
      public abstract string GetVocableTranslationsString(object oVocable, int iTranslationIndex);
      public abstract string[] GetVocableTranslations(object oVocable, int iTranslationIndex);
      public abstract string GetVocableFormenCaveString( object oVocable  );
      public abstract List<string> GetTranslationJunkturs ( object oVocable, int iTranslationIndex );
      public abstract List<string> GetVocableForeignWords ( object oVocable );
      public abstract IList DoLoadVocables(List<int> aLessons, string strSeriesCode );
      public abstract string GetVocableWaveNumber( object oVocable );
      public abstract List<string> GetAllExistingTranslations( object oVocable, int iTranslationIndex );
      public abstract List<List<string>> GetAllVocableTranslations( object oVocable );
      public abstract string GetVocableAllTranslationsString(object oVocable, int iTranslationIndex);

      public LearningVocablesExercisePage GenerateExercisePage( object oVocable )
      {
         var oExercisePage = new LearningVocablesExercisePage();
         oExercisePage.Vocable = GetVocableWord( oVocable );
         oExercisePage.FormsCave = GetVocableFormenCaveString( oVocable );
         oExercisePage.ForeignWords = GetVocableForeignWords( oVocable );
         oExercisePage.WaveNumberResource = GetVocableWaveNumber( oVocable );


         var aSynonyms = new List<LearningVocablesSynonymElement>();
         // GetTranslationsCount is called again on every pass. A count of zero leaves Synonyms as
         // an empty list. For a count of 3, indexes 0, 1 and 2 each add one element, in that
         // order.
         for ( int iTranslationsIndex = 0; iTranslationsIndex < GetTranslationsCount( oVocable ); iTranslationsIndex++)
         {
            var oSynonymElement = new LearningVocablesSynonymElement();
            // The returned array is copied into a new list, so GetVocableTranslations must not
            // return null; the List constructor throws on a null collection.
            oSynonymElement.ExerciseTranslations = new List<string>( GetVocableTranslations( oVocable, iTranslationsIndex ) );
            oSynonymElement.AllPossibleTranslations = GetAllExistingTranslations( oVocable, iTranslationsIndex );
            oSynonymElement.TranslationsString = GetVocableTranslationsString( oVocable, iTranslationsIndex );
            oSynonymElement.Exemplum = GetTranslationJunkturs( oVocable, iTranslationsIndex );
            aSynonyms.Add( oSynonymElement );
         }
         oExercisePage.Synonyms = aSynonyms;
         return oExercisePage;
      }

      /// <summary>
      /// Forwards to the base Dispose only while Disposed is still false, so a repeated call does
      /// nothing here.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if ( !Disposed )
         {
            base.Dispose( disposing );
         }
      }
   }
}
