/*
 * Builds inflect-time pages from an inflection folder of a vocable, chosen with lesson weighting.
 * Each page carries the vocable, its form string, the folder headline and the folder matrix. The
 * caller owns two pools that persist across calls: vocables not yet used, and a dictionary from
 * used vocables to their remaining folders. GenerateNextUsedFlectionFolder drains the unused pool
 * before the leftovers, so repeated calls work through every folder of each vocable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TransferFormat;
using TransferFormat.DynamicExercises;
using TransferFormat.LicenceExport;
using TransferFormat.StaticDynamicExercises.Objects;
using LiftTrainerContent.Data.Objects;
using LiftTrainerDynamicExerciseExtension.Interfaces;
using LiftServicesShared.Util;
using SharedElements.Tools;


namespace LiftTrainerDynamicExerciseExtension.Factory
{
    public abstract class InflectTimeFactory : ExerciseFactory
    {
        public abstract int GetFormsCount(List<int> oLessons, string strSeriesCode, DynamicExerciseParamType oWordclass, int iLimit);
        public abstract List<IFlectionVocable> DoLoadFlectionVocables(List<int> oLessons, string strSeriesCode, DynamicExerciseParamType oWordclass);
        public abstract FlectionFolderMatrix GetFoldersAsMatrix(IFlectionFolder oFolder, IFlectionVocable oVocable);

        /// <summary>
        /// Keeps asking because a vocable whose pages hold no folders yields null while still being
        /// consumed. Returns null once both pools are empty.
        /// </summary>
        public InflectTimeExercisePage GenerateExercisePage(List<IFlectionVocable> oUnusedFlectionVocableList, Dictionary<IFlectionVocable, List<IFlectionFolder>> oUsedFlectionVocableList, int iMaxLesson)
        {
            IFlectionFolder oFolder = null;

            while(oFolder == null && (oUnusedFlectionVocableList.Count > 0 || oUsedFlectionVocableList.Count > 0))
            {
                oFolder = GenerateNextUsedFlectionFolder(oUnusedFlectionVocableList, oUsedFlectionVocableList, iMaxLesson);
            }

            if (oFolder != null)
            {
                InflectTimeExercisePage oPage = new InflectTimeExercisePage();
                oPage.Question = oFolder.Page.Vocable.Vocable;
                oPage.Infinitiv = GetFormString(oFolder.Page.Vocable);
                oPage.WorkInstruction = oFolder.GetHeadLine();
                oPage.Matrix = GetFoldersAsMatrix(oFolder, oFolder.Page.Vocable);

                return oPage;
            }
            else return null;
        }

        /// <summary>
        /// Puts the vocable in front unless the form string already starts with it (ordinal), then
        /// trims blanks and trailing commas. Vocable go with "went, gone," becomes "go, went,
        /// gone".
        /// </summary>
        private string GetFormString(IFlectionVocable oVocable)
        {
            string strVocable = oVocable.Vocable;
            string strWhole = oVocable.GetFormString();
            
            //Ensure that the vocable is attached to the form string
            if (strWhole.IndexOf(strVocable, StringComparison.Ordinal) != 0)
                strWhole = strVocable + ", " + strWhole;
            strWhole = strWhole.Trim();
            strWhole = strWhole.TrimEnd(',');

            strWhole = strWhole.Trim();
            return strWhole;
        }

        private IFlectionFolder GenerateNextUsedFlectionFolder(List<IFlectionVocable> oUnusedFlectionVocableList, Dictionary<IFlectionVocable, List<IFlectionFolder>> oUsedFlectionVocableList, int iMaxLesson)
        {
            IFlectionVocable oVocable = null;
            IFlectionFolder oFolder = null;

            // An unused vocable is picked uniformly and one of all its folders is drawn with
            // weighting by iMaxLesson. The rest are parked in the used dictionary. The vocable
            // leaves the unused pool even when it had no folders.
            if (oUnusedFlectionVocableList.Count > 0)
            {
                int iIndex = Randomizer.Instance.Next(oUnusedFlectionVocableList.Count);
                oVocable = oUnusedFlectionVocableList[iIndex];

                List<IFlectionPage> oPageList = oVocable.GetPages(false);
                List<IFlectionFolder> oFolderList = new List<IFlectionFolder>();

                foreach (IFlectionPage oPage in oPageList)
                {
                    foreach (IFlectionFolder oTmp in oPage.Folders)
                    {
                        oFolderList.Add(oTmp);
                    }

                }

                if (oFolderList.Count != 0)
                {
                    oFolder = RandomServices.Instance.GetWeightedElement(oFolderList, iMaxLesson);
                    oFolderList.Remove(oFolder);
                    if (oFolderList.Count > 0)
                    {
                        // Dictionary.Add throws on an existing key, so a vocable must never sit in
                        // both pools.
                        oUsedFlectionVocableList.Add(oVocable, oFolderList);
                    }
                }

                oUnusedFlectionVocableList.Remove(oVocable);
            }
            else if (oUsedFlectionVocableList.Count > 0)
            {
                // Leftover folders are drawn uniformly, without weighting. Keys and Values are
                // read at the same index, which pairs them because a dictionary enumerates both in
                // the same order. An emptied entry is then dropped.
                int iIndex = Randomizer.Instance.Next(oUsedFlectionVocableList.Count);
                oVocable = oUsedFlectionVocableList.Keys.ElementAt(iIndex);
                List<IFlectionFolder> oFolderList = oUsedFlectionVocableList.Values.ElementAt(iIndex);
                int iFolderIndex = Randomizer.Instance.Next(oFolderList.Count);
                oFolder = oFolderList[iFolderIndex];
                oFolderList.Remove(oFolder);
                if (oFolderList.Count == 0)
                {
                    oUsedFlectionVocableList.Remove(oVocable);
                }
            }

            return oFolder;
        }

        #region Destructor

        protected override void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                if (disposing)
                {
                }

                // Base class must be called after(!) all unmanaged resources have been released.
                base.Dispose(disposing);
            }
        }

        #endregion Destructor
    }
}
