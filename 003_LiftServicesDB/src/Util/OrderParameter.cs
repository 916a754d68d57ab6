/*
 * Pairs a name with a ListSortDirection to describe one sort key.
 */
namespace LiftServicesDB.Util
{
    using System.ComponentModel;

    public class OrderParameter
    {
        private string m_strName;
        private ListSortDirection m_eDirection;

        #region general Properties

        public ListSortDirection Direction
        {
            get { return m_eDirection; }
            set { m_eDirection = value; }
        }

        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        /// <summary>
        /// Gives, for example, "Title(Descending)". With a null Name and no direction set, the
        /// result is "(Ascending)", because Ascending is the zero value of ListSortDirection.
        /// </summary>
        public override string ToString()
        {
            return Name + "(" + Direction + ")";
        }
        #endregion
    }
}
