/*
 * Stateless holders of German label strings for Latin verb categories: the outer class names the
 * categories, and the nested classes list the values for two of them.
 */
namespace TransferFormat.LanguageDB.Objects
{
  public class Verb
  {
    public const string CONJUNGATION = "Konjugation";
    public const string DEPONENTIA = "Deponentia";
    public const string DIATHESE = "Diathese";
    public const string MODUS = "Modus";
    public const string PERSON = "Person";
    public const string TEMPUS = "Tempus";
    public const string NUMERUS = "Numerus";

    public Verb()
    {
    }

    /// <summary>
    /// Labels for the conjugation classes, ending with one catch-all label for special cases.
    /// </summary>
    public class Conjugation
    {
      public const string A = "a-Konjugation";
      public const string E = "e-Konjugation";
      public const string I = "i-Konjugation";
      public const string CONSONANTAL = "konsonantische Konjugation";
      public const string SPECIAL = "Spezialfälle";

      public Conjugation()
      {
      }
    }

    /// <summary>
    /// "Deponentia" appears both as a category key on Verb and as a value here, next to variants
    /// for -ior verbs and for semideponents.
    /// </summary>
    public class Deponentia
    {
      public const string DEP = "Deponentia";
      public const string DEP_IOR = "Dep.auf -ior";
      public const string SEMDEP = "Semideponentia";
      public const string SEMDEP_IOR = "Semidep.auf -ior";
      
      public Deponentia()
      {
      }
    }
  }
}
