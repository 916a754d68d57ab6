using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;
using log4net;

namespace SharedElements
{
    /// <summary>
    /// BindingSource, welche sortierbar ist.
    /// </summary>
    public class SortableBindingSource : BindingSource, IBindingList
    {
        #region Property

        #region OnListChanged

        /// <summary>
        /// Ändert sich die Liste, so wird dieses Ereignis ausgelöst.
        /// </summary>
        protected ListChangedEventHandler m_oOnListChanged;

        #endregion OnListChanged

        #region IsSorted

        /// <summary>
        /// Gibt an, ob die Liste sortiert ist.
        /// </summary>
        private bool m_bIsSorted;

        #endregion IsSorted

        #region SortProperty

        /// <summary>
        /// Gibt die Eigenschaft an auf welcher die Liste sortiert ist.
        /// </summary>
        protected System.ComponentModel.PropertyDescriptor m_oSortProperty;

        #endregion SortProperty
        
        #region ResetEvent

        /// <summary>
        /// Ereignis, welches in den Zustand, dass sich die gesamte Liste geändert hat, 
        /// übergeht.
        /// </summary>
        private ListChangedEventArgs m_oResetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);

        #endregion ResetEvent
        
        #region SortDirection

        /// <summary>
        /// Die Richtung, in der die Liste sortiert ist.
        /// </summary>
        protected ListSortDirection m_oSortDirection;

        #endregion SortDirection
        
        #region IgnoreChanges

        /// <summary>
        /// Gibt an, ob Changes ignoriert werden.
        /// </summary>
        private bool m_bIgnoreChanges = false;

        /// <summary>
        /// Gibt an, ob Changes ignoriert werden.
        /// </summary>
        public bool IgnoreChanges
        {
            // Returns only the flag; reading it raises no event.
            get { return m_bIgnoreChanges; }
            set 
            { 
                // The flag is stored before the reset is raised, so the reset passes the filter in
                // OnListChanged instead of being swallowed.
                m_bIgnoreChanges = value;
                // Only switching the flag off raises a reset, because bound views missed every
                // change made while it was on; switching it on raises nothing.
                if (!value)
                {
                    // A fresh Reset with index -1 tells bound controls to reread the whole list
                    // rather than one row.
                    OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
                }
            }
        }
        #endregion IgnoreChanges
        
        #endregion Property

        #region SortableBindingSource

        /// <summary>
        /// One shared logger for the class; the unsupported IBindingList members log through it
        /// before they throw.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(SortableBindingSource));
        
        /// <summary>
        /// Erstellt eine neue Instanz von 'BindingSource'.
        /// </summary>
        /// <param name="components">Die zugehörigen Components.</param>
        public SortableBindingSource(IContainer components) : base(components)
        {
        }

        #endregion SortableBindingSource

        #region OnListChanged

