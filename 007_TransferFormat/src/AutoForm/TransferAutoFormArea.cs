/*
 * Describes a rectangular form by two corners, TopLeft and BottomRight, and keeps them in step
 * with the position and size held by the base element. Setting a corner or Rect rewrites the base
 * position and size. Setting the overridden PositionX, PositionY, Width or Height moves the
 * corners instead. The corner setters write through base members, so the overrides are not
 * re-entered and no loop forms. Copy duplicates both corners, and Merge assigns each corner that
 * differs through its property, so the base values and notifications follow.
 */
using System;
using System.Windows;
using System.Xml.Serialization;
using TransferFormat.ContentType;
using TransferFormat.AutoForm;

namespace TransferFormat.AutoForm
{
    /// <summary>
    /// This class represents autoform area objects.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(TransferAutoFormEllipse))]
    [XmlInclude(typeof(TransferAutoFormRectangle))]
    public abstract class TransferAutoFormArea : TransferAutoForm
    {
        #region TopLeft

        /// <summary>
        /// <see cref="TopLeft"/>
        /// </summary>
        private Point m_oTopLeft;

        /// <summary>
        /// Gets/Sets the <see cref="TopLeft"/>
        /// </summary>
        [XmlElement(Order = 1)]
        public Point TopLeft
        {
            get
            {
                return m_oTopLeft;
            }
            set
            {
                m_oTopLeft = value;
                // Rect is built from the corners, so it is notified along with the corner itself.
                OnPropertyChanged("Rect");
                OnPropertyChanged("TopLeft");

                // Writes via base skip this class's overrides, which would otherwise move the
                // corners again. Moving TopLeft keeps BottomRight, so the size changes: TopLeft
                // (10,20) with BottomRight (110,70) gives Width 100 and Height 50.
                base.PositionX = m_oTopLeft.X;
                base.PositionY = m_oTopLeft.Y;
                base.Width = m_oBottomRight.X - m_oTopLeft.X;
                base.Height = m_oBottomRight.Y - m_oTopLeft.Y;
            }
        }
        #endregion

        #region BottomRight

        /// <summary>
        /// <see cref="BottomRight"/>
        /// </summary>
        private Point m_oBottomRight;

        /// <summary>
        /// Gets/Sets the <see cref="BottomRight"/>
        /// </summary>
        [XmlElement(Order = 2)]
        public Point BottomRight
        {
            get
            {
                return m_oBottomRight;
            }
            set
            {
                m_oBottomRight = value;
                OnPropertyChanged("Rect");
                OnPropertyChanged("BottomRight");

                // Moving BottomRight leaves the position alone and only recomputes the size from
                // the fixed TopLeft.
                base.Width = m_oBottomRight.X - m_oTopLeft.X;
                base.Height = m_oBottomRight.Y - m_oTopLeft.Y;
            }
        }
        #endregion

        #region Rect

        /// <summary>
        /// Gets/Sets the <see cref="Rect"/>
        /// </summary>
        [XmlIgnore]
        public Rect Rect
        {
            get
            {
                // The WPF Rect built from two points is the smallest rectangle containing both, so
                // swapped corners still yield a positive size.
                return new Rect(m_oTopLeft, m_oBottomRight);
            }
            set
            {
                m_oTopLeft = value.TopLeft;
                m_oBottomRight = value.BottomRight;
                // All three notifications are raised because both corners and the rectangle have
                // changed together.
                OnPropertyChanged("Rect");
                OnPropertyChanged("TopLeft");
                OnPropertyChanged("BottomRight");

                // Both corners are assigned before the base values are derived from them, so
                // position and size describe the new rectangle.
                base.PositionX = m_oTopLeft.X;
                base.PositionY = m_oTopLeft.Y;
                base.Width = m_oBottomRight.X - m_oTopLeft.X;
                base.Height = m_oBottomRight.Y - m_oTopLeft.Y;
            }
        }
        #endregion

