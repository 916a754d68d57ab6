/*
 * Abstract base for shapes defined by a start point and an end point. Each point is exposed as a
 * whole Point for XML and as separate X and Y doubles that are kept out of the XML. Setting a
 * whole point notifies the point and both coordinates. Setting one coordinate rebuilds the Point
 * and notifies the point and that coordinate only. Subclasses copy and merge through the protected
 * DoCopy and DoMerge, which call the base versions first.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace TransferFormat.AutoForm
{
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(TransferAutoFormArrow))]
    public abstract class TransferAutoFormLine : TransferAutoForm
    {
        private Point m_oStartPoint;
        private Point m_oEndPoint;

        [System.Xml.Serialization.XmlElement(Order = 1)]
        public Point StartPoint
        {
            get { return m_oStartPoint; }
            set {
                m_oStartPoint = value ;
                OnPropertyChanged("StartPoint");
                OnPropertyChanged("StartPointX");
                OnPropertyChanged("StartPointY");
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public double StartPointX
        {
            get { return m_oStartPoint.X; }
            set
            {
                // Point is a struct, so one coordinate is changed by building a new Point that
                // keeps the other coordinate. For example, StartPoint (1,2) with StartPointX = 5
                // becomes (5,2).
                m_oStartPoint = new Point(value, m_oStartPoint.Y);
                OnPropertyChanged("StartPoint");
                OnPropertyChanged("StartPointX");
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public double StartPointY
        {
            get { return m_oStartPoint.Y; }
            set
            {
                m_oStartPoint = new Point(m_oStartPoint.X, value);
                OnPropertyChanged("StartPoint");
                OnPropertyChanged("StartPointY");
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 2)]
        public Point EndPoint
        {
            get { return m_oEndPoint; }
            set {
                m_oEndPoint = value ;
                OnPropertyChanged("EndPoint");
                OnPropertyChanged("EndPointX");
                OnPropertyChanged("EndPointY");

            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public double EndPointX
        {
            get { return m_oEndPoint.X; }
            set
            {
                m_oEndPoint = new Point(value, m_oEndPoint.Y);
                OnPropertyChanged("EndPoint");
                OnPropertyChanged("EndPointX");
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public double EndPointY
        {
            get { return m_oEndPoint.Y; }
            set
            {
                m_oEndPoint = new Point(m_oEndPoint.X, value);
                OnPropertyChanged("EndPoint");
                OnPropertyChanged("EndPointY");
            }
        }
        protected void DoCopy(TransferAutoFormLine oCopy)
        {
            base.DoCopy(oCopy);
            // The points are written straight into the fields, so the copy raises no change
            // notifications.
            oCopy.m_oStartPoint = new Point(m_oStartPoint.X, m_oStartPoint.Y);
            oCopy.m_oEndPoint = new Point(m_oEndPoint.X, m_oEndPoint.Y);
        }

        protected void DoMerge(TransferAutoFormLine oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }
            base.DoMerge(oMergeobject);
            // Each point is compared by X and Y using exact double comparison. It is assigned
            // through its property only when a coordinate differs, and that assignment notifies
            // the point and both coordinates.
            if (oMergeobject.m_oStartPoint.X != m_oStartPoint.X || oMergeobject.m_oStartPoint.Y != m_oStartPoint.Y)
            {
                StartPoint = new Point(oMergeobject.m_oStartPoint.X, oMergeobject.m_oStartPoint.Y);
            }
            if (oMergeobject.m_oEndPoint.X != m_oEndPoint.X || oMergeobject.m_oEndPoint.Y != m_oEndPoint.Y)
            {
                EndPoint = new Point(oMergeobject.m_oEndPoint.X, oMergeobject.m_oEndPoint.Y);
            }
        }
    }
}
