/*
 * Base class for converters that expose tree data as TreeData nodes, adding refresh notification
 * and an optional loader delegate. Subclasses call OnBeforeRefresh before rebuilding and
 * OnAfterRefresh afterwards, and IsRefreshing is true between the two calls.
 */
using System;

namespace LiftServicesDB.Util
{
    public abstract class AbstractTreeDataConverter : ITreeDataConverter
    {
        public event EventHandler BeforeRefresh;
        public event EventHandler AfterRefresh;

        public bool IsRefreshing
        {
            get;
            set;
        }

        protected void OnBeforeRefresh()
        {
            // The flag is set before the handlers run, so a BeforeRefresh handler already sees
            // IsRefreshing as true.
            IsRefreshing = true;
            if (BeforeRefresh != null)
            {
                BeforeRefresh(this, new EventArgs());
            }
        }

        public void OnAfterRefresh()
        {
            // Cleared before AfterRefresh fires, so handlers see the refresh as finished.
            IsRefreshing = false;
            if (AfterRefresh != null)
            {
                AfterRefresh(this, new EventArgs());
            }
        }

        #region ITreeDataConverter
        public abstract TreeData TreeDataRoot
        {
            get;
        }

        public abstract TreeData GetByID(int iID);

        #endregion

        public virtual bool IsReadOnly(TreeData oTreeData)
        {
            return false;
        }

        /// <summary>
        /// Returns null when no loader delegate has been assigned.
        /// </summary>
        public TreeData LoadFromDBByID(int iID)
        {
            if (LoadFromDBByIDMethod != null)
            {
                return LoadFromDBByIDMethod(iID);
            }
            else
            {
                return null;
            }
        }

        public LoadFromDBByIDDelegate LoadFromDBByIDMethod
        {
            get;
            set;
        }
        public delegate TreeData LoadFromDBByIDDelegate(int iID);

        public abstract void Replace(TreeData oParent, TreeData oNewSubTree);

        public abstract void FillDict(TreeData oTreeData);
    }

}
