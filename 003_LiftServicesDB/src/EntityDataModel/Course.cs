/*
 * Entity Framework entity for a course. It ties a course to a current and a previous licence, a
 * licence packet, a tutor, course members and learning plans. Scalar columns live in private
 * fields, and their setters report changes to the change tracker. Each navigation property reads
 * and writes through the RelationshipManager under a named relationship, and a paired Reference
 * property exposes the underlying EntityReference. The factory methods build unsaved instances,
 * the convenience accessors flatten related data for display, and ObjToRef swaps loaded related
 * objects for key-only references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LiftServicesDB.EntityDataModel;
using LiftServicesDB.Interfaces;
using LiftServicesDB.Util;


namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// IsReference=true makes the data-contract serializer keep object identity, so the links
    /// between a course and its members or learning plans serialize as references instead of
    /// repeated copies.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="Course")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Course : EntityObject, ISelectableItem, IReferenceCloser
    {
        #region Convenience accessors
        /// <summary>
        /// The packet is checked first, so a course that has a licence and an order number but no
        /// loaded packet still yields an empty string.
        /// </summary>
        public string OrdernumberTitle
        {
            get
            {
                if (LicencePacket != null)
                {
                    // Without a licence or its order number the packet name stands in as the title.
                    return (Licence == null || Licence.OrderNumber == null) ? LicencePacketName : Licence.OrderNumber.Title;
                }
                else
                    return string.Empty;
            }
        }

        public string LicencePacketName
        {
            get { return LicencePacket != null ? LicencePacket.Name : string.Empty; }
        }

        /// <summary>
        /// Returns an empty string rather than null when no licence is attached.
        /// </summary>
        public string LicenceCode
        {
            get { return Licence != null ? Licence.Code : string.Empty; }
        }

        /// <summary>
        /// Passes the licence's nullable date through. Null means either no licence or a licence
        /// without an expiration date, and the two cases cannot be told apart here.
        /// </summary>
        public DateTime? LicenceExpirationDate
        {
            get
            {
                return Licence == null ? null : Licence.ExpirationDate;
            }
        }

        /// <summary>
        /// Returns true iff the licence has an expiration date that is today or already past
        /// </summary>
        public bool IsExpired
        {
            get
            {
                if (Licence == null || Licence.ExpirationDate == null)
                    return false;
                // DateTime.Today is midnight of the current day, so any time part counts. An
                // expiration stored as today at 00:00 is expired, while one stored later today is
                // not yet expired.
                return (Licence.ExpirationDate <= DateTime.Today);
            }
        }

        public IEnumerable<CourseMember> OrderedCourseMember
        {
            get
            {
                if (CourseMember != null)
                {
                    try
                    {
                        // OrderBy is deferred, so each member's UserExtension.FriendlyName is read
                        // only when the caller enumerates the result, not at this point.
                        return CourseMember.OrderBy(cm => { return cm.UserExtension.FriendlyName; });
                    }
                    catch
                    {
                    }
                }
                // Yields null, not an empty sequence, when there is no member collection, so
                // callers must check for null before enumerating.
                return null;
            }
        }
        #endregion


        /// <summary>
        /// Unlike the properties in the Primitive Properties region, this one has no
        /// EdmScalarProperty attribute and raises no change notifications. It is carried only by
        /// data-contract serialization.
        /// </summary>
        [DataMember()]
        public int MaxStudentsCount { get; set; }

        #region Factory Method

        /// <summary>
        /// Create a new Course object.
        /// 
        /// Important to note that id is '-1' the default value for new database records
        /// </summary>
        /// <param name="oLic">Initial value of the Licence property.</param>
        /// <param name="oOrderNumber">Order number providing the LicencePacketId and the CourseName.</param>
        /// <param name="oUser">Initial value of the Tutor property.</param>
        public static Course CreateNew(Licence oLic, OrderNumber oOrderNumber, UserExtension oUser)
        {
            Course oCourse = new Course();
            oCourse.Id = -1;
            // Without a packet id on the order number, LicencePacketId keeps its default of 0.
            // oOrderNumber is dereferenced here and again below, so it must not be null.
            if(oOrderNumber.LicencePacketId.HasValue )
                oCourse.LicencePacketId = oOrderNumber.LicencePacketId.Value;
            // Licence and Tutor are attached as objects through their navigation properties. The
            // scalar TutorId is filled only when a user is given; otherwise it stays 0.
            oCourse.Licence = oLic;
            oCourse.Tutor = oUser;
            
            if(oUser != null)
                oCourse.TutorId = oUser.Id;

            // The course takes the order number's display name, so courses created from the same
            // order number start with the same name.
            oCourse.CourseName = oOrderNumber.CompleteDisplayNameWithFallback;

            return oCourse;
        }

        /// <summary>
        /// Create a new Course object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="tutorId">Initial value of the TutorId property.</param>
        /// <param name="licencePacketId">Initial value of the LicencePacketId property.</param>
        public static Course CreateCourse(int id, int tutorId, int licencePacketId)
        {
            // Sets only the key and the two foreign-key columns. No related objects are attached,
            // and CourseName stays null.
            Course oCourse = new Course();
            oCourse.Id = id;
            oCourse.TutorId = tutorId;
            oCourse.LicencePacketId = licencePacketId;
            return oCourse;
        }

        #endregion

        #region ISelectableItem Members

        /// <summary>
        /// Replaces the loaded Licence, LicencePacket and Tutor with EntityReferences that carry
        /// only their EntityKey. PreviousLicence and the collections are left as they are. Each
        /// block reads the key, and for packet and tutor also the id, before setting the object to
        /// null, because after that the values could no longer be read from it.
        /// </summary>
        public void ObjToRef()
        {            
            if(Licence != null)
            {
                EntityReference<Licence> oLicenceReference = new EntityReference<Licence>();
                oLicenceReference.EntityKey = Licence.EntityKey;
                Licence = null;
                // The Reference setter passes the key-only reference to
                // InitializeRelatedReference, which re-establishes the relation by key alone.
                this.LicenceReference = oLicenceReference;
            }

            if(LicencePacket != null)
            {
                EntityReference<LicencePacket> oLicencePacketReference = new EntityReference<LicencePacket>();
                // Copying the id first keeps the LicencePacketId column matching the reference
                // once the packet object is gone.
                LicencePacketId = LicencePacket.Id;
                oLicencePacketReference.EntityKey = LicencePacket.EntityKey;
                LicencePacket = null;
                this.LicencePacketReference = oLicencePacketReference;
            }

            if(Tutor != null)
            {
                EntityReference<UserExtension> oTutorReference = new EntityReference<UserExtension>();
                oTutorReference.EntityKey = Tutor.EntityKey;
                // TutorId is kept in step the same way, mirroring what CreateNew does when a tutor
                // is given.
                TutorId = Tutor.Id;
                Tutor = null;
                this.TutorReference = oTutorReference;
            }

        }
        #endregion

        public override string ToString()
        {
            return String.Format("Kurs: Name='{0}'", CourseName);
        }

        #region ISelectableItem

        /// <summary>
        /// Only saved courses can match, because both ids must be positive. New courses from
        /// CreateNew (Id -1) never compare equal, not even to themselves. Example: ids 7 and 7 give
        /// true, -1 and -1 give false, and any item that is not a Course gives false. This is an
        /// overload and does not replace object.Equals.
        /// </summary>
        public bool Equals(ISelectableItem oCompare)
        {
            Course oCourse = oCompare as Course;

            return (oCourse == null) ? false : (Id > 0 && oCourse.Id > 0 && Id == oCourse.Id);
        }

        #endregion

        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Change events fire only when the key actually changes, whereas the other scalar
                // setters report on every assignment, even of the same value.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private int _Id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CourseName
        {
            get
            {
                return _CourseName;
            }
            set
            {
                ReportPropertyChanging("CourseName");
                // The second argument marks the column as nullable, so null is accepted as a
                // course name.
                _CourseName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CourseName");
            }
        }
        private global::System.String _CourseName;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int TutorId
        {
            get
            {
                return _TutorId;
            }
            set
            {
                ReportPropertyChanging("TutorId");
                _TutorId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TutorId");
            }
        }
        private int _TutorId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int LicencePacketId
        {
            get
            {
                return _LicencePacketId;
            }
            set
            {
                ReportPropertyChanging("LicencePacketId");
                _LicencePacketId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LicencePacketId");
            }
        }
        private int _LicencePacketId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> PreviousLicenceId
        {
            get
            {
                return _PreviousLicenceId;
            }
            set
            {
                ReportPropertyChanging("PreviousLicenceId");
                _PreviousLicenceId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PreviousLicenceId");
            }
        }
        private Nullable<global::System.Int32> _PreviousLicenceId;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Fachlich die aktuelle Lizenz
        /// 
        /// Es wird die aktuelle Lizenz referenziert
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Course_Licence", "Licence")]
        public Licence Licence
        {
            get
            {
                // Returns the value of the FK_Course_Licence reference, which is null when the
                // licence is not set or not loaded. PreviousLicence uses a separate relationship
                // to the same entity type, so the two are tracked independently.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Licence>("EntityDataModel.FK_Course_Licence", "Licence").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Licence>("EntityDataModel.FK_Course_Licence", "Licence").Value = value;
            }
        }

        [Browsable(false)]
        [DataMemberAttribute()]
        public EntityReference<Licence> LicenceReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Licence>("EntityDataModel.FK_Course_Licence", "Licence");
            }
            set
            {
                // A null assignment is ignored rather than clearing the relation. To detach the
                // licence, set Licence to null instead. The other Reference and collection setters
                // below behave the same way.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Licence>("EntityDataModel.FK_Course_Licence", "Licence", value);
                }
            }
        }
        
        /// <summary>
        /// Der Kurs verfügt über eine Menge von Zuweisungen
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ConcreteLearningPlan_Course", "ConcreteLearningPlan")]
        public EntityCollection<ConcreteLearningPlan> ConcreteLearningPlan
        {
            get
            {
                // Returns the live EntityCollection held by the relationship manager, so adding or
                // removing items changes the tracked relationship directly.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ConcreteLearningPlan>("EntityDataModel.FK_ConcreteLearningPlan_Course", "ConcreteLearningPlan");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ConcreteLearningPlan>("EntityDataModel.FK_ConcreteLearningPlan_Course", "ConcreteLearningPlan", value);
                }
            }
        }
    
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_CourseLicence_UserExtension", "UserExtension")]
        public UserExtension Tutor
        {
            get
            {
                // Reads through the relationship named FK_CourseLicence_UserExtension. The scalar
                // TutorId is not updated by this setter; CreateNew and ObjToRef set it by hand.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_CourseLicence_UserExtension", "UserExtension").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_CourseLicence_UserExtension", "UserExtension").Value = value;
            }
        }

        [Browsable(false)]
        [DataMemberAttribute()]
        public EntityReference<UserExtension> TutorReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_CourseLicence_UserExtension", "UserExtension");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<UserExtension>("EntityDataModel.FK_CourseLicence_UserExtension", "UserExtension", value);
                }
            }
        }

        /// <summary>
        /// Das dem Kurs zugeordnete Lizenzpaket
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Course_LicencePacket", "LicencePacket")]
        public LicencePacket LicencePacket
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicencePacket>("EntityDataModel.FK_Course_LicencePacket", "LicencePacket").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicencePacket>("EntityDataModel.FK_Course_LicencePacket", "LicencePacket").Value = value;
            }
        }

        [Browsable(false)]
        [DataMemberAttribute()]
        public EntityReference<LicencePacket> LicencePacketReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicencePacket>("EntityDataModel.FK_Course_LicencePacket", "LicencePacket");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<LicencePacket>("EntityDataModel.FK_Course_LicencePacket", "LicencePacket", value);
                }
            }
        }

        /// <summary>
        /// Alle Kursteilnehmer
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_CourseMember_Course", "CourseMember")]
        public EntityCollection<CourseMember> CourseMember
        {
            get
            {
                // This is the collection that OrderedCourseMember sorts by each member's friendly
                // name.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<CourseMember>("EntityDataModel.FK_CourseMember_Course", "CourseMember");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<CourseMember>("EntityDataModel.FK_CourseMember_Course", "CourseMember", value);
                }
            }
        }
    
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LearningPlan_Course", "LearningPlan")]
        public EntityCollection<LearningPlan> LearningPlan
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LearningPlan>("EntityDataModel.FK_LearningPlan_Course", "LearningPlan");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LearningPlan>("EntityDataModel.FK_LearningPlan_Course", "LearningPlan", value);
                }
            }
        }

        /// <summary>
        /// Die zum letzten Zustand des Kurses zugehörige Lizenz
        /// 
        /// Es wird zum letzten Zustand des Kurses die Lizenz referenziert
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Course_PreviousLicence", "Licence")]
        public Licence PreviousLicence
        {
            get
            {
                // Reads through FK_Course_PreviousLicence, which is independent of the current
                // Licence. ObjToRef does not convert this relation into a key-only reference.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Licence>("EntityDataModel.FK_Course_PreviousLicence", "Licence").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Licence>("EntityDataModel.FK_Course_PreviousLicence", "Licence").Value = value;
            }
        }

        [DataMemberAttribute()]
        [Browsable(false)]
        public EntityReference<Licence> PreviousLicenceReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Licence>("EntityDataModel.FK_Course_PreviousLicence", "Licence");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Licence>("EntityDataModel.FK_Course_PreviousLicence", "Licence", value);
                }
            }
        }

        #endregion

    }
}
