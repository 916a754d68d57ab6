/*
 * Hosts a Windows Forms NuGenEQML formula editor inside a WPF user control and turns the toolbar
 * buttons, popup symbol buttons and keys into calls on that one editor instance, which is created
 * in the constructor and held for the control's lifetime. The control keeps no formula state of
 * its own: loading, exporting as MathML and rendering to a bitmap all go straight to the editor.
 * The StudentToolsEnabling setter switches a fixed set of toolbar buttons on or off. Save and
 * Abort close the surrounding dialog window with a true or false result, so callers read the
 * outcome from ShowDialog and then query the formula.
 */
using System.Windows.Controls;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Windows.Forms.Integration;
using System.Windows;
using System.Xml.Schema;
using System.Drawing;
using System.Windows.Input;
using System.Windows.Markup;

namespace SharedElements
{
    /// <summary>
    /// formula editor
    /// </summary>
    public partial class FormulaEditorControl : System.Windows.Controls.UserControl
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created in the constructor and set as the WindowsFormsHost child, so every handler below
        /// assumes it is non-null.
        /// </summary>
        private Genetibase.MathX.NuGenEQML m_oNuGenEQML;

        /// <summary>
        /// constructor
        /// </summary>
        public FormulaEditorControl()
        {
            // Must run first: it creates m_oWindowsFormsHost and the buttons from XAML, and the
            // next lines dereference the host.
            InitializeComponent();

            // create winform control and embed into editor
            m_oNuGenEQML = new Genetibase.MathX.NuGenEQML();
            m_oWindowsFormsHost.Child = m_oNuGenEQML;
            m_oNuGenEQML.ParentControl_DesignMode = true;
        }

        /// <summary>
        /// gets the nugeneql control which produces the editor
        /// </summary>
        public Genetibase.MathX.NuGenEQML NuGenEQML
        {
            get
            {
                return m_oNuGenEQML;
            }
        }


        /// <summary>
        /// enables and disables buttons/tools depending 
        /// on whether the deployer has selected the tool
        /// </summary>
        public ObservableCollection<TransferFormat.StudentToolEnabling> StudentToolsEnabling
        {
            // Write-only; each entry in the collection sets one button's IsEnabled and opacity.
            // Tools missing from the collection keep their current state, and if a tool appears
            // twice the last entry wins. For example, an entry with IsEnabled false leaves its
            // button disabled at 0.4 opacity, and a later true entry for the same tool restores
            // 1.0.
            set
            {
                double dOpacity;
                foreach (TransferFormat.StudentToolEnabling oTool in value)
                {
                    if (oTool.IsEnabled)
                    {
                        dOpacity = 1.0;
                    }
                    else
                    {
                        dOpacity = 0.4;
                    }

                    // Only these eight tools are mapped; tool values without a case are ignored,
                    // and the root, matrix, fenced, operator, identifier, phantom and action
                    // buttons are never changed here.
                    switch (oTool.Tool)
                    {
                        case TransferFormat.StudentTool.EquationSqrt:
                            m_buSqrt.IsEnabled = oTool.IsEnabled;
                            m_buSqrt.Opacity = dOpacity;
                            break;
                        case TransferFormat.StudentTool.EquationExponent:
                            m_buSuperScript.IsEnabled = oTool.IsEnabled;
                            m_buSuperScript.Opacity = dOpacity;
                            break;
                        case TransferFormat.StudentTool.EquationIndex:
                            m_buSubScript.IsEnabled = oTool.IsEnabled;
                            m_buSubScript.Opacity = dOpacity;
                            break;
                        case TransferFormat.StudentTool.EquationFraction:
                            m_buFraction.IsEnabled = oTool.IsEnabled;
                            m_buFraction.Opacity = dOpacity;
                            break;
                        case TransferFormat.StudentTool.EquationBracket:
                            m_buBracket.IsEnabled = oTool.IsEnabled;
                            m_buBracket.Opacity = dOpacity;
                            break;
                        case TransferFormat.StudentTool.EquationSquaredBracket:
                            m_buSquaredBracket.IsEnabled = oTool.IsEnabled;
                            m_buSquaredBracket.Opacity = dOpacity;
                            break;
                        case TransferFormat.StudentTool.EquationText:
                            m_buText.IsEnabled = oTool.IsEnabled;
                            m_buText.Opacity = dOpacity;
                            break;
                        case TransferFormat.StudentTool.EquationMathSymbols:
                            m_buMathSymbols.IsEnabled = oTool.IsEnabled;
                            m_buMathSymbols.Opacity = dOpacity;
                            break;
                    }
                } 
            }
        }

        /// <summary>
        /// save button clicked
        /// </summary>
        private void m_buSave_Click(object sender, RoutedEventArgs e)
        {
            // Save closes the parent dialog with a true result if the control sits directly in a
            // Window.
            Save();
        }

        /// <summary>
        /// call tool's method
        /// </summary>
        private void m_buFraction_Click(object sender, RoutedEventArgs e)
        {
            // This handler and the ones below it forward straight to the hosted editor and do
            // nothing else.
            m_oNuGenEQML.pub_InsertFraction();
        }

