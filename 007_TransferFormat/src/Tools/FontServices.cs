using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace TransferFormat.Tools
{
    /// <summary>
    /// Enthält alle verwendeten Fonts
    /// </summary>
    public class FontServices
    {
        /// <summary>
        /// Enthält alle möglichen Fonts, die in Trainer und Generator verwendet werden können
        /// </summary>
        public static ReadOnlyCollection<FontFamily> PossibleFonts
        {
            // Builds a new list and new FontFamily objects on every access; callers should cache
            // the result if they read it often.
            get
            {
                // Hier nun eine Liste aller möglichen verwendbaren Fonts erstellen!
                Uri oLocalFontUri = new Uri("pack://application:,,,/Generator;component/App.xaml.cs");

                return
                    new ReadOnlyCollection<FontFamily>(
                        new List<FontFamily>()
                            {
                                new FontFamily("Arial"), // Default: Arial
                                new FontFamily("Comic Sans MS"),
                                new FontFamily("Lucida Sans Unicode"),
                                new FontFamily(oLocalFontUri, @"/Fonts\#squeaky chalk sound"),
                                new FontFamily("Times New Roman")
                            });
            }
        }

        /// <summary>
        /// Gibt das passende FontFamily-Objekt für den Namen zurück.
        /// </summary>
        /// <param name="strFontname">Name der Schriftart.</param>
        /// <param name="oBaseUri">Der oBaseUri falls der Font nicht im System sondern in der Exe oder Resource-Dll liegt.</param>
        /// <returns>Das FontFamily-Objekt zu dem Namen.</returns>
        public static System.Windows.Media.FontFamily GetFontFamily(string strFontname, Uri oBaseUri)
        {
            // Tahoma is accepted here although PossibleFonts does not offer it, so older saved
            // font names still resolve.
            switch (strFontname)
            {
                // Null or empty means no font is chosen; callers get null and must fall back
                // themselves.
                case null:
                case "":
                    return null;
                case "Arial":
                    return new FontFamily("Arial");
                case "Comic Sans MS":
                    return new FontFamily("Comic Sans MS");
                case "Lucida Sans Unicode":
                    return new FontFamily("Lucida Sans Unicode");
                case "Tahoma":
                    return new FontFamily("Tahoma");
                case "Times New Roman":
                    return new FontFamily("Times New Roman");
                default:
                    // Any other name is treated as an embedded font under /Fonts; a name that
                    // already has the prefix is used as is, so it is not doubled.
                    if (strFontname.StartsWith(@"/Fonts\#"))
                    {
                        return new FontFamily(oBaseUri, strFontname);
                    }
                    else
                    {
                        return new FontFamily(oBaseUri, @"/Fonts\#" + strFontname);
                    }
            }
        }
    }
}
