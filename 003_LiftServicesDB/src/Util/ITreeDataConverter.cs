namespace LiftServicesDB.Util
{
    using System;

    /// <summary>
    /// Keeps a tree of TreeData nodes and refreshes it; refreshes are wrapped in BeforeRefresh and
    /// AfterRefresh, and IsRefreshing marks when one is running.
    /// </summary>
    public interface ITreeDataConverter
    {

        event EventHandler BeforeRefresh;

        event EventHandler AfterRefresh;

        TreeData TreeDataRoot { get; }

        bool IsRefreshing { get; set; }

        /// <summary>
        /// Raises AfterRefresh, so call it once a refresh has ended.
        /// </summary>
        void OnAfterRefresh();

        /// <summary>
        /// Die Methode prüft ob der übergebene TreeData nicht verändert werden soll, evtl. neu geladen werden soll
        /// </summary>
        /// <param name="oTreeData"></param>
        /// <returns>bool</returns>
        bool IsReadOnly(TreeData oTreeData);

        /// <summary>
        /// Sucht einen Knoten anhand des Knoten-Schlüssels in einem Baum bzw. Teilbaum
        /// </summary>
        /// <param name="iID"></param>
        /// <returns></returns>
        TreeData GetByID(int iID);

        /// <summary>
        /// Lädt einen Knoten anhand des Knoten-Schlüssels und wenn nicht anders angenommen auch dessen Unterknoten
        /// </summary>
        /// <param name="iID"></param>
        /// <returns></returns>
        TreeData LoadFromDBByID(int iID);

        /// <summary>
        /// Puts oNewSubTree in place under oParent; the lookup dictionary may then need to be
        /// filled again with FillDict so that GetByID finds the new nodes.
        /// </summary>
        void Replace(TreeData oParent, TreeData oNewSubTree);

        /// <summary>
        /// Mit dem Dictionary lassen sich Bäume schnell durchsuchen, anstatt jedesmal von der Wurzel aus suchen
        /// </summary>
        /// <param name="oTreeData"></param>
        void FillDict(TreeData oTreeData);
    }
}
