/*
 * Numbers the kinds of dynamic exercise. Each member has an explicit integer value and a German
 * display name attached through EnumFriendlyName from Talsara.Converter.
 */
using Talsara.Converter;

namespace TransferFormat.LicenceExport
{
    /// <summary>
    /// Each member carries an explicit value from 0 to 27 in order, so reordering the members does
    /// not change their numbers, and a new member needs an unused number.
    /// </summary>
    public enum DynamicExerciseType
    {
        /// <summary>
        /// Value 0 is what an unassigned field of this enum type holds.
        /// </summary>
        [EnumFriendlyName("Nicht definiert")]
        Undefinied = 0,
        [EnumFriendlyName("Vokabeln lernen")]
        LearningVocables = 1,
        [EnumFriendlyName("Grammatik lernen - Formo")]
        LearningGrammerFormo = 2,
        [EnumFriendlyName("Grammatik lernen - Intellego")]
        LearningGrammarIntellego = 3,
        [EnumFriendlyName("1 aus 4")]
        OneFromFour =4,
        /// <summary>
        /// This friendly name repeats the member name instead of giving a German text.
        /// </summary>
        [EnumFriendlyName("FlippingTheCoin")]
        FlippingTheCoin = 5,
        [EnumFriendlyName("Flektieren auf Zeit")]
        InflectTime = 6,
        [EnumFriendlyName("Memory")]
        Memory = 7,
        /// <summary>
        /// Every friendly name from value 8 to 27 ends with "zuordnen", and the part before the
        /// colon names the topic.
        /// </summary>
        [EnumFriendlyName("Sachfelder: zuordnen")]
        AssignThingFields = 8,
        [EnumFriendlyName("Wortfelder: zuordnen")]
        AssignWordFields = 9,
        [EnumFriendlyName("Wortfamilien: zuordnen")]
        AssignWordFamily = 10,
        [EnumFriendlyName("Wortarten: Grundformen zuordnen")]
        AssignBasisForm = 11,
        [EnumFriendlyName("Verben: Perfektbildung zuordnen")]
        AssignVerbPerfectCreation = 12,
        [EnumFriendlyName("Substantive: Genus zuordnen")]
        AssignSubstantiveGenus = 13,
        [EnumFriendlyName("Vokabeln: Sachfelder zuordnen")]
        AssignVocableThingFields = 14,
        [EnumFriendlyName("Vokabeln: Wortfelder zuordnen")]
        AssignVocableWordFields = 15,
        [EnumFriendlyName("Vokabeln: Wortfamilien zuordnen")]
        AssignVocableWordFamily = 16,
        [EnumFriendlyName("Vokabeln: Wortarten zuordnen")]
        AssignVocableWordKind = 17,
        [EnumFriendlyName("Vokabeln: Perfektbildung zuordnen")]
        AssignVocablePerfectCreation = 18,
        [EnumFriendlyName("Vokabeln: Genus zuordnen")]
        AssignVocableGenus = 19,
        [EnumFriendlyName("Wortarten: Formen zuordnen")]        
        AssignWordkindForms = 20,
        [EnumFriendlyName("Substantive: Deklination zuordnen")]
        AssignSubstantiveDeclension = 21,
        [EnumFriendlyName("Substantive: Kasus zuordnen")]
        AssignSubstantiveCase = 22,
        [EnumFriendlyName("Verben: Formen zuordnen")]
        AssignVerbForms = 23,
        [EnumFriendlyName("Verben: Konjugationen zuordnen")]
        AssignVerbConjugation = 24,
        [EnumFriendlyName("Verben: Tempus zuordnen")]
        AssignVerbTense = 25,
        [EnumFriendlyName("Verben: Modus zuordnen")]
        AssignVerbMood = 26,
        [EnumFriendlyName("Verben: Genus verbi zuordnen")]
        AssignGenusVerbi = 27
    }
}
