/*
 * String constants for gerundive categories, keyed by German labels.
 */
namespace TransferFormat.LanguageDB.Objects
{
  public class Gerundive
  {
    public const string DEPONENTIA = "Deponentia";
    public const string CASE = "Kasus";
    public const string NUMERUS = "Numerus";

    public Gerundive()
    {
    }
  }
}
