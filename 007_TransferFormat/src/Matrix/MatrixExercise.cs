using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using TransferFormat.Tools;
using TransferFormat.ContentType;
using TransferFormat.ContentType.Matrix;

namespace TransferFormat.Matrix
{
    /// <summary>
    /// Diese Klasse repräsentiert eine Matrix-Übung
    /// </summary>
    /// <remarks>c906</remarks>
    [Serializable]
    public class MatrixExercise : Exercise
    {
        #region Konstruktoren

        /// <summary>
        /// Standardkonstruktor der MatrixExercise-Klasse
        /// </summary>
        public MatrixExercise()
            : this(string.Empty)
        {
            // Keine weitere Aktion nötig
        }

        /// <summary>
        /// Konstruktor der MatrixExercise-Klasse mit Angabe des Temp-Pfades
        /// </summary>
        /// <param name="strTempPath">der Pfad unter dem benötigte Temp-Dateien abgelegt werden</param>
        public MatrixExercise(string strTempPath)
            : base(strTempPath)
        {
            // Keine weitere Aktion nötig
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Dieses Element enthält die Matrix-Übung selbst
        /// </summary>
        /// <remarks>(c906)</remarks>
        private MatrixElement m_oMatrix;

        /// <value>
        /// Dieses Element enthält die Matrix-Übung selbst
        /// </value>
        [XmlElement(Order = 1)]
        public MatrixElement Matrix
        {
            get { return m_oMatrix; }
            set
            {
                // The handler is moved from the old matrix to the new one, so a replaced matrix no
                // longer forwards changes and is not kept alive by this exercise.
                if (m_oMatrix != null)
                    m_oMatrix.PropertyChanged -= m_oMatrix_PropertyChanged;
                m_oMatrix = value;
                if (m_oMatrix != null)
                    m_oMatrix.PropertyChanged += m_oMatrix_PropertyChanged;

                OnPropertyChanged("Matrix");
            }
        }

        /// <summary>
        /// Wird ausgelöst, wenn sich eine der Eigenschaften der Matrix geändert hat
        /// </summary>
        /// <remarks>(c906)</remarks>
        private void m_oMatrix_PropertyChanged(object sender,
          System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Changes inside the matrix are prefixed, so listeners see names such as
            // "Matrix.Cells".
            OnPropertyChanged("Matrix." + e.PropertyName);
        }
        #endregion

        #region Exercise Member
        /// <summary>
        /// Gibt den Übungstyp dieser Übung mit seiner Version zurück
        /// </summary>
        /// <returns>TransferFormat.ExerciseType Objekt</returns>
        public override ExerciseType GetExerciseType()
        {
            return new ExerciseType(this.GetType().ToString(), new Version(1, 1, 0, 0));
        }

        public override void OnAfterDeserialize()
        {
            base.OnAfterDeserialize();
            // Matrix must be set by the time deserialization finishes, otherwise this call throws.
            this.m_oMatrix.OnAfterDeserialize();
        }

        /// <summary>
        /// Komprimiert die Ressourcen
        /// </summary>
        /// <param name="oExerciseChain">die Referenz auf die Methode die amn für das Reduzieren von Ressourcen aufrufen kann</param>
        /// <remarks>(c906)</remarks>
        public override void CompressResources(ExerciseChain oExerciseChain)
        {
            // The matrix is reduced to an absolute 900x600 box with Fill, while overlays and the
            // background use 1280x1024.
            this.m_oMatrix.CompressResources(oExerciseChain, 900, 600,
              SizeKind.Absolute, System.Windows.Media.Stretch.Fill);

            // OverlayElements
            foreach (ContentType.ExerciseElement oItem in this.OverlayElements)
            {
                oItem.CompressResources(oExerciseChain, 1280, 1024, SizeKind.Relative, System.Windows.Media.Stretch.Uniform);
            }

            // Hintergrundbild
            if (this.BackgroundUri != null && File.Exists(this.BackgroundUri.LocalPath) == true)
            {
                Exercise.CompressImage(ref this.m_oBackgroundUri, this.m_strTempPath, 1280, 1024, System.Windows.Media.Stretch.Fill);
            }
        }

        /// <summary>
        /// Kopiert die Ressourcen aus dem TempPfad in die übergebene Datei
        /// </summary>
        /// <param name="oExerciseChain">die Referenz auf die Methode die amn für das Kopieren von Ressourcen aufrufen kann</param>
        /// <param name="oPackage"> das Package-Objekt in welches kopiert wird</param>
        /// <returns>Statusbool ob es geklappt hat oder nicht</returns>
        public override bool CopyResourcesToPackage(ExerciseChain oExerciseChain, System.IO.Packaging.Package oPackage)
        {
            // The returned status reflects both the base copy and the matrix copy.
            bool bBaseResult = base.CopyResourcesToPackage(oExerciseChain, oPackage);
            bool bMatrixResult = this.m_oMatrix.CopyResourcesToPackage(oExerciseChain, oPackage);
            return bBaseResult && bMatrixResult;
        }

        /// <summary>
        /// Kopiert die Ressourcen in das Temp-Verzeichnis
        /// </summary>
        /// <param name="oExerciseChain">die Referenz auf die Methode die amn für das Kopieren von Ressourcen aufrufen kann</param>
        /// <param name="oPackage"> das Famoz-Paket-Objekt aus welchem kopiert wird</param>
        public override void CopyResourcesToTemp(ExerciseChain oExerciseChain, System.IO.Packaging.Package oPackage)
        {
            base.CopyResourcesToTemp(oExerciseChain, oPackage);
            this.m_oMatrix.CopyResourcesToTemp(oExerciseChain, oPackage, this.m_strTempPath);
        }
        #endregion

        #region ICopyable Member

        /// <summary>
        /// Es wird eine Kopie der aktuellen Übung zurückgegeben
        /// </summary>
        /// <returns>die Kopie der aktuellen Übung</returns>
        /// <remarks>(c906)</remarks>
        public override Exercise Copy()
        {
            MatrixExercise oCopy = new MatrixExercise(this.TempPath);
            DoCopy(oCopy);
            return oCopy;
        }

        /// <summary>
        /// kopiert die MatrixExercise in die übergebene oCopy-MatrixExercise
        /// </summary>
        /// <param name="oCopy">die MatrixExercise in welche MatrixExercise ihre Werte kopieren soll</param>
        /// <remarks>(c906)</remarks>
        protected void DoCopy(MatrixExercise oCopy)
        {
            base.DoCopy(oCopy);

            // The copy gets its own matrix instance, so edits to the copy never reach the
            // original's matrix.
            if (!object.ReferenceEquals(this.m_oMatrix, null))
                oCopy.Matrix = (MatrixElement)m_oMatrix.Copy();
            else
                oCopy.m_oMatrix = null;
        }
        #endregion

        #region Exercise Member

        /// <summary>
        /// Modifiziert das Objekt für den Druck
        /// </summary>
        /// <param name="bHideSolution">Optionsknopf Lˆsung ausblenden</param>
        /// <param name="bHideBackground">Optionsknopf Hintergrund ausblenden</param>
        /// <param name="bFontcolorBlack">"Schriftfarbe alle Elemente schwarz" gew‰hlt</param>
        /// <param name="ePreviewMode">die Art der Voransicht</param>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
            this.m_oMatrix.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
        }

