/*
 * Keeps one SnapshotContainer per exercise in a dictionary and forwards snapshot, clear,
 * transaction, undo and redo calls to the container of the given exercise. Containers are added
 * only by GetOrCreateSnapshotContainer; for an exercise without one, the forwarding methods do
 * nothing or return null or 0. After each transaction start or end, delayed text-change handling
 * is switched off while any exercise has an open transaction. ClearAllSnapshotContainer disposes
 * and drops every container, whereas ClearAllSnapshotContainerContents keeps them and only empties
 * their snapshots.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Controls;

using log4net;
using TransferFormat;

namespace SharedElements.Tools
{
    using Exercise = TransferFormat.Exercise;

    public class SnapshotManager
    {
        // A dictionary for every exercise where the changes are tracked
        private readonly Dictionary<Exercise, SnapshotContainer> m_oSnapshotContainers = new Dictionary<Exercise, SnapshotContainer>();

		private static readonly ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created on the first read of Instance and shared afterwards.
        /// </summary>
        private static SnapshotManager s_oInstance;

        #region Properties

        public static SnapshotManager Instance
        {
            get
            {
                if (s_oInstance == null)
                {
                    s_oInstance = new SnapshotManager();
                }

                return s_oInstance;
            }
        }

        /// <summary>
        /// True as soon as any container has an open transaction; false when there are no
        /// containers.
        /// </summary>
        public bool IsTransactionOpen
        {
            get
            {
                foreach (SnapshotContainer oSnapshotContainer in m_oSnapshotContainers.Values)
                {
                    if (oSnapshotContainer.OpenTransactionCount > 0)
                        return true;
                }
                return false;
            }
        }
        #endregion

        #region Public Methods

        public void DoSnapshot(Exercise oExercise)
        {
            SnapshotContainer oSnapshotContainer;
            // A null exercise, or one without a container, is ignored without error.
            if (oExercise != null && m_oSnapshotContainers.TryGetValue(oExercise, out oSnapshotContainer))
            {
                oSnapshotContainer.DoSnapshot(oExercise);
            }
        }

        public void ClearSnapshots(Exercise oExercise)
        {
            SnapshotContainer oSnapshotContainer;
            if (oExercise != null && m_oSnapshotContainers.TryGetValue(oExercise, out oSnapshotContainer))
            {
                oSnapshotContainer.ClearSnapshots(oExercise);
            }
        }

        public void StartTransaction(Exercise oExercise,String strCallerIdentifier)
        {
            if (oExercise != null)
            {
                SnapshotContainer oContainer;
                if (m_oSnapshotContainers.TryGetValue(oExercise, out oContainer))
                {
                    oContainer.StartTransaction(strCallerIdentifier);
                }
                // The flag is recomputed across all exercises, so ending a transaction on one
                // exercise keeps delayed text changes off while another exercise still has one
                // open. It is also recomputed when the exercise has no container.
                Talsara.Controls.TextBoxDelayedTextChanged.IsDelayedTextChangeEnabled = !this.IsTransactionOpen;
            }
        }

        public void EndTransaction(Exercise oExercise, String strCallerIdentifier)
        {
            if (oExercise != null)
            {
                SnapshotContainer oContainer;
                if (m_oSnapshotContainers.TryGetValue(oExercise, out oContainer))
                {
                    oContainer.EndTransaction(strCallerIdentifier);
                }
                Talsara.Controls.TextBoxDelayedTextChanged.IsDelayedTextChangeEnabled = !this.IsTransactionOpen;
            }
        }
        /// <summary>
        /// This method does not check for null; Dictionary.TryGetValue throws ArgumentNullException
        /// for a null key, and the same applies to Redo, Undo and SetExerciseGUIControl.
        /// </summary>
        public int GetOpenTransactionCount(Exercise oExercise)
        {
            SnapshotContainer oContainer;
            if (m_oSnapshotContainers.TryGetValue(oExercise, out oContainer))
            {
                return oContainer.OpenTransactionCount;
            }
            return 0;
        }


        /// <summary>
        /// Returns whatever exercise state the container yields, or null when the exercise has no
        /// container.
        /// </summary>
        public Exercise Redo(Exercise oExercise)
        {
            SnapshotContainer oSnapshotContainer;
            if (m_oSnapshotContainers.TryGetValue(oExercise, out oSnapshotContainer))
            {
                return oSnapshotContainer.Redo();
            }
            return null;
        }

        public Exercise Undo(Exercise oExercise)
        {
            SnapshotContainer oSnapshotContainer;
            if (m_oSnapshotContainers.TryGetValue(oExercise, out oSnapshotContainer))
            {
                return oSnapshotContainer.Undo();
            }
            return null;
        }

        public void SetExerciseGUIControl(Exercise oExercise, UserControl GUIControl)
        {
            SnapshotContainer oContainer;
            if (m_oSnapshotContainers.TryGetValue(oExercise, out oContainer))
            {
                oContainer.ExerciseGUIControl = GUIControl;
            }
        }

        /// <summary>
        /// Returns the existing container for the exercise, or creates and registers one, so each
        /// exercise has at most one container.
        /// </summary>
        public SnapshotContainer GetOrCreateSnapshotContainer(Exercise oExercise)
        {
            if (oExercise == null)
                throw new ArgumentNullException("oExercise");

            if (m_oSnapshotContainers.ContainsKey(oExercise))
                return m_oSnapshotContainers[oExercise];

            SnapshotContainer oContainer = new SnapshotContainer(oExercise);
            m_oSnapshotContainers.Add(oExercise, oContainer);
            return oContainer;
        }

        /// <summary>
        /// Unlike GetOrCreateSnapshotContainer, this never adds a container and returns null for an
        /// unknown exercise.
        /// </summary>
        public SnapshotContainer GetExistingSnapshotContainer(Exercise oExercise)
        {
            if (oExercise == null)
                throw new ArgumentNullException("oExercise");

            if (m_oSnapshotContainers.ContainsKey(oExercise))
                return m_oSnapshotContainers[oExercise];
            return null;
        }

        /// <summary>
        /// Only takes the container out of the map; unlike ClearAllSnapshotContainer, it does not
        /// call Dispose on it.
        /// </summary>
        public void RemoveSnapshotContainer(Exercise oExercise)
        {
            if (oExercise == null)
                throw new ArgumentNullException("oExercise");

            if (m_oSnapshotContainers.ContainsKey(oExercise))
                m_oSnapshotContainers.Remove(oExercise);
        }

        public void ClearAllSnapshotContainer()
        {
            foreach (SnapshotContainer oContainer in m_oSnapshotContainers.Values)
            {
                oContainer.Dispose();
            }
            m_oSnapshotContainers.Clear();
        }

        /// <summary>
        /// Looks up each container's exercise key, because ClearSnapshots on the container takes
        /// the exercise as an argument.
        /// </summary>
        public void ClearAllSnapshotContainerContents()
        {
            foreach (SnapshotContainer oContainer in m_oSnapshotContainers.Values)
            {
                Exercise oExercise = GetExerciseForSnapshotContainer(oContainer);
                if (oExercise != null)
                {
                    oContainer.ClearSnapshots(oExercise);
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Finds the container's position among the dictionary's Values, then returns the key at
        /// the same position among Keys; this relies on a Dictionary enumerating Keys and Values in
        /// matching order. For example, a container third in Values yields the third key. Returns
        /// null when the container is not found.
        /// </summary>
        private Exercise GetExerciseForSnapshotContainer(SnapshotContainer oContainer)
        {
            Boolean bFound = false;
            int iCount1 = -1;
            foreach (SnapshotContainer oCont in m_oSnapshotContainers.Values)
            {
                iCount1++;
                if (oCont.Equals(oContainer))
                {
                    bFound = true;
                    break;
                }
            }
            if (bFound)
            {
                int iCount2 = -1;
                foreach (Exercise oEx in m_oSnapshotContainers.Keys)
                {
                    iCount2++;
                    if (iCount2.Equals(iCount1))
                    {
                        return oEx;
                    }
                }
            }
            return null;
        }

        #endregion
    }
}
