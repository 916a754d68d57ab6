/*
 * Tells whether a TreeViewItem is the first or last item among its siblings, chosen by the
 * converter parameter "First" or "Last", and returns IsTrueResult or IsFalseResult. The index
 * comes from the item container generator of the enclosing TreeViewItem, or from the TreeView's
 * generator for top-level items.
 */
namespace Talsara.Converter
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Globalization;
    using System.Windows.Controls;
    using Talsara.Services.Extensions;

    public sealed class TreeViewItemPositionConverter : IValueConverter
    {
        public enum PositionEnum
        {
            First,
            Last
        }

        /// <summary>
        /// Both results default to null when they are not set.
        /// </summary>
        private object m_oIsTrueResult;
        private object m_oIsFalseResult;

        #region IValueConverter Members
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TreeViewItem oTree = value as TreeViewItem;
            // Any other parameter, a null parameter, or a value that is not a TreeViewItem yields
            // IsFalseResult.
            if ((parameter != null) && (oTree != null) && (System.Enum.IsDefined(typeof(PositionEnum), parameter.ToString()) == true))
            {
                PositionEnum oEnum = (PositionEnum)System.Enum.Parse(typeof(PositionEnum),parameter.ToString());
                // Stays 0 when no parent is found, so such an item counts as First.
                // IndexFromContainer returns -1 for an item its generator does not own, which
                // never counts as First.
                int iTreeIndex = 0;
                TreeViewItem oParentItem = oTree.GetParent(typeof(TreeViewItem)) as TreeViewItem;
                TreeView oParentTree = null;
                if (oParentItem != null)
                {
                    iTreeIndex = oParentItem.ItemContainerGenerator.IndexFromContainer(oTree);
                }
                else
                {
                    oParentTree = oTree.GetParent(typeof(TreeView)) as TreeView;
                    if (oParentTree != null)
                    {
                        iTreeIndex = oParentTree.ItemContainerGenerator.IndexFromContainer(oTree);
                    }
                }
             
                if ((oEnum == PositionEnum.First) && (iTreeIndex == 0))
                {
                    return m_oIsTrueResult;
                }
                else if (oEnum == PositionEnum.Last)
                {
                    // A top-level item is compared with its TreeView's item count.
                    ItemsControl oItems = (oParentItem != null) ? (ItemsControl)oParentItem : oParentTree;
                    // Example: with three sibling items, the item at index 2 gives IsTrueResult
                    // for Last.
                    if ((oItems != null) && (iTreeIndex == (oItems.Items.Count -1)))
                    {
                        return m_oIsTrueResult;
                    }
                }
            }
            return m_oIsFalseResult;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion is one-way only; the source is never updated.
            return Binding.DoNothing;
        }

        #endregion

        #region Public Propertys

        public object IsTrueResult
        {
            get { return this.m_oIsTrueResult; }
            set { this.m_oIsTrueResult = value; }
        }

        public object IsFalseResult
        {
            get { return this.m_oIsFalseResult; }
            set { this.m_oIsFalseResult = value; }
        }

        #endregion
    }
}