        #region Width
       /// <summary>
        /// Gets or sets the <see cref="Width"/>
        /// </summary>
        [XmlIgnore]
        public override double Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
                // TopLeft is kept and only BottomRight.X moves; for example, TopLeft.X 10 and
                // width 50 give BottomRight.X 60.
                this.m_oBottomRight = new Point(this.m_oTopLeft.X + value, this.m_oBottomRight.Y);
                OnPropertyChanged("BottomRight");
            }
        }
        #endregion

        #region Height
        /// <summary>
        /// Gets or sets the <see cref="Height"/>
        /// </summary>
        [XmlIgnore]
        public override double Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
                // The top edge stays fixed and the bottom edge moves to TopLeft.Y plus the new
                // height.
                this.m_oBottomRight = new Point(this.m_oBottomRight.X, this.m_oTopLeft.Y + value);
                OnPropertyChanged("BottomRight");
            }
        }
        #endregion

        #region PositionX

        /// <summary>
        /// Gets or sets the <see cref="PositionX"/>
        /// </summary>
        [XmlIgnore]
        public override double PositionX
        {
            get
            {
                return base.PositionX;
            }
            set
            {
                base.PositionX = value;
                // TopLeft is updated first because the next line reads it. With width 100, moving
                // X from 10 to 30 gives TopLeft.X 30 and BottomRight.X 130, which keeps the size.
                this.m_oTopLeft = new Point(value, this.m_oTopLeft.Y);
                this.m_oBottomRight = new Point(this.m_oTopLeft.X + this.Width, this.m_oBottomRight.Y);
                OnPropertyChanged("TopLeft");
                OnPropertyChanged("BottomRight");

            }
        }
        #endregion

        #region PositionY

        /// <summary>
        /// Gets or sets the <see cref="PositionY"/>
        /// </summary>
        [XmlIgnore]
        public override double PositionY
        {
            get
            {
                return base.PositionY;
            }
            set
            {
                base.PositionY = value;
                this.m_oTopLeft = new Point(this.m_oTopLeft.X, value);
                // Same shift on the vertical axis: the height is read back from base and added to
                // the new top.
                this.m_oBottomRight = new Point(this.m_oBottomRight.X, this.m_oTopLeft.Y + this.Height);
                OnPropertyChanged("TopLeft");
                OnPropertyChanged("BottomRight");
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected TransferAutoFormArea() : base()
        {
            
        }
        #endregion

        #region Copy

        /// <summary>
        /// Copy content to the specified object
        /// </summary>
        /// <param name="oCopy">the object to write the copy into.</param>
        protected void DoCopy(TransferAutoFormArea oCopy)
        {
            //execute ancestors copy method
            base.DoCopy(oCopy);
            //copy properties
            oCopy.m_oTopLeft = new Point(this.m_oTopLeft.X,this.m_oTopLeft.Y);
            // Point is a value type, so the copy gets its own corner values.
            oCopy.m_oBottomRight = new Point(this.m_oBottomRight.X, this.m_oBottomRight.Y);
        }
        #endregion

        #region Merge

        /// <summary>
        /// Method executes the merging on dedicated object compared to oMergeObject;
        /// Property not set on oMergeObject.Property will be recognized for merging.
        /// </summary>
        /// <param name="oMergeobject">object to merge</param>
        protected void DoMerge(TransferAutoFormArea oMergeobject)
        {
            if (oMergeobject == null)
            {
                // Null is rejected before the base merge runs.
                throw new ArgumentNullException("oMergeobject");
            }

            //execute ancestors merge method
            base.DoMerge(oMergeobject);


            //merge properties
            if (oMergeobject.m_oTopLeft.X != this.m_oTopLeft.X || oMergeobject.m_oTopLeft.Y != this.m_oTopLeft.Y)
            {
                // The corners are assigned through their properties so the base position and size
                // and the notifications follow. TopLeft is applied first, using the old
                // BottomRight, then BottomRight, and the final state reflects both.
                this.TopLeft = new Point(oMergeobject.m_oTopLeft.X, oMergeobject.m_oTopLeft.Y);
            }

            if (oMergeobject.m_oBottomRight.X != this.m_oBottomRight.X || oMergeobject.m_oBottomRight.Y != this.m_oBottomRight.Y)
            {
                this.BottomRight = new Point(oMergeobject.m_oBottomRight.X, oMergeobject.m_oBottomRight.Y);
            }
        }
        #endregion
    }
}
