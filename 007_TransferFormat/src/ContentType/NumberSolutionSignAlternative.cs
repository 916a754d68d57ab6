/*
 * Holds one sign alternative for a number solution: a string plus a flag saying whether it is
 * allowed, with PropertyChanged raised whenever either setter runs. Copy builds a new instance
 * from the fields without raising events. Merge takes over only the values that differ from the
 * source.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace TransferFormat.ContentType
{
    [System.Serializable]
    public class NumberSolutionSignAlternative : INotifyPropertyChanged
    {
        #region Dependency Property's

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Member

        private string m_strSignAlternative;
        private bool m_bIsAllowed;

        #endregion

        #region Properties

        [XmlElement(Order = 1)]
        public string SignAlternative
        {
            get { return m_strSignAlternative; }
            set { m_strSignAlternative = value; OnPropertyChanged("SignAlternative"); }
        }

        [XmlElement(Order = 2)]
        public bool IsAllowed
        {
            get { return m_bIsAllowed; }
            set { m_bIsAllowed = value; OnPropertyChanged("IsAllowed"); }
        }


        #endregion

        #region Constructor & Co

        protected void OnPropertyChanged(string strObjectName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

        /// <summary>
        /// Copy this instance.
        /// </summary>
        /// <returns></returns>
        public NumberSolutionSignAlternative Copy()
        {
            // The object initializer sets the private fields directly, which is allowed inside the
            // same class and bypasses the setters.
            return new NumberSolutionSignAlternative()
                       {
                           m_strSignAlternative = this.m_strSignAlternative,
                           m_bIsAllowed = this.m_bIsAllowed,
                       };
        }

        public void Merge(NumberSolutionSignAlternative oMergeobject)
        {
            DoMerge(oMergeobject);
        }

        /// <summary>
        /// Strings are compared with ordinal equality, where two nulls are equal, so
        /// PropertyChanged fires only for a value that actually changes. A null source throws
        /// ArgumentNullException.
        /// </summary>
        protected void DoMerge(NumberSolutionSignAlternative oMergeobject)
        {
            if (oMergeobject == null) throw new System.ArgumentNullException("oMergeobject");

            if (!string.Equals(oMergeobject.m_strSignAlternative, this.m_strSignAlternative))
            {
                this.SignAlternative = oMergeobject.m_strSignAlternative;
            }

            if (oMergeobject.m_bIsAllowed != this.m_bIsAllowed)
            {
                this.IsAllowed = oMergeobject.m_bIsAllowed;
            }
        }
        #endregion
    }
}
