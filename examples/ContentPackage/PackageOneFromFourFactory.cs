/*
 * Serves one-from-four exercises from a fixed, in-memory list of Latin vocables, selected by
 * lesson or by word class. The base class receives each vocable as an object, and each accessor
 * override casts it back to PackageVocable to read its word, word class or translations. Series
 * codes are accepted but ignored throughout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LiftTrainerDynamicExerciseExtension.Factory;

namespace ContentPackage
{
    /// <summary>
    /// Eine Vokabel der Beispiel-Lektionen.
    /// </summary>
    public class PackageVocable
    {
        public PackageVocable(int iLesson, string strWord, string strWordClass, params string[] aTranslations)
        {
            Lesson = iLesson;
            Word = strWord;
            WordClass = strWordClass;
            // Copies the params array into a list, so called with no translations the list is
            // empty.
            Translations = new List<string>(aTranslations);
        }

        public int Lesson { get; private set; }
        public string Word { get; private set; }
        public string WordClass { get; private set; }
        public List<string> Translations { get; private set; }
    }

    /// <summary>
    /// "1 aus 4" über die wenigen Vokabeln des Pakets.
    /// </summary>
    public class PackageOneFromFourFactory : OneFromFourFactory
    {
        /// <summary>
        /// This list is static and shared by every factory instance. Lesson 1 holds four vocables
        /// (amicus, servus, dominus, amare), lesson 2 holds three and lesson 3 holds one.
        /// </summary>
        public static readonly List<PackageVocable> Vocables = new List<PackageVocable>
        {
            new PackageVocable(1, "amicus", "Substantiv", "Freund"),
            new PackageVocable(1, "servus", "Substantiv", "Sklave", "Diener"),
            new PackageVocable(1, "dominus", "Substantiv", "Herr"),
            new PackageVocable(2, "porta", "Substantiv", "Tor", "Tür"),
            new PackageVocable(2, "equus", "Substantiv", "Pferd"),
            new PackageVocable(3, "villa", "Substantiv", "Landhaus"),
            new PackageVocable(1, "amare", "Verb", "lieben"),
            new PackageVocable(2, "videre", "Verb", "sehen")
        };

        public override int GetVocablesCount(List<int> oLessons, string strSeriesCode)
        {
            // For lessons {1, 2} this counts 7, the same number DoLoadVocables returns for those
            // lessons.
            return Vocables.Count(v => oLessons.Contains(v.Lesson));
        }

        public override IList DoLoadVocables(List<int> oLessons, string strSeriesCode)
        {
            return Vocables.Where(v => oLessons.Contains(v.Lesson)).ToList();
        }

        public override IList DoLoadVocables(string strSeriesCode, string strWordClass)
        {
            // Word classes are compared exactly and case-sensitively: "Verb" gives amare and
            // videre, while "verb" gives none.
            return Vocables.Where(v => v.WordClass == strWordClass).ToList();
        }

        public override string GetWordClassName(object oVocable)
        {
            // Any object that is not a PackageVocable throws InvalidCastException here, and so do
            // the next two methods.
            return ((PackageVocable)oVocable).WordClass;
        }

        public override string GetVocableWord(object oVocable)
        {
            return ((PackageVocable)oVocable).Word;
        }

        public override List<String> GetAllTranslationWords(object oVocable)
        {
            // Returns a copy, so a caller that changes the list leaves the vocable unchanged.
            return new List<string>(((PackageVocable)oVocable).Translations);
        }

        public override string GetVocableWaveNumber(object oVocable)
        {
            // No vocable has a sound number, so every vocable gives null.
            return null;
        }
    }
}
