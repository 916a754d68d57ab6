/*
 * Holds the display element a student placed on a drop target, and names the solution after that
 * element.
 */
using System;
using TransferFormat.ContentType;

namespace TransferFormat.StudentSolutions
{
    [Serializable]
    public class DropTargetElementSolution : InputElementSolution
    {
        #region - Serialisierte Felder -
        private DisplayElement m_oElement;
        #endregion - Serialisierte Felder -

        #region con'structors
        public DropTargetElementSolution()
            : base() { }

        /// <summary>
        /// The element's Name is read before the body runs, so a null argument throws
        /// NullReferenceException.
        /// </summary>
        public DropTargetElementSolution(DisplayElement oDisplayElement)
            : base(oDisplayElement.Name)
        {
            m_oElement = oDisplayElement;
        }
        #endregion con'structors

        #region public 'properties
        [System.Xml.Serialization.XmlElement(Order = 1)]
        public DisplayElement Element
        {
            get { return this.m_oElement; }
            set { this.m_oElement = value; }
        }
        #endregion public 'properties
    }
}
