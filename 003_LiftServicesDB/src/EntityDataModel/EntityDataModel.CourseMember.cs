/*
 * Maps one course membership row for the Entity Framework object layer: an int key, two int
 * foreign keys, and navigation properties that reach the Course and UserExtension rows through the
 * entity's RelationshipManager. CreateCourseMember fills the three required scalars through their
 * setters, so each assignment goes through the same change reporting as a later edit. Each scalar
 * setter runs a partial-method hook, ReportPropertyChanging, the write, ReportPropertyChanged and
 * a second hook, which lets an attached context track the change. IsTemporary is an extra
 * serialized flag that carries no mapping attribute and takes no part in that tracking.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;

namespace LiftServicesDB.EntityDataModel
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="CourseMember")]
    public partial class CourseMember : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new CourseMember object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="courseId">Initial value of the CourseId property.</param>
        /// <param name="userExtensionId">Initial value of the UserExtensionId property.</param>
        public static CourseMember CreateCourseMember(global::System.Int32 id, global::System.Int32 courseId, global::System.Int32 userExtensionId)
        {
            // A new object's _Id starts at 0, so CreateCourseMember(0, 3, 7) makes the Id setter
            // skip its notifications, while CourseId and UserExtensionId always report.
            CourseMember courseMember = new CourseMember();
            courseMember.Id = id;
            courseMember.CourseId = courseId;
            courseMember.UserExtensionId = userExtensionId;
            return courseMember;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Only Id compares before writing. Assigning the value it already holds does
                // nothing, so no hooks fire and no change is reported; for example, Id = 5 on an
                // entity whose Id is 5 is a no-op.
                if (_Id != value)
                {
                    // The order is hook, changing report, write, changed report, hook, so a
                    // partial OnIdChanging that throws stops the write before the tracker is told
                    // anything.
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    // For a non-nullable int, SetValidValue returns the value unchanged.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int32 _Id;
        partial void OnIdChanging(global::System.Int32 value);
        partial void OnIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 CourseId
        {
            get
            {
                return _CourseId;
            }
            set
            {
                // Unlike Id, this setter has no equality check, so assigning the same CourseId
                // still calls both hooks and both reports.
                OnCourseIdChanging(value);
                ReportPropertyChanging("CourseId");
                _CourseId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CourseId");
                OnCourseIdChanged();
            }
        }
        private global::System.Int32 _CourseId;
        partial void OnCourseIdChanging(global::System.Int32 value);
        partial void OnCourseIdChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 UserExtensionId
        {
            get
            {
                return _UserExtensionId;
            }
            set
            {
                // As with CourseId, this setter writes and reports even when the value is
                // unchanged.
                OnUserExtensionIdChanging(value);
                ReportPropertyChanging("UserExtensionId");
                _UserExtensionId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UserExtensionId");
                OnUserExtensionIdChanged();
            }
        }
        private global::System.Int32 _UserExtensionId;
        partial void OnUserExtensionIdChanging(global::System.Int32 value);
        partial void OnUserExtensionIdChanged();

        #endregion
    
    
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_CourseMember_Course", "Course")]
        public Course Course
        {
            get
            {
                // Returns the loaded Course on the FK_CourseMember_Course relationship, or null
                // when none is loaded or set; setting or reading CourseId alone does not load it.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Course>("EntityDataModel.FK_CourseMember_Course", "Course").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Course>("EntityDataModel.FK_CourseMember_Course", "Course").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Course> CourseReference
        {
            get
            {
                // Gives the EntityReference itself, which callers can use to load the Course or to
                // reach its EntityKey without the object being present.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Course>("EntityDataModel.FK_CourseMember_Course", "Course");
            }
            set
            {
                // A null value is ignored and the existing reference stays in place; a non-null
                // one is handed to InitializeRelatedReference for this relationship and role.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Course>("EntityDataModel.FK_CourseMember_Course", "Course", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_CourseMember_UserExtension", "UserExtension")]
        public UserExtension UserExtension
        {
            get
            {
                // Uses the same lookup as Course, on FK_CourseMember_UserExtension, and is null
                // when the user extension is not loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_CourseMember_UserExtension", "UserExtension").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_CourseMember_UserExtension", "UserExtension").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<UserExtension> UserExtensionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_CourseMember_UserExtension", "UserExtension");
            }
            set
            {
                // As with CourseReference, null is dropped and a non-null reference is installed.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<UserExtension>("EntityDataModel.FK_CourseMember_UserExtension", "UserExtension", value);
                }
            }
        }

        #endregion

        #region Added Properties

        /// <summary>
        /// It has no EdmScalarPropertyAttribute and makes no change reports, so it is serialized as
        /// a DataMember but is neither part of the entity model nor tracked by the context.
        /// </summary>
        [DataMember()]
        public bool IsTemporary { get; set; }

        #endregion
    }

    #endregion
    
}