        /// <summary>
        /// Gibt verwendete Ressourcen frei
        /// </summary>
        /// <param name="disposing">Wahrheitswert der angibt,. ob Ressourcen freigegeben werden sollen</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The handler is detached before Dispose so the disposed matrix cannot raise events
            // into this exercise.
            if (disposing
              && Matrix != null)
            {
                if (Matrix != null)
                {
                    Matrix.PropertyChanged -=
                      new System.ComponentModel.PropertyChangedEventHandler(m_oMatrix_PropertyChanged);
                }

                Matrix.Dispose();
                // Assigning through the property raises PropertyChanged("Matrix") with null.
                Matrix = null;
            }
        }

        /// <summary>
        /// Merged die Übung mit dem übergebenen Objekt oMergeobject
        /// </summary>
        /// <param name="oMergeobject">die Übung die in diese Übung gemergt werden soll</param>
        public override void Merge(Exercise oMergeobject)
        {
            // Any exercise of another type becomes null here, which makes DoMerge throw
            // ArgumentNullException.
            DoMerge(oMergeobject as MatrixExercise);
        }

        /// <summary>
        /// Verschmilzt diese MatrixExercise-Übung mit der übergebenen oMergeobject-MatrixExercise-Übung 
        /// </summary>
        /// <param name="oMergeobject">die Übung die in diese Übung gemergt werden soll</param>
        /// <exception cref="System.ArgumentNullException">Wenn kein oMergeobject übergeben wurde</exception>
        /// <remarks>c906</remarks>
        protected void DoMerge(MatrixExercise oMergeobject)
        {
            if (oMergeobject == null)
                throw new ArgumentNullException("oMergeobject");

            base.DoMerge(oMergeobject);
            // This requires this exercise's matrix to be non-null.
            this.m_oMatrix.Merge(oMergeobject.Matrix);
        }


        /// <summary>
        /// Gibt die Gruppe anhand des Namens zurück
        /// </summary>
        /// <param name="strName">string-Wert der Gruppenbezeichnung</param>
        /// <returns>die gesuchte Gruppe anhand des übergebenen Namens</returns>
        public override IGroupable GetGroupableByName(string strName)
        {
            // Group lookup goes only to the matrix and never to the base class's elements.
            return m_oMatrix.GetGroupableByName(strName);
        }
        #endregion

