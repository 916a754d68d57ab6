using System;
using TransferFormat.ContentType;

namespace TransferFormat.AutoForm
{
    /// <summary>
    /// This class represents ellipse auto form objects.
    /// </summary>
    [Serializable]
    public class TransferAutoFormEllipse : TransferAutoFormArea
    {
        #region Copy

        /// <summary>
        /// Copy the content
        /// </summary>
        /// <returns>the copy of this object</returns>
        public override ExerciseElement Copy()
        {
            // Each concrete shape creates its own instance, so the copy keeps the ellipse type.
            TransferAutoFormEllipse oCopy = new TransferAutoFormEllipse();
            this.DoCopy(oCopy);
            return oCopy;
        }
        /// <summary>
        /// Copy content to the specified object
        /// </summary>
        /// <param name="oCopy">the object to write the copy into.</param>
        protected void DoCopy(TransferAutoFormEllipse oCopy)
        {
            //execute ancestors copy method
            base.DoCopy(oCopy);
        }
        #endregion

        #region Merge

        /// <summary>
        /// Method executes the merging on dedicated object compared to oMergeObject;
        /// Property not set on oMergeObject.Property will be recognized for merging.
        /// </summary>
        /// <param name="oMergeobject">object to merge</param>
        public override void Merge(ExerciseElement oMergeobject)
        {
            // A merge object of another type becomes null here and makes DoMerge throw
            // ArgumentNullException.
            this.DoMerge(oMergeobject as TransferAutoFormEllipse);
        }
        
        /// <summary>
        /// Method executes the merging on dedicated object compared to oMergeObject;
        /// Property not set on oMergeObject.Property will be recognized for merging.
        /// </summary>
        /// <param name="oMergeobject">object to merge</param>
        protected void DoMerge(TransferAutoFormEllipse oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }

            //execute ancestors merge method
            base.DoMerge(oMergeobject);
        }
        #endregion
    }
}
