/*
 * Serializable data holder that pairs a description with a list of categories, an optional extra
 * text with its index, and a non-serialized IsCurrent flag. It raises PropertyChanged whenever a
 * property actually changes. The convenience constructors wrap a single category into a
 * one-element list and all of them go through the property setters, while Clone builds a new
 * container with cloned categories.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TransferFormat.DynamicExercises
{
    [Serializable]
    public class IntellegoCategorieContainer : ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// The field: target keeps event subscribers out of binary serialization of the container.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private String m_strDescription;
        private List<IntellegoCategorie> m_oCategories;

        private String m_strAdditional;
        private int m_iAdditionalIndex;
        private Boolean m_bIsCurrent;

        
        /// <summary>
        /// Constructor of IntellegoCategorieContainer
        /// </summary>
        public IntellegoCategorieContainer()
        {
        }


        /// <summary>
        /// Values go through the setters, but no listener can be attached yet, so the raised events
        /// reach no one.
        /// </summary>
        public IntellegoCategorieContainer(String strDescription, List<IntellegoCategorie> oCategories)
        {
            Description = strDescription;
            Categories = oCategories;
        }

        /// <summary>
        /// Wraps the single category in a new one-element list; a null category gives a list that
        /// holds one null entry.
        /// </summary>
        public IntellegoCategorieContainer(String strDescription, IntellegoCategorie oCategory)
            :this(strDescription, new List<IntellegoCategorie>(new IntellegoCategorie[] { oCategory }))
        {
        }

        public IntellegoCategorieContainer(String strDescription, List<IntellegoCategorie> oCategories, String strAdditional, int iAdditionalIndex)
            : this(strDescription, oCategories)
        {
            Additional = strAdditional;
            AdditionalIndex = iAdditionalIndex;
        }

        public IntellegoCategorieContainer(String strDescription, IntellegoCategorie oCategory, String strAdditional, int iAdditionalIndex)
            : this(strDescription, new List<IntellegoCategorie>(new IntellegoCategorie[] { oCategory }), strAdditional, iAdditionalIndex)
        {
        }
        [XmlElement(Order = 1)]
        public String Description
        {
            get { return m_strDescription; }
            set
            {
                if (m_strDescription != value)
                {
                    this.m_strDescription = value;
                    this.OnPropertyChanged("Description");
                }
            }
        }
        [XmlElement(Order = 2)]
        public List<IntellegoCategorie> Categories
        {
            get { return m_oCategories; }
            set
            {
                // Compared by reference, so assigning the same list raises nothing; adding to or
                // removing from the list in place raises no event either.
                if (this.m_oCategories != value)
                {
                    this.m_oCategories = value;
                    this.OnPropertyChanged("Categories");
                }
            }
        }
        [XmlElement(Order = 3)]
        public String Additional
        {
            get { return m_strAdditional; }
            set
            {
                if (this.m_strAdditional != value)
                {
                    this.m_strAdditional = value;
                    this.OnPropertyChanged("Additional");
                }
            }
        }
        [XmlElement(Order = 4)]
        public int AdditionalIndex
        {
            get { return m_iAdditionalIndex; }
            set
            {
                if (this.m_iAdditionalIndex != value)
                {
                    this.m_iAdditionalIndex = value;
                    this.OnPropertyChanged("AdditionalIndex");
                }
            }
        }

        /// <summary>
        /// Excluded from XML and not copied by Clone, so a clone starts with IsCurrent false.
        /// </summary>
        [XmlIgnore]
        public Boolean IsCurrent
        {
            get { return this.m_bIsCurrent; }
            set
            {
                if (this.m_bIsCurrent != value)
                {
                    this.m_bIsCurrent = value;
                    this.OnPropertyChanged("IsCurrent");
                }
            }
        }



        #region ICloneable Member

        public object Clone()
        {
            List<IntellegoCategorie> oListValues = new List<IntellegoCategorie>();

            // Categories must be non-null here because the loop reads it directly.
            foreach (IntellegoCategorie oValue in this.Categories)
            {
                // Each category is cloned through its own Clone and cast with as, so a Clone that
                // returns another type leaves null in that slot.
                oListValues.Add(oValue.Clone() as IntellegoCategorie);
            }


            // Description and Additional are shared string references, which is harmless because
            // strings are immutable.
            IntellegoCategorieContainer oReturn = new IntellegoCategorieContainer(this.Description, oListValues, this.Additional, this.AdditionalIndex);

            return oReturn;
        }

        #endregion

        protected void OnPropertyChanged(String strObjectName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

    }
}