        /// <summary>
        /// Ändert sich die Liste, so wird dieses Ereignis ausgelöst.
        /// </summary>
        /// <param name="e">Die zugehörigen Ereignisargumente.</param>
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            // While IgnoreChanges is true, every notification is dropped, both the base
            // BindingSource event and the explicit IBindingList.ListChanged handlers. Nothing is
            // queued, so callers must turn the flag off again to get the single reset.
            if (!m_bIgnoreChanges)
            {
                // The base call comes first so BindingSource's own listeners and currency handling
                // see the change before subscribers of the IBindingList event.
                base.OnListChanged(e);
                // Handlers attached through the explicit IBindingList.ListChanged accessor live in
                // their own delegate and are not reached by base.OnListChanged, so they are raised
                // here.
                if (m_oOnListChanged != null)
                    m_oOnListChanged(this, e);
            }
        }

        #endregion OnListChanged

        #region IBindingList Members

        #region AddIndex

        /// <summary>
        /// Fügt die 'PropertyDescriptor' dem 'IndexesCollection' hinzu. 
        /// </summary>
        /// <param name="property">Die hinzuzufügende 'PropertyDescriptor'.</param>
        void IBindingList.AddIndex(PropertyDescriptor property)
        {
            // The entry is logged before the throw, so a binding framework that calls this member
            // leaves a trace even if it swallows the exception.
            log.Error("Die Methode 'AddIndex' ist nicht implementiert. Wenn sie dennoch verwendet werden soll, bitte diese in 'SortableBindingSource' zunächst implementieren.");
            // Index support is not offered, so any caller reaching this path gets an exception
            // instead of a silent no-op.
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion AddIndex

        #region AddNew

        /// <summary>
        /// Fügt dem enthaltenen Bindable-Objekt ein neues Element hinzu.
        /// </summary>
        /// <returns>
        /// Das hinzugefügte Element.
        /// </returns>
        object IBindingList.AddNew()
        {
            // Logged first so the call is visible in the log even when the exception is caught
            // higher up.
            log.Error("Die Methode 'AddNew' ist nicht implementiert. Wenn sie dennoch verwendet werden soll, bitte diese in 'SortableBindingSource' zunächst implementieren.");
            // AllowNew still reports true, so a grid may offer a new row and then reach this
            // throw.
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion AddNew

        #region AllowEdit

        /// <summary>
        /// Zeigt an, ob Elemente in der Sammlung bearbeitet werden können.
        /// </summary>
        /// <returns>
        /// Wert true, falls Elemente in der Sammlung bearbeitet werden können, andernfalls false.
        /// </returns>
        bool IBindingList.AllowEdit
        {
            // Editing is always reported as allowed, regardless of what the underlying list
            // permits.
            get { return true; }
        }

        #endregion AllowEdit

        #region AllowNew

        /// <summary>
        /// Zeigt an, ob ein neues Element hinzugefügt werden kann, indem der Methode AddNew oder dem AddingNew-Vorgang Elemente hinzugefügt werden.
        /// </summary>
        /// <returns>
        /// Wert true, falls dieser Methode oder dem AddingNew-Vorgang der Wert true hinzugefügt werden kann, andernfalls false.
        /// </returns>
        bool IBindingList.AllowNew
        {
            // Always true, although the explicit AddNew above only throws.
            get { return true; }
        }

        #endregion AllowNew

        #region AllowRemove

        /// <summary>
        /// Zeigt an, ob Elemente in der Sammlung entfernt werden können.
        /// </summary>
        /// <returns>
        /// Wert true, falls Elemente aus der Sammlung entfernt werden können, andernfalls false.
        /// </returns>
        bool IBindingList.AllowRemove
        {
            // Removal is always reported as allowed.
            get { return true; }
        }

        #endregion AllowRemove

        #region ApplyExistingSort
        /// <summary>
        /// Sortiert die Liste, falls schon Sortiert wurde, aufgrund der Parameter, die schon vorgegeben wurden. Falls nicht, wird nichts unternommen.
        /// </summary>
        public void ApplyExistingSort()
        {
            // With no earlier sort this does nothing, so it is safe to call after every reload to
            // reapply the last column and direction.
            if (m_bIsSorted)
            {
                // Re-sorts with the stored property and direction; the items themselves may have
                // changed since then.
                LocalApplySort(m_oSortProperty, m_oSortDirection);
            }
        }
        #endregion
        #region ApplySort

        /// <summary>
        /// Sortiert die Elemente der Sammlung anhand der von diesem SortableBindingSource angegebenen PropertyDescriptor und ListSortDirection.
        /// </summary>
        /// <param name="property">Die zu sortierenden PropertyDescriptor.</param>
        /// <param name="direction">Die Richtung der Sortierung.</param>
        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            // Sorting works on the list behind the CurrencyManager, which holds the rows the bound
            // view actually shows.
            System.Collections.IList itemsList = (System.Collections.IList)this.CurrencyManager.List;

            // Sorting happens on a copy so the live list is not reordered element by element while
            // the comparer runs.
            System.Collections.ArrayList sortList = new System.Collections.ArrayList(itemsList);
            object[] array = sortList.ToArray();

            // A comparer failure, such as CompareTo rejecting a value of another type, is logged
            // and not rethrown. The copy may then be partly sorted, and it is still written back
            // below.
            try
            {
                sortList.Sort(new ListItemComparer(property, direction));
            }
            catch (System.Exception e) 
            {
                log.Error("Error!", e);
            }

            // The sorted copy is written back slot by slot. This keeps the same list instance, so
            // existing bindings to it stay valid. The loop relies on the copy being as long as
            // CurrencyManager.Count.
            for (int i = 0; i < CurrencyManager.Count; i++)
                this.CurrencyManager.List[i] = sortList[i];

            // The sort state is recorded even when the sort threw, so IsSorted and
            // ApplyExistingSort take it as applied.
            m_bIsSorted = true;
            m_oSortProperty = property;
            m_oSortDirection = direction;

            // The shared Reset instance makes bound controls redraw the whole list, because every
            // row may have moved.
            OnListChanged(m_oResetEvent);
        }

        /// <summary>
        /// Same steps as IBindingList.ApplySort, which can only be reached through the interface;
        /// ApplyExistingSort calls this copy instead. A change to one has to be made in the other
        /// too.
        /// </summary>
        private void LocalApplySort(System.ComponentModel.PropertyDescriptor property, System.ComponentModel.ListSortDirection direction)
        {
            System.Collections.IList itemsList = (System.Collections.IList)this.CurrencyManager.List;

            System.Collections.ArrayList sortList = new System.Collections.ArrayList(itemsList);
            object[] array = sortList.ToArray();

            try
            {
                sortList.Sort(new ListItemComparer(property, direction));
            }
            catch (System.Exception e)
            {
                log.Error("Error!", e);
            }
            
            for (int i = 0; i < CurrencyManager.Count; i++)
                this.CurrencyManager.List[i] = sortList[i];

            m_bIsSorted = true;
            m_oSortProperty = property;
            m_oSortDirection = direction;

            OnListChanged(m_oResetEvent);
        }

        #endregion ApplySort

        #region Find

        /// <summary>
        /// Gibt den Index der Zeile, welche die angegebene Eigenschaft, für welche der Suchwert übereinstimmt, zurück.
        /// </summary>
        /// <param name="property">Die zu durchsuchende Eigenschaft.</param>
        /// <param name="key">Der Wert, nach dem in der angegebenen Eigenschaft gesucht werden soll.</param>
        /// <returns> Der Index der Zeile, welche die angegebene Eigenschaft, für welche der Suchwert übereinstimmt.</returns>
        int IBindingList.Find(PropertyDescriptor property, object key)
        {
            // SupportsSearching returns false, so well-behaved binders should not call this; if
            // one does, it gets an exception.
            log.Error("Die Methode 'Find' ist nicht implementiert. Wenn sie dennoch verwendet werden soll, bitte diese in 'SortableBindingSource' zunächst implementieren.");
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion Find

        #region IsSorted

        /// <summary>
        /// Gibt an, ob die Elemente der Sammlung sortiert sind.
        /// </summary>
        /// <value>
        /// Gibt true zurück, wenn die Elemente der Sammlung sortiert 
        /// sind, andernfalls false.
        /// </value>
        bool IBindingList.IsSorted
        {
            // Only ApplySort, LocalApplySort and RemoveSort change this flag.
            get { return m_bIsSorted; }
        }
        #endregion IsSorted

        #region ListChanged

        /// <summary>
        /// Ändert sich die Liste, so wird dieses Ereignis ausgelöst.
        /// </summary>
        event ListChangedEventHandler IBindingList.ListChanged
        {
            // Handlers attached through the interface go into a separate delegate, which the
            // OnListChanged override raises itself.
            add { m_oOnListChanged += value; }
            remove { m_oOnListChanged -= value; }
        }

        #endregion ListChanged

        #region RemoveIndex

        /// <summary>
        /// Löscht die angegebene PropertyDescriptor aus dem Indizes-Collection.
        /// </summary>
        /// <param name="property">Die zu löschende PropertyDescriptor.</param>
        void IBindingList.RemoveIndex(PropertyDescriptor property)
        {
            log.Error("Die Methode 'RemoveIndex' ist nicht implementiert. Wenn sie dennoch verwendet werden soll, bitte diese in 'SortableBindingSource' zunächst implementieren.");
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion RemoveIndex

        #region RemoveSort

        /// <summary>
        /// Löscht alle existierenden Sortierungen.
        /// </summary>
        void IBindingList.RemoveSort()
        {
            // The current order of the items is left as it is; only the sort state is cleared. The
            // direction field keeps its old value.
            m_bIsSorted = false;
            m_oSortProperty = null;
            // Bound controls are told to refresh so sort glyphs and similar indicators disappear.
            OnListChanged(m_oResetEvent);
        }

        #endregion RemoveSort

        #region SortDirection

        /// <summary>
        /// Gibt die Richtung der Sortierung zurück.
        /// </summary>
        ListSortDirection IBindingList.SortDirection
        {
            // After RemoveSort this still returns the last direction used.
            get { return m_oSortDirection; }
        }

        #endregion SortDirection

        #region SortProperty

        /// <summary>
        /// Gibt die 'PropertyDescriptor', die der Eigenschaft entspricht, die für die Sortierung verwendet wird.
        /// </summary>
        System.ComponentModel.PropertyDescriptor IBindingList.SortProperty
        {
            // Returns null when no sort is active or after RemoveSort.
            get { return m_oSortProperty; }
        }

        #endregion SortProperty

        #region SupportsChangeNotification

        /// <summary>
        /// Gibt an, ob Änderungen an der Sammlung oder deren Elemente geliefert werden können, indem das Ereignis 'ListChanged' aktiviert wird.
        /// </summary>
        /// <returns>Wert true, falls Änderungen bekannt gegeben werden können, andernfalls false.</returns>
        bool IBindingList.SupportsChangeNotification
        {
            // Change notification is always reported as supported; while IgnoreChanges is on,
            // events are dropped anyway.
            get { return true; }
        }

        #endregion SupportsChangeNotification

        #region SupportsSearching

        /// <summary>
        /// Gibt an, ob die Suche mithilfe der Methode 'Find' unterstützt wird.
        /// </summary>
        /// <returns>Wert true, falls die Suche unterstützt wird,andernfalls false.</returns>
        bool IBindingList.SupportsSearching
        {
            // Searching is reported as unsupported, which matches Find only throwing.
            get { return false; }
        }

        #endregion SupportsSearching

        #region SupportsSorting

        /// <summary>
        /// Gibt an, ob die Sortierung mithilfe der Methode 'Sort' unterstützt wird.
        /// </summary>
        /// <returns>Wert true, falls die Sortierung unterstützt wird,andernfalls false.</returns>
        bool IBindingList.SupportsSorting
        {
            // Sorting is always reported as supported, so bound grids enable clicks on column
            // headers.
            get { return true; }
        }

        #endregion SupportsSorting

        #endregion
    }

    #region ListItemComparer

    /// <summary>
    /// Vergleicht die Einträge der Liste zum Sortieren.
    /// </summary>
    internal class ListItemComparer : IComparer
    {
        #region Property

        #region PropertyDescriptor

        /// <summary>
        /// Die Eigenschaft, für die der Vergleich zweier Einträge der Liste ausgeführt werden soll.
        /// </summary>
        private PropertyDescriptor m_oPropertyDescriptor;

        #endregion PropertyDescriptor
        
        #region SortDirection

        /// <summary>
        /// Die Sortierrichtung.
        /// </summary>
        private ListSortDirection m_oSortDirection;

        #endregion SortDirection

        #endregion Property

        #region ListItemComparer

        /// <summary>
        /// Erstellt eine Instanz der Klasse 'ListItemComparer'.
        /// </summary>
        /// <param name="property">Die Eigenschaft, die für die Sortierung verwendet werden soll.</param>
        /// <param name="direction">Die Richtung, in der die Sortierung erfolgen soll.</param>
        internal ListItemComparer(PropertyDescriptor property,ListSortDirection direction)
        {
            // The descriptor is used for every compare and must be able to read the items in the
            // list being sorted.
            m_oPropertyDescriptor = property;
            m_oSortDirection = direction;
        }

        #endregion ListItemComparer

        #region Compare

        /// <summary>
        /// Gibt ein Wert zurück der angibt ob zwei Objekte gleich sind und wenn nicht wie der Größenunterschied ist.
        /// </summary>
        /// <param name="xRow">Das erste Objekt für den Vergleich.</param>
        /// <param name="yRow">Das zweite Objekt für den Vergleich.</param>
        /// <returns>
        /// Die Result wird als folgt, eingetragen.
        /// Kleiner Null wenn: x&lt;y.
        /// Null wenn: x=y.
        /// Größer als Null wenn: x&gt;y.
        /// </returns>
        public int Compare(object xRow,object yRow)
        {
            // Holds the ascending result; the direction is applied at the end.
            int iResult;

            //Werten den Vergleich von den gegebenen Instanzen aus.
            object xValue = m_oPropertyDescriptor.GetValue(xRow);
            // Both values are read through the same descriptor, so both rows must be of a type it
            // understands.
            object yValue = m_oPropertyDescriptor.GetValue(yRow);
            // Only the left value is checked. A null on the left ends up in the branches below,
            // while a null on the right is passed to CompareTo.
            if (xValue is IComparable)
            {
                // CompareTo may throw for a right value of another type; the calling sort catches
                // and logs that.
                iResult = ((IComparable)xValue).CompareTo(yValue);
            }
            else if (xValue == yValue)
            {
                // This compares references, so two boxed values or other equal but distinct
                // objects do not count as equal here.
                iResult = 0;
            }
            else
            {
                //wenn nicht vergleichsbar.
                iResult = -1;
            }

            //wenn die Richtung abwertend ist, dann die ergebnis umdrehen.
            if (m_oSortDirection != ListSortDirection.Ascending)
            {
                // Descending just negates the result; for example, -1 becomes 1.
                return -iResult;
            }
            else
            {
                // Any direction other than Ascending is treated as descending, as checked above.
                return iResult;
            }
        }

        #endregion Compare

        #region Log

        /// <summary>
        /// Not used by the shown code of this class.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(ListItemComparer));
        #endregion Log
    }

    #endregion ListItemComparer
}
