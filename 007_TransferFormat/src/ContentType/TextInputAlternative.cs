using System;
using System.ComponentModel;
using System.Xml.Serialization;
using log4net;

namespace TransferFormat.ContentType
{
    /// <summary>
    /// Beinhaltet Informationen zu einer alternativen Lösungsvariante 
    /// </summary>
    [Serializable]
    public class TextInputAlternative
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(TextInputAlternative));
        private String m_strAlternativeString;

        /// <summary>
        /// The class does not declare INotifyPropertyChanged, so binding only sees this event when
        /// subscribed explicitly.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = null;
        
        protected void OnPropertyChanged(string strObjectName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

        [XmlElement(Order = 1)]
        public string AlternativeString
        {
            get
            {
                return m_strAlternativeString;
            }
            set
            {
                m_strAlternativeString = value;
                OnPropertyChanged("AlternativeString");
            }
        }

        #region --- Methoden ---

        /// <summary>
        /// Erstellt eineKopie der aktuellen Instanz
        /// </summary>
        /// <returns>Kopie der Instanz</returns>
        public TextInputAlternative Copy()
        {
            // The copy gets a fresh, empty PropertyChanged list; subscribers stay on the original.
            TextInputAlternative oCopy = new TextInputAlternative();
            DoCopy(oCopy);
            return oCopy;
        }
        
        protected void DoCopy(TextInputAlternative oCopy)
        {
            oCopy.m_strAlternativeString = this.m_strAlternativeString;
        }
        
        /// <summary>
        /// Bereitet die Lückentext-Aufgabe auf, wenn die Aufgabe gedruckt werden soll
        /// </summary>
        /// <param name="bHideSolution">Gibt die Bestimmung darüber an, ob die Lösung angezeigt werden soll</param>
        /// <param name="bHideBackground">Gibt die Bestimmung darüber an, ob die Lücken einfach mit Strichen 
        /// als Hintergrund gedruckt oder ob der Haftnoten-Hintergrund der Lücken angezeigt werden soll</param>
        /// <param name="bFontcolorBlack">Wenn TRUE, wird die Schriftfarbe des Textes auf Schwarz gestellt, soll eingesetzt 
        /// werden, wenn in den Eigenschaften alle Schriftfarben auf die Farbe des Hintergrundes eingestellt wurden</param>
        public void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack)
        {
            //Wenn die Lösung ausgeblendet werden soll
            if (bHideSolution)
            {
                //Lösungswort löschen und aktualisieren
                m_strAlternativeString = string.Empty;
                // Raised directly because the field is written, not the property.
                OnPropertyChanged("AlternativeString");
            }
        }
        #endregion --- Methoden ---

        #region --- Merge ---
        /// <summary>
        /// Fügt die aktuelle Instanz mit der übergebenen Instanz zusammen
        /// </summary>
        /// <param name="oMergeobject">Objekt, welches mit der aktuellen Instanz zusammengefügt werden soll</param>
        public void Merge(TextInputAlternative oMergeobject)
        {
            // Throws ArgumentNullException for null before anything changes.
            DoMerge(oMergeobject);
        }
        
        protected void DoMerge(TextInputAlternative oMergeobject)
        {
            //Wenn das Übergabeobjekt nicht spezifiziert wurde, das Kommando abbrechen
            if (null == oMergeobject)
                throw new ArgumentNullException("oMergeobject");
            
            //Wenn sich die Eigenschaften der Userantwort unterscheiden
            if (!String.Equals(oMergeobject.m_strAlternativeString, m_strAlternativeString))
                //Übernehmen
                this.AlternativeString = oMergeobject.m_strAlternativeString;
        }
        #endregion --- Merge ---
    }
}
