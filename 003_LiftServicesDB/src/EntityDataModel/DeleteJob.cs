using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// There are no comments for DeleteJob in the schema.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="DeleteJob")]
    [Serializable()]
    public class DeleteJob : EntityObject
    {
        /// <summary>
        /// Stored in the database as the Int16 ObjectType column, so the numeric values must stay
        /// stable and within Int16 range.
        /// </summary>
        public enum ReferenceType
        {
            Unspecified =   0,
            Exercise    =   1,
        }

        #region Factory Method
        /// <summary>
        /// Create a new DeleteJob object.
        /// </summary>
        public static DeleteJob CreateJob(String strAbsolutePath, ReferenceType eType = ReferenceType.Unspecified)
        {
            // Factory for queueing a deletion. Unlike CreateDeleteJob, it records when and from
            // where the job was created.
            DeleteJob oJob = new DeleteJob();
            // -1 is used here instead of a key that was read from the store.
            oJob.Id = -1;
            // Local time, not UTC.
            oJob.Timestamp = DateTime.Now;
            oJob.AbsolutePath = strAbsolutePath;
            // Stores the call stack of the caller that queued the deletion, as the record of its
            // origin.
            oJob.StackTrace = Environment.StackTrace;
            oJob.ObjectType = (Int16)eType;
                
            return oJob;
        }

        public ReferenceType ObjectReferenceType
        {
            get
            {
                // A null column maps to Unspecified. A stored number that matches no member is
                // cast through unchanged, not rejected.
                if (this.ObjectType != null)
                    return (ReferenceType) this.ObjectType.Value;

                return ReferenceType.Unspecified;
            }
        }


        public override String ToString()
        {
            return String.Format("{0} [Id={1}, TimeStamp={2}, AbsolutePath={3}]", base.ToString(), this.Id, this.Timestamp, this.AbsolutePath);
        }

        /// <summary>
        /// Create a new DeleteJob object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="absolutePath">Initial value of the AbsolutePath property.</param>
        /// <param name="timestamp">Initial value of the Timestamp property.</param>
        public static DeleteJob CreateDeleteJob(global::System.Int32 id, global::System.String absolutePath, global::System.DateTime timestamp)
        {
            DeleteJob deleteJob = new DeleteJob();
            deleteJob.Id = id;
            deleteJob.AbsolutePath = absolutePath;
            deleteJob.Timestamp = timestamp;
            return deleteJob;
        }
        #endregion
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int32 _Id;
        /// <summary>
        /// There are no comments for Property AbsolutePath in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String AbsolutePath
        {
            get
            {
                return _AbsolutePath;
            }
            set
            {
                ReportPropertyChanging("AbsolutePath");
                // The false flag makes Entity Framework reject a null path, matching the
                // non-nullable column.
                _AbsolutePath = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AbsolutePath");
            }
        }
        private global::System.String _AbsolutePath;
    
        /// <summary>
        /// There are no comments for Property Timestamp in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime Timestamp
        {
            get
            {
                return _Timestamp;
            }
            set
            {
                ReportPropertyChanging("Timestamp");
                _Timestamp = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Timestamp");
            }
        }
        private global::System.DateTime _Timestamp;
    
        /// <summary>
        /// There are no comments for Property StackTrace in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String StackTrace
        {
            get
            {
                return _StackTrace;
            }
            set
            {
                ReportPropertyChanging("StackTrace");
                // The true flag allows null, so jobs made through CreateDeleteJob can have no
                // stack trace.
                _StackTrace = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("StackTrace");
            }
        }
        private global::System.String _StackTrace;
    
        /// <summary>
        /// There are no comments for Property ObjectType in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int16> ObjectType
        {
            get
            {
                return _ObjectType;
            }
            set
            {
                ReportPropertyChanging("ObjectType");
                _ObjectType = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ObjectType");
            }
        }
        private Nullable<global::System.Int16> _ObjectType;

        #endregion

    }
}