        #region Editor ToolBar Member
        /// <summary>
        /// Schriftart der Texttelemente ändern
        /// </summary>
        /// <param name="oFontFamily">ausgewählte Schriftart</param>
        /// <param name="strFontName">Schriftartname für Voransicht</param>
        public override void ApplyFont(FontFamily oFontFamily, string strFontName, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFont(oFontFamily, strFontName, oChanges, oPage);

            if (Matrix != null)
            {
                // The same cell-by-cell fan-out follows in each Apply* method below, so every
                // element inside every cell receives the format change after the base elements do.
                foreach (MatrixCellElement oCell in Matrix.Cells)
                {
                    foreach (ExerciseElement oElement in oCell.CellElements)
                    {
                        oElement.ApplyFont(oFontFamily, strFontName, oChanges, oPage);
                    }
                }
            }
        }

        /// <summary>
        /// Schriftgrˆﬂe der Texttelemente ‰ndern
        /// </summary>
        /// <param name="dFontSize">ausgewählte Schriftgröße</param>
        public override void ApplyFontSize(double dFontSize, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFontSize(dFontSize, oChanges, oPage);

            if (Matrix != null)
            {
                foreach (MatrixCellElement oCell in Matrix.Cells)
                {
                    foreach (ExerciseElement oElement in oCell.CellElements)
                    {
                        oElement.ApplyFontSize(dFontSize, oChanges, oPage);
                    }
                }
            }
        }

        /// <summary>
        /// Zeilenabstand der Texttelemente ‰ndern
        /// </summary>
        /// <param name="dLineSpacing">ausgewählter Zeilenabstand</param>
        public override void ApplyLineSpacing(double dLineSpacing, double dLineSpacingMultiplicator, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyLineSpacing(dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);

            if (Matrix != null)
            {
                foreach (MatrixCellElement oCell in Matrix.Cells)
                {
                    foreach (ExerciseElement oElement in oCell.CellElements)
                    {
                        oElement.ApplyLineSpacing(dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);
                    }
                }
            }
        }

        /// <summary>
        /// Schriftfarbe der Texttelemente ändern
        /// </summary>
        /// <param name="oBrush">ausgewählte Farbmischung</param>
        public override void ApplyFontColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFontColor(oBrush, oChanges, oPage);

            if (Matrix != null)
            {
                foreach (MatrixCellElement oCell in Matrix.Cells)
                {
                    foreach (ExerciseElement oElement in oCell.CellElements)
                    {
                        oElement.ApplyFontColor(oBrush, oChanges, oPage);
                    }
                }
            }
        }

        /// <summary>
        /// Hiermit wird das Linienfarbe der Linen-Telemente ‰ndern
        /// </summary>
        /// <param name="oBrush">die Farben Brush in welcher die Linien gezeichnet werden sollen</param>
        public override void ApplyLineColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyLineColor(oBrush, oChanges, oPage);

            if (Matrix != null)
            {
                foreach (MatrixCellElement oCell in Matrix.Cells)
                {
                    foreach (ExerciseElement oElement in oCell.CellElements)
                    {
                        oElement.ApplyLineColor(oBrush, oChanges, oPage);
                    }
                }
                // Only line colour also reaches the matrix grid lines in addition to the cell
                // elements.
                foreach (MatrixLineElement oLine in Matrix.Lines)
                    oLine.ApplyLineColor(oBrush, oChanges, oPage);
            }
        }

        /// <summary>
        /// Hiermit wird das Farbschema der Scrollbarelemente ändern
        /// </summary>
        /// <param name="oBrush">Objekt mit der gewählten Farbe</param>
        public override void ApplyScrollbarColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyScrollbarColor(oBrush, oChanges, oPage);

            if (Matrix != null)
            {
                foreach (MatrixCellElement oCell in Matrix.Cells)
                {
                    foreach (ExerciseElement oElement in oCell.CellElements)
                    {
                        oElement.ApplyScrollbarColor(oBrush, oChanges, oPage);
                    }
                }
            }
        }

        /// <summary>
        /// Hiermit wird das Farbschema der Targetelemente ändern
        /// </summary>
        /// <param name="oBrush">Objekt mit der gewählten Farbe</param>
        public override void ApplyDropTargetElementColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyDropTargetElementColor(oBrush, oChanges, oPage);

            if (Matrix != null)
            {
                foreach (MatrixCellElement oCell in Matrix.Cells)
                {
                    foreach (ExerciseElement oElement in oCell.CellElements)
                    {
                        oElement.ApplyDropTargetElementColor(oBrush, oChanges, oPage);
                    }
                }
            }
        }
        #endregion
    }
}
