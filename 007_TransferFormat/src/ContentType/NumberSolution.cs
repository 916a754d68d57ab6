/*
 * Holds a solution string and an observable list of sign alternatives, and turns changes anywhere
 * in that tree into this object's PropertyChanged events. The constructor and the SignAlternatives
 * setter hook the list's CollectionChanged. Its handler attaches or detaches each added or removed
 * item, and each item's PropertyChanged is relayed with a "SignAlternatives." prefix.
 * SetSignAlternatives rebuilds the list from plain strings, Merge folds another instance in by
 * matching the alternative text, and Dispose removes the handlers this object put on its list and
 * items.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TransferFormat.ContentType
{
    [Serializable]
    public class NumberSolution : INotifyPropertyChanged, IDisposable
    {
        private string m_strSolution = string.Empty;
        private ObservableCollection<NumberSolutionSignAlternative> m_oSignAlternatives;

        public event PropertyChangedEventHandler PropertyChanged;

        public NumberSolution()
        {
            this.m_oSignAlternatives = new ObservableCollection<NumberSolutionSignAlternative>();
            this.m_oSignAlternatives.CollectionChanged += oSignAlternatives_CollectionChanged;
        }

        /// <summary>
        /// The Order values make XmlSerializer write Solution before SignAlternatives.
        /// </summary>
        [XmlElement(Order = 1)]
        public string Solution
        {
            get { return this.m_strSolution; }
            // Raises PropertyChanged on every set, even when the value is unchanged; DoMerge
            // compares first to avoid a needless event.
            set
            {
                this.m_strSolution = value;
                this.OnPropertyChanged("Solution");
            }
        }

        [XmlElement(Order = 2)]
        public ObservableCollection<NumberSolutionSignAlternative> SignAlternatives
        {
            get { return this.m_oSignAlternatives; }
            set
            {
                // Handlers move from the old collection and its items to the new one, so later
                // adds and removes on the new collection stay tracked and the old one no longer
                // reports here; either side may be null.
                if (this.m_oSignAlternatives != null)
                {
                    foreach (NumberSolutionSignAlternative oItem in this.m_oSignAlternatives)
                     {
                        oItem.PropertyChanged -= oNumberSolutionSignAlternative_PropertyChanged;
                    }
                    this.m_oSignAlternatives.CollectionChanged -= oSignAlternatives_CollectionChanged;
                }

                this.m_oSignAlternatives = value;
                if (this.m_oSignAlternatives != null)
                {
                    foreach (NumberSolutionSignAlternative oItem in this.m_oSignAlternatives)
                    {
                        oItem.PropertyChanged += oNumberSolutionSignAlternative_PropertyChanged;
                    }
                    this.m_oSignAlternatives.CollectionChanged += oSignAlternatives_CollectionChanged;
                }

                // Raised once after the rewiring, whether or not the reference actually changed.
                this.OnPropertyChanged("SignAlternatives");
            }
        }

        protected void OnPropertyChanged(string strObjectName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

        /// <summary>
        /// Deep copy: each variant is copied. The fields are set directly, so the copy raises no
        /// events; its variants are attached to its handler as they are added.
        /// </summary>
        public NumberSolution Copy()
        {
            NumberSolution oResultElement = new NumberSolution();
            oResultElement.m_strSolution = this.m_strSolution;
            foreach (NumberSolutionSignAlternative oItem in this.m_oSignAlternatives)
            {
                oResultElement.m_oSignAlternatives.Add(oItem.Copy());
            }
            return oResultElement;
        }

        /// <summary>
        /// Setzt die Lösungsmuster neu aus den übergebenen Tupeln.
        /// Bisherige Muster werden entfernt, die neuen sind zunächst nicht erlaubt.
        /// </summary>
        /// <param name="oSignAlternatives">Liste der Lösungsmuster, die gesetzt werden sollen.</param>
        public void SetSignAlternatives(ReadOnlyCollection<string> oSignAlternatives)
        {
            // Items are detached by hand because Clear raises a Reset notification whose OldItems
            // is null, so the collection handler cannot detach them.
            foreach (NumberSolutionSignAlternative oSolutionSignAlternatives in this.m_oSignAlternatives)
            {
                oSolutionSignAlternatives.PropertyChanged -= oNumberSolutionSignAlternative_PropertyChanged;
            }
            // Each Add below raises CollectionChanged, which attaches the relay handler to the new
            // item.
            this.SignAlternatives.Clear();

            NumberSolutionSignAlternative oNewNumberSolutionSignAlternative;
            foreach (string strSignAlternative in oSignAlternatives)
            {
                oNewNumberSolutionSignAlternative = new NumberSolutionSignAlternative();
                oNewNumberSolutionSignAlternative.SignAlternative = strSignAlternative;
                oNewNumberSolutionSignAlternative.IsAllowed = false;
                this.m_oSignAlternatives.Add(oNewNumberSolutionSignAlternative);
            }
            this.OnPropertyChanged("SignAlternatives");
        }

        void oNumberSolutionSignAlternative_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An item event named IsAllowed reaches this object's listeners as
            // "SignAlternatives.IsAllowed", so one subscription covers every item.
            this.OnPropertyChanged("SignAlternatives." + e.PropertyName);
        }

        private void oSignAlternatives_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add supplies NewItems, Remove supplies OldItems and Replace supplies both; Reset
            // from Clear supplies neither.
            if (e.OldItems != null)
            {
                foreach (NumberSolutionSignAlternative oItem in e.OldItems)
                {
                    oItem.PropertyChanged -= oNumberSolutionSignAlternative_PropertyChanged;
                }
            }
            if (e.NewItems != null)
            {
                foreach (NumberSolutionSignAlternative oItem in e.NewItems)
                {
                    oItem.PropertyChanged += oNumberSolutionSignAlternative_PropertyChanged;
                }
            }
        }

        public void Merge(NumberSolution oMergeobject)
        {
            this.DoMerge(oMergeobject);
        }

        protected void DoMerge(NumberSolution oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }

            // Solution is assigned only when the text differs, so an unchanged text raises no
            // event.
            if (!string.Equals(oMergeobject.m_strSolution, this.m_strSolution))
            {
                this.Solution = oMergeobject.m_strSolution;
            }

            // The result follows the order of the merge source. A source item with matching text
            // merges into the existing own item, which is kept. An unmatched source item is
            // copied, and own items with no match in the source are dropped. Example: own [a, b]
            // and source [b, c] give [own b merged, copy of c].
            ObservableCollection<NumberSolutionSignAlternative> oEqualList = new ObservableCollection<NumberSolutionSignAlternative>();
            foreach (NumberSolutionSignAlternative oSignAlternatives in oMergeobject.m_oSignAlternatives)
            {
                bool bFoundItem = false;
                foreach (NumberSolutionSignAlternative oMySignAlternatives in this.m_oSignAlternatives)
                {
                    if (string.Equals(oSignAlternatives.SignAlternative, oMySignAlternatives.SignAlternative))
                    {
                        bFoundItem = true;
                        oMySignAlternatives.Merge(oSignAlternatives);
                        oEqualList.Add(oMySignAlternatives);
                        break;
                    }
                }
                if (!bFoundItem)
                {
                    oEqualList.Add(oSignAlternatives.Copy());
                }
            }
            // Assigning through the property detaches the old list and attaches the new one, so
            // kept items are detached and attached again and one SignAlternatives event follows.
            this.SignAlternatives = oEqualList;
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Removes only the handlers this object added; its own PropertyChanged subscribers stay.
        /// With disposing false nothing is done.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (NumberSolutionSignAlternative oItem in this.m_oSignAlternatives)
                {
                    oItem.PropertyChanged -= oNumberSolutionSignAlternative_PropertyChanged;
                }
                this.m_oSignAlternatives.CollectionChanged -= oSignAlternatives_CollectionChanged;
            }
        }

        #endregion
    }
}
