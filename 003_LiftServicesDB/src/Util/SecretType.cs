/*
 * Kinds of secret, password or signature, with German display names. Undefined is the default 0.
 */
namespace LiftServicesDB.Util
{
    using Talsara.Converter;

    /// <summary>
    /// enum SecretType
    /// </summary>
    public enum SecretType
    {
        [EnumFriendlyName("Undefiniert")]
        Undefined = 0,

        [EnumFriendlyName("Passwort")]
        Password = 1,

        [EnumFriendlyName("Signatur")]
        Signature = 2,
    }
}
