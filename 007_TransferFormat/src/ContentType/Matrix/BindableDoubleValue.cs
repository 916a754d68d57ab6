using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.ComponentModel;
using TransferFormat.ContentType;

namespace TransferFormat.ContentType.Matrix
{
    /// <summary>
    /// Hilfsklasse, die einen bindbaren double-Wert bereitstellt und Änderungen über PropertyChanged meldet
    /// </summary>
    [Serializable]
    public class BindableDoubleValue : DependencyObject, INotifyPropertyChanged
    {
        /// <summary>
        /// This event is separate from WPF's DependencyProperty change notification. It is raised
        /// only from ValueChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string strObjectName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }
        /// <summary>
        /// Standardkonstruktor, erzeugt ein BindableDoubleValue Element
        /// </summary>
        public BindableDoubleValue() { }
        /// <summary>
        /// Erzeugt ein BindableDoubleValue Element mit anfänglich zugewiesenem Wert
        /// </summary>
        /// <param name="dValue">der anfängliche Wert</param>
        public BindableDoubleValue(double dValue)
        {
            // Setting a value through SetValue raises ValueChanged, but no one can be subscribed
            // yet at construction time.
            this.Value = dValue;
        }
        /// <summary>
        /// die Dependancyproperty welche für das Binden verwendet wird
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
           DependencyProperty.Register("Value",
               typeof(double), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
               new FrameworkPropertyMetadata(0.0d,
                               new PropertyChangedCallback(ValueChanged)));

        /// <summary>
        /// der zugewiesene double-Wert
        /// </summary>
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Wird aufgerufen, wenn die ValueProperty geändert wurde. Notwendig um Änderungn an die Children des Matrixelementes weiterzugeben.
        /// </summary>
        /// <param name="sender">das geänderte Objekt</param>
        /// <param name="e">die Daten der Änderung</param>
        private static void ValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as BindableDoubleValue).OnPropertyChanged("DoubleValue");
        }
        /// <summary>
        /// erstellt ein neues Objekt mit dem selben Wert
        /// </summary>
        /// <returns>die Kopie dieses Objektes</returns>
        public BindableDoubleValue Copy()
        {
            BindableDoubleValue oCopy = new BindableDoubleValue();

            DoCopy(oCopy);

            return oCopy;
        }
        /// <summary>
        /// interne Kopierfunktion
        /// </summary>
        /// <param name="oCopy">die zu kopierende Klasse</param>

        protected void DoCopy(BindableDoubleValue oCopy)
        {
            // Only the local value is copied. Bindings or animations on the original are not
            // carried over.
            oCopy.Value = this.Value;
        }



        /// <summary>
        /// Bereitet das Objekt für den Druck vor
        /// </summary>
        /// <param name="bHideSolution">true, wenn Lösungselemente ausgeblendet werden sollen</param>
        /// <param name="bHideBackground">true, wenn Hintergrundbild ausgeblendet werden soll</param>
        /// <param name="bFontcolorBlack">true, wenn alle Elemente schwarze Schrift benutzen sollen</param>
        /// <param name="ePreviewMode"><see cref="ExerciseElement.ModifyForPrint"/></param>
        public void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
        }
    }
}
