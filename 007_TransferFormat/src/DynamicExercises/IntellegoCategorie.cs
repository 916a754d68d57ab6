/*
 * Holds a category: a description, a list of IntellegoCategorieValue entries and a multi-select
 * flag, serializable by the binary formatter and by XmlSerializer in a fixed element order. Each
 * setter raises PropertyChanged only when the new value differs from the stored one. Clone builds
 * a separate list of cloned values, so changing the copy's list leaves the original's list alone.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;


namespace TransferFormat.DynamicExercises
{
    [Serializable]
    public class IntellegoCategorie : System.ICloneable, INotifyPropertyChanged
    {
        #region members
        /// <summary>
        /// Property Changed event
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;


        //internal
        string m_str;
        /// <summary>
        /// Stays null after the parameterless constructor until Values is assigned; Clone needs it
        /// non-null.
        /// </summary>
        List<IntellegoCategorieValue> m_oValues;
        bool m_bIsMultiSelectPossible;
        #endregion members

        #region constructor
        public IntellegoCategorie()
        {
        }

        /// <summary>
        /// Wraps each string in a new IntellegoCategorieValue, keeping order; oValues must not be
        /// null, because the loop enumerates it.
        /// </summary>
        public IntellegoCategorie(string strDescription, List<string> oValues, bool bIsMultiSelectPossible)
        {
            this.Description = strDescription;
            List<IntellegoCategorieValue> oValuesList = new List<IntellegoCategorieValue>();
            foreach (string sValues in oValues)
            {
                oValuesList.Add(new IntellegoCategorieValue(sValues));
            }
            this.Values = oValuesList;
            this.IsMultiSelectPossible = bIsMultiSelectPossible;
        }

        /// <summary>
        /// Keeps the given list itself rather than a copy, so later edits by the caller to that
        /// list show up here.
        /// </summary>
        public IntellegoCategorie(string strDescription, List<IntellegoCategorieValue> oValues, bool bIsMultiSelectPossible)
        {
            this.Description = strDescription;
            this.Values = oValues;
            this.IsMultiSelectPossible = bIsMultiSelectPossible;
        }
        #endregion constructor

        #region Properties
        //we use Xmlelement so we do not loss the inner object
        [XmlElement(Order = 1)]
        public string Description
        {
            get
            {
                return this.m_str;
            }
            set
            {
                if (m_str != value)
                {
                    this.m_str = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        [XmlElement(Order = 2)]
        public List<IntellegoCategorieValue> Values
        {
            get
            {
                return this.m_oValues;
            }
            set
            {
                // Compares references only: assigning the same list instance again, or adding to
                // or removing from the list, raises no event.
                if (m_oValues != value)
                {
                    this.m_oValues = value;
                    OnPropertyChanged("Values");
                }
            }
        }

        [XmlElement(Order = 3)]
        public bool IsMultiSelectPossible
        {
            get
            {
                return m_bIsMultiSelectPossible;
            }
            set
            {
                if (m_bIsMultiSelectPossible != value)
                {
                    m_bIsMultiSelectPossible = value;
                    OnPropertyChanged("IsMultiSelectPossible");
                }
            }
        }
        #endregion Properties

        /// <summary>
        /// Clones each value into a new list and passes it to the list-taking constructor, with the
        /// description and flag carried over as they are; a null Values makes the loop throw
        /// NullReferenceException.
        /// </summary>
        public object Clone()
        {
            List<IntellegoCategorieValue> oValues = new List<IntellegoCategorieValue>();
            foreach (IntellegoCategorieValue oValue in this.Values)
            {
                oValues.Add(oValue.Clone() as IntellegoCategorieValue);
            }
            IntellegoCategorie newObject = new IntellegoCategorie(this.Description, oValues, this.IsMultiSelectPossible);
            return newObject;
        }

        protected void OnPropertyChanged(String strObjectName)
        {
            // Skips raising when nobody has subscribed, since invoking a null delegate would
            // throw.
            if (PropertyChanged != null)
            {
                //Fire PropertyChanged event
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }
    }
}
