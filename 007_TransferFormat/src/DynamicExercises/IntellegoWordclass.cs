/*
 * Models a word class: a description, a list of category containers, an identifier and a flag
 * marking the current entry, each notifying listeners only when its value really changes. Word
 * classes are ordered by their identifier. Cloning deep-copies the containers but goes through the
 * constructor, so the clone gets a fresh identifier.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Documents;
using TransferFormat.Tools;
using TransferFormat.DynamicExercises;

namespace TransferFormat.DynamicExercises
{
    /// <summary>
    /// This class represents Intellego wordclass.
    /// </summary>
    [Serializable]
    public class IntellegoWordclass : IComparable, ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// The event field is excluded from binary serialization, so subscribers are not serialized
        /// with the object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #region Description

        /// <summary>
        /// <see cref="Description"/>
        /// </summary>
        private String m_strDescription;

        /// <summary>
        /// Gets or sets the content <see cref="Description"/>.
        /// </summary>
        [XmlElement(Order = 1)]
        public String Description
        {
            get
            {
                return m_strDescription;
            }

            set
            {
                // Assigning an equal string raises no event.
                if (m_strDescription != value)
                {
                    m_strDescription = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        #endregion

        #region CategorieContainers

        /// <summary>
        /// <see cref="CategorieContainers"/>
        /// </summary>
        private List<IntellegoCategorieContainer> m_oCategorieContainers;

        /// <summary>
        /// Gets/sets the <see cref="CategorieContainers"/>
        /// </summary>
        [XmlElement(Order = 2)]
        public List<IntellegoCategorieContainer> CategorieContainers
        {
            get
            {
                return m_oCategorieContainers;
            }

            set
            {
                // The check compares list references; adding or removing items in the existing
                // list raises no notification.
                if (m_oCategorieContainers != value)
                {
                    m_oCategorieContainers = value;
                    OnPropertyChanged("CategorieContainers");
                }
            }
        }
        #endregion
        
        #region Identifier

        /// <summary>
        /// <see cref="Identifier"/>
        /// </summary>
        private Guid m_oGuid;

        /// <summary>
        /// Gets/sets the <see cref="Identifier"/>
        /// </summary>
        [XmlElement(Order = 3)]
        public Guid Identifier
        {
            get
            {
                return m_oGuid;
            }

            set
            {
                // A changed identifier also changes where this word class sorts in CompareTo.
                if (m_oGuid != value)
                {
                    m_oGuid = value;
                    OnPropertyChanged("Identifier");
                }
            }
        }
        #endregion

        #region IsCurrent

        /// <summary>
        /// <see cref="IsCurrent"/>
        /// </summary>
        private Boolean m_bIsCurrent;

        /// <summary>
        /// Gets/sets the <see cref="IsCurrent"/>
        /// </summary>
        [XmlIgnore]
        public Boolean IsCurrent
        {
            // Because IsCurrent is ignored by XML serialization, it is false again after loading.
            get
            {
                return m_bIsCurrent;
            }

            set
            {
                if (m_bIsCurrent != value)
                {
                    m_bIsCurrent = value;
                    OnPropertyChanged("IsCurrent");
                }
            }
        }
        #endregion

        /// <summary>
        /// This Method lets the object raise the INotifyPropertyChanged event
        /// </summary>
        /// <param name="strObjectName">name of the changed property</param>
        protected void OnPropertyChanged(string strObjectName)
        {
            // Listeners are called only if at least one has subscribed; otherwise the change goes
            // unreported.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }
        #region Constructor

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; this one leaves the identifier
        /// and list unset so the deserialized values can fill them.
        /// </summary>
        public IntellegoWordclass()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public IntellegoWordclass(String strDescription, List<IntellegoCategorieContainer> oCategorieContainers)
        {
            // The identifier is written to the field, so no Identifier event is raised while the
            // object is being built.
            m_oGuid = Guid.NewGuid();
            this.Description = strDescription;
            this.CategorieContainers = oCategorieContainers;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public IntellegoWordclass(String strDescription, IntellegoCategorieContainer oCategorieContainer)
            : this(strDescription, new List<IntellegoCategorieContainer>() {oCategorieContainer})
        {
        }
        #endregion

        #region ICompareable implementation

        /// <summary>
        /// Implementation of <see cref="IComparable"/>
        /// </summary>
        /// <param name="obj">object to compare with</param>
        /// <returns>result of comparing the identifiers</returns>
        public int CompareTo(object obj)
        {
            IntellegoWordclass oWordClas = obj as IntellegoWordclass;
            if (oWordClas == null)
            {
                // Null or any other type yields -1, so this word class sorts before it.
                return -1;
            }
            // Order follows Guid comparison, not the description.
            return this.m_oGuid.CompareTo(oWordClas.m_oGuid);
        }
        #endregion

        #region ICloneable

        /// <summary>
        /// Implementation of clone.
        /// </summary>
        /// <returns>a new object with the copied properties</returns> 
        public object Clone()
        {
            // Each container is cloned, so editing the copy's containers leaves the original's
            // untouched; CategorieContainers must be non-null here.
            List<IntellegoCategorieContainer> oCategorieContainers = new List<IntellegoCategorieContainer>();
            foreach (IntellegoCategorieContainer oCategorieContainer in this.CategorieContainers)
            {
                oCategorieContainers.Add(oCategorieContainer.Clone() as IntellegoCategorieContainer);
            }
            // The clone is built through the constructor, so it gets a new identifier and
            // IsCurrent false, and it does not compare as equal to its source.
            return new IntellegoWordclass(this.Description, oCategorieContainers);
        }
        #endregion
    }
}
