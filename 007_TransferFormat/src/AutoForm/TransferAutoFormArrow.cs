/*
 * Extends the line shape with a start and an end arrow head type, and each setter raises a change
 * notification. Copy and Merge run the line-level step first and then handle the two head types.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using TransferFormat.ContentType;

namespace TransferFormat.AutoForm
{
    [Serializable]
    public class TransferAutoFormArrow : TransferAutoFormLine
    {
        ArrowHeadType m_eStartHeadType;
        ArrowHeadType m_eEndHeadType;

        [System.Xml.Serialization.XmlElement(Order = 1)]
        public ArrowHeadType StartHeadType
        {
            get { return m_eStartHeadType; }
            set { 
                m_eStartHeadType = value;
                OnPropertyChanged("StartHeadType");
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 2)]
        public ArrowHeadType EndHeadType
        {
            get { return m_eEndHeadType; }
            set { 
                m_eEndHeadType = value;
                OnPropertyChanged("EndHeadType");
            }
        }

        public override ExerciseElement Copy()
        {
            var oTransferAutoFormArrow = new TransferAutoFormArrow();
            DoCopy(oTransferAutoFormArrow);
            return oTransferAutoFormArrow;
        }
        /// <summary>
        /// Fields are written directly, so the new arrow raises no change notifications while it is
        /// filled. The line-level DoCopy runs before the head types are copied.
        /// </summary>
        protected void DoCopy(TransferAutoFormArrow oCopy)
        {
            base.DoCopy(oCopy);
            oCopy.m_eEndHeadType = m_eEndHeadType;
            oCopy.m_eStartHeadType = m_eStartHeadType;
        }


        public override void Merge(ExerciseElement oMergeobject)
        {
            // A merge source that is not an arrow becomes null through the as cast, and DoMerge
            // then throws ArgumentNullException.
            DoMerge(oMergeobject as TransferAutoFormArrow);
        }
        protected void DoMerge(TransferAutoFormArrow oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }
            base.DoMerge(oMergeobject);
            // Each head type is assigned through its property only when it differs, so merging
            // equal values raises no change notification.
            if (oMergeobject.m_eEndHeadType != m_eEndHeadType)
            {
                EndHeadType = oMergeobject.m_eEndHeadType;
            }

            if (oMergeobject.m_eStartHeadType != m_eStartHeadType)
            {
                StartHeadType = oMergeobject.m_eStartHeadType;
            }
        }
    }
}