        /// <summary>
        /// call tool's method
        /// </summary>
        private void m_buSqrt_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertSqrt();
        }

        /// <summary>
        /// call tool's method
        /// </summary>
        private void m_buRoot_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertRoot();
        }

        /// <summary>
        /// call tool's method
        /// </summary>
        private void m_buMatrix_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertMatrixDialog();
        }

        /// <summary>
        /// call tool's method
        /// </summary>
        private void m_buSuperScript_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertSuperScript();
        }

        /// <summary>
        /// call tool's method
        /// </summary>
        private void m_buSubScript_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertSubScript();
        }

        /// <summary>
        /// call tool's method
        /// </summary>
        private void m_buFenced_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertFenced();
        }

        /// <summary>
        /// call tool's method
        /// </summary>
        private void m_buBracket_Click(object sender, RoutedEventArgs e)
        {
            // The bracket pair is passed as entity names; the squared-bracket handler below
            // differs only in the names it passes.
            m_oNuGenEQML.pub_InsertBrackets("lpar", "rpar", true);
        }

        /// <summary>
        /// call tool's method
        /// </summary>
        private void m_buSquaredBracket_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertBrackets("lbrack", "rbrack", true);
        }

        /// <summary>
        /// call tool's method
        /// </summary>
        private void m_buOperator_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertEntity_Open_OperatorDictionary_Dialog();
        }

        /// <summary>
        /// call tool's method
        /// </summary>
        private void m_buIdentifier_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertEntity_Open_IdentifierDictionary_Dialog();
        }

        /// <summary>
        /// call tool's method
        /// </summary>
        private void m_buText_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertText();
        }

        /// <summary>
        /// call tool's method
        /// </summary>
        private void m_buPhantom_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertPhantom();
        }

        /// <summary>
        /// call tool's method
        /// </summary>
        private void m_buAction_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertAction();
        }


        private void m_buMathSymbols_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // StaysOpen is true while the pointer is over the symbols button, so the popup is not
            // dismissed.
            m_oMathSymbolsPopup.StaysOpen = true;
        }

        private void m_buMathSymbols_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // With StaysOpen false the WPF popup closes again when the user clicks outside it.
            m_oMathSymbolsPopup.StaysOpen = false;
        }

        private void m_buNaturals_Click(object sender, RoutedEventArgs e)
        {
            // Each symbol button inserts one named entity through the identifier path with both
            // flags false; only the entity name differs between these handlers.
            m_oNuGenEQML.pub_InsertEntity_Identifier("naturals", false, false);
        }

        private void m_buIntegers_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertEntity_Identifier("integers", false, false);
        }

        private void m_buRationals_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertEntity_Identifier("rationals", false, false);
        }

        private void m_buPi_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertEntity_Identifier("Pi", false, false);
        }

        private void m_buInfin_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertEntity_Identifier("infin", false, false);
        }

        private void m_buLe_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertEntity_Identifier("le", false, false);
        }

        private void m_buGe_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertEntity_Identifier("ge", false, false);
        }

        private void m_buEquiv_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertEntity_Identifier("equiv", false, false);
        }

        private void m_buNe_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertEntity_Identifier("ne", false, false);
        }

        private void m_buAsymp_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertEntity_Identifier("approx", false, false);  //asymp does not work    
        }

        private void m_buWedgeq_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertEntity_Identifier("wedgeq", false, false);
        }

        private void m_buColon_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertEntity_Identifier("colon", false, false);
        }

        private void m_buBull_Click(object sender, RoutedEventArgs e)
        {
            m_oNuGenEQML.pub_InsertEntity_Identifier("bull", false, false);
        }

        /// <summary>
        /// Escape and Return are checked independently on key release: Escape ends the dialog with
        /// false, Return with true. Other keys are ignored.
        /// </summary>
        private void UserControl_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Abort();
            }

            if (e.Key == Key.Return)
            {
                Save();
            }
        }

        private void m_oWindowsFormsHost_Loaded(object sender, RoutedEventArgs e)
        {
            // Gives keyboard focus to the hosted editor once the host is loaded, so typing reaches
            // the formula at once.
            m_oWindowsFormsHost.Child.Focus();
        }

        /// <summary>
        /// Passes the MathML text to the editor unchanged; parsing and any errors are left to the
        /// editor.
        /// </summary>
        public void LoadXML(string strMathMlCode)
        {
            m_oNuGenEQML.pub_LoadXML(strMathMlCode);
        }

        public Bitmap GetFormulaBitmap(float fFontsize)
        {
            // The cursor position is required as an out argument by the editor call but is not
            // used.
            int iCursorPos = 0;
            // The returned GDI+ Bitmap holds unmanaged resources, so the caller owns it and should
            // dispose it.
            Bitmap oBitmap = m_oNuGenEQML.pub_Export2Image(fFontsize, 96, out iCursorPos);
            return oBitmap;
        }


        public string GetFormulaMathMl()
        {
            // Reads the current formula back from the editor as a MathML string.
            return m_oNuGenEQML.pub_GetXML(false);
        }

        private void Save()
        {
            // Only a Window that is the control's direct Parent counts; if the control is nested
            // inside a panel, Parent is not a Window and Save does nothing.
            Window oParent = this.Parent as Window;
            if (!ReferenceEquals(oParent, null))
            {
                // WPF allows setting DialogResult only on a window opened with ShowDialog; on any
                // other window it throws InvalidOperationException.
                oParent.DialogResult = true;
                oParent.Close();
            }
        }

        private void Abort()
        {
            // Mirrors Save, but ShowDialog then returns false, so the caller can discard the edit.
            Window oParent = this.Parent as Window;
            if (!ReferenceEquals(oParent, null))
            {
                oParent.DialogResult = false;
                oParent.Close();
            }
        }
    }
}
