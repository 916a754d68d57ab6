// Stand-in for the NuGenEQML library (WinForms MathML equation editor control), written from the
// calls that 006 SharedElements FormulaEditorControl makes. It keeps the MathML document it is
// loaded with, appends the elements each pub_Insert* names, and gives the document back;
// rendering is not rebuilt, so the image export is blank.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Genetibase.MathX
{
    /// <summary>
    /// MathML equation editor control.
    /// </summary>
    public class NuGenEQML : Control
    {
        private const string MATHML_NAMESPACE = "http://www.w3.org/1998/Math/MathML";

        private static readonly Dictionary<string, string> s_oEntities = new Dictionary<string, string>
        {
            { "naturals", "\u2115" }, { "integers", "\u2124" }, { "rationals", "\u211A" },
            { "Pi", "\u03A0" }, { "infin", "\u221E" }, { "le", "\u2264" }, { "ge", "\u2265" },
            { "equiv", "\u2261" }, { "ne", "\u2260" }, { "approx", "\u2248" }, { "wedgeq", "\u2259" },
            { "colon", ":" }, { "bull", "\u2022" }, { "lpar", "(" }, { "rpar", ")" },
            { "lbrack", "[" }, { "rbrack", "]" }
        };

        private XmlDocument m_oDocument;

        public NuGenEQML()
        {
            pub_LoadXML(null);
        }

        public bool ParentControl_DesignMode { get; set; }

        /// <summary>
        /// Loads a MathML document; null or empty text starts an empty formula.
        /// </summary>
        public void pub_LoadXML(string strMathML)
        {
            m_oDocument = new XmlDocument();
            if (string.IsNullOrEmpty(strMathML))
            {
                m_oDocument.AppendChild(m_oDocument.CreateElement("math", MATHML_NAMESPACE));
            }
            else
            {
                m_oDocument.LoadXml(strMathML);
            }
        }

        /// <summary>
        /// Gives the MathML of the formula, with the XML declaration when asked.
        /// </summary>
        public string pub_GetXML(bool bWithDeclaration)
        {
            string strXml = m_oDocument.DocumentElement.OuterXml;
            return bWithDeclaration ? "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + strXml : strXml;
        }

        /// <summary>
        /// Blank image of the control's size; the formula is not rendered.
        /// </summary>
        public Bitmap pub_Export2Image(float fFontSize, int iDpi, out int iCursorPos)
        {
            iCursorPos = 0;
            Bitmap oBitmap = new Bitmap(System.Math.Max(Width, 1), System.Math.Max(Height, 1));
            oBitmap.SetResolution(iDpi, iDpi);
            return oBitmap;
        }

        public void pub_InsertFraction()
        {
            Insert("mfrac", 2);
        }

        public void pub_InsertSqrt()
        {
            Insert("msqrt", 1);
        }

        public void pub_InsertRoot()
        {
            Insert("mroot", 2);
        }

        /// <summary>
        /// Inserts a matrix of the default size 2x2 (the size dialog is not rebuilt).
        /// </summary>
        public void pub_InsertMatrixDialog()
        {
            XmlElement oTable = Insert("mtable", 0);
            for (int iRow = 0; iRow < 2; iRow++)
            {
                XmlElement oRow = Append(oTable, "mtr");
                Append(Append(oRow, "mtd"), "mrow");
                Append(Append(oRow, "mtd"), "mrow");
            }
        }

        public void pub_InsertSuperScript()
        {
            Insert("msup", 2);
        }

        public void pub_InsertSubScript()
        {
            Insert("msub", 2);
        }

        public void pub_InsertFenced()
        {
            Insert("mfenced", 1);
        }

        public void pub_InsertBrackets(string strOpen, string strClose, bool bStretchy)
        {
            XmlElement oRow = Insert("mrow", 0);
            AppendOperator(oRow, strOpen, bStretchy);
            Append(oRow, "mrow");
            AppendOperator(oRow, strClose, bStretchy);
        }

        /// <summary>
        /// The operator dictionary dialog is not rebuilt: nothing is chosen, nothing inserted.
        /// </summary>
        public void pub_InsertEntity_Open_OperatorDictionary_Dialog()
        {
        }

        /// <summary>
        /// The identifier dictionary dialog is not rebuilt: nothing is chosen, nothing inserted.
        /// </summary>
        public void pub_InsertEntity_Open_IdentifierDictionary_Dialog()
        {
        }

        public void pub_InsertText()
        {
            Insert("mtext", 0);
        }

        public void pub_InsertPhantom()
        {
            Insert("mphantom", 1);
        }

        public void pub_InsertAction()
        {
            Insert("maction", 1).SetAttribute("actiontype", "toggle");
        }

        /// <summary>
        /// Inserts the named entity as an identifier.
        /// </summary>
        public void pub_InsertEntity_Identifier(string strEntityName, bool bBold, bool bItalic)
        {
            XmlElement oIdentifier = Insert("mi", 0);
            oIdentifier.InnerText = EntityText(strEntityName);
            if (bBold || bItalic)
            {
                oIdentifier.SetAttribute("mathvariant", bBold && bItalic ? "bold-italic" : (bBold ? "bold" : "italic"));
            }
        }

        private XmlElement Insert(string strElement, int iEmptyArguments)
        {
            XmlElement oElement = Append(m_oDocument.DocumentElement, strElement);
            for (int i = 0; i < iEmptyArguments; i++)
            {
                Append(oElement, "mrow");
            }
            return oElement;
        }

        private XmlElement Append(XmlElement oParent, string strElement)
        {
            XmlElement oElement = m_oDocument.CreateElement(strElement, m_oDocument.DocumentElement.NamespaceURI);
            oParent.AppendChild(oElement);
            return oElement;
        }

        private void AppendOperator(XmlElement oParent, string strEntityName, bool bStretchy)
        {
            XmlElement oOperator = Append(oParent, "mo");
            oOperator.InnerText = EntityText(strEntityName);
            oOperator.SetAttribute("stretchy", bStretchy ? "true" : "false");
        }

        private static string EntityText(string strEntityName)
        {
            string strText;
            return s_oEntities.TryGetValue(strEntityName, out strText) ? strText : strEntityName;
        }
    }
}
