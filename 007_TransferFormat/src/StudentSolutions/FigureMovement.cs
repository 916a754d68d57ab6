/*
 * Records a named figure together with the student's position and its original position, both as
 * WPF Point values written as ordered XML elements. Every setter raises PropertyChanged, even when
 * the value is unchanged. Equality and hashing depend only on the figure name, not on either
 * position.
 */
#region NameSpaces

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using System.Xml.Serialization;

#endregion NameSpaces

namespace TransferFormat.StudentSolutions
{
    [Serializable]
    public class FigureMovement : INotifyPropertyChanged
    {
        #region Variables

        private string m_strFigurename;       
        /// <summary>
        /// Point is a struct, so the object stores copies of the positions and later changes to a
        /// caller's Point do not reach them.
        /// </summary>
        private Point m_ptStudentPosition;
        private Point m_ptOriginalPosition;

        #endregion Variables

        public event PropertyChangedEventHandler PropertyChanged;

        #region Constructors

        public FigureMovement()
        { 
        }

        /// <summary>
        /// Assigns the three values without raising PropertyChanged.
        /// </summary>
        public FigureMovement(string strFigurename, Point ptStudentPosition, Point ptOriginalPosition)
        {
            this.m_strFigurename = strFigurename;
            this.m_ptStudentPosition = ptStudentPosition;
            this.m_ptOriginalPosition = ptOriginalPosition;
        }

        #endregion Constructors

        #region Properties

        [XmlElement(Order = 1)]
        public string Figurename
        {
            get { return m_strFigurename; }
            // The setter raises PropertyChanged on every assignment. Because the name drives
            // Equals and GetHashCode, changing it also changes how the object compares and hashes.
            set
            {
                this.m_strFigurename = value;
                OnPropertyChanged("Figurename");
            }
        }

        [XmlElement(Order = 2)]
        public Point StudentPosition
        {
            get { return m_ptStudentPosition; }
            set
            {
                this.m_ptStudentPosition = value;
                OnPropertyChanged("StudentPosition");
            }
        }

        [XmlElement(Order = 3)]
        public Point OriginalPosition
        {
            get { return m_ptOriginalPosition; }
            set
            {
                this.m_ptOriginalPosition = value;
                OnPropertyChanged("OriginalPosition");
            }
        }

        #endregion Properties

        protected void OnPropertyChanged(string strObjectName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

        /// <summary>
        /// Compares the stored name with obj itself using string.Equals. The result is true only
        /// when the name is non-null and obj is a string with the same characters. Another
        /// FigureMovement with the same name yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.m_strFigurename != null && this.m_strFigurename.Equals(obj);
        }

        /// <summary>
        /// Uses the name's hash code, or -1 when the name is null, so all figures without a name
        /// share one hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.m_strFigurename != null)
                return this.m_strFigurename.GetHashCode();
            return -1;
        }
    }
}
