using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LiftServicesDB.EntityDataModel
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="vw_SupportPlanPerStudent")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class vw_SupportPlanPerStudent : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new vw_SupportPlanPerStudent object.
        /// </summary>
        /// <param name="exerciseId">Initial value of ExerciseId.</param>
        /// <param name="categoryId">Initial value of CategoryId.</param>
        /// <param name="licencePacketId">Initial value of LicencePacketId.</param>
        /// <param name="studentId">Initial value of StudentId.</param>
        /// <param name="hasStudentExercise">Initial value of HasStudentExercise.</param>
        /// <param name="courseId">Initial value of CourseId.</param>
        /// <param name="tutorId">Initial value of TutorId.</param>
        public static vw_SupportPlanPerStudent Createvw_SupportPlanPerStudent(global::System.Int32 exerciseId, global::System.Int32 categoryId, global::System.Int32 licencePacketId, global::System.Int32 studentId, global::System.Int32 hasStudentExercise, global::System.Int32 courseId, global::System.Int32 tutorId)
        {
            vw_SupportPlanPerStudent vw_SupportPlanPerStudent = new vw_SupportPlanPerStudent();
            vw_SupportPlanPerStudent.ExerciseId = exerciseId;
            vw_SupportPlanPerStudent.CategoryId = categoryId;
            vw_SupportPlanPerStudent.LicencePacketId = licencePacketId;
            vw_SupportPlanPerStudent.StudentId = studentId;
            vw_SupportPlanPerStudent.HasStudentExercise = hasStudentExercise;
            vw_SupportPlanPerStudent.CourseId = courseId;
            vw_SupportPlanPerStudent.TutorId = tutorId;
            return vw_SupportPlanPerStudent;
        }
        #endregion

        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 ExerciseId
        {
            get
            {
                return _ExerciseId;
            }
            set
            {
                if (_ExerciseId != value)
                {
                    OnExerciseIdChanging(value);
                    ReportPropertyChanging("ExerciseId");
                    _ExerciseId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ExerciseId");
                    OnExerciseIdChanged();
                }
            }
        }
        private global::System.Int32 _ExerciseId;
        partial void OnExerciseIdChanging(global::System.Int32 value);
        partial void OnExerciseIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CategoryId
        {
            get
            {
                return _CategoryId;
            }
            set
            {
                if (_CategoryId != value)
                {
                    OnCategoryIdChanging(value);
                    ReportPropertyChanging("CategoryId");
                    _CategoryId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CategoryId");
                    OnCategoryIdChanged();
                }
            }
        }
        private global::System.Int32 _CategoryId;
        partial void OnCategoryIdChanging(global::System.Int32 value);
        partial void OnCategoryIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 LicencePacketId
        {
            get
            {
                return _LicencePacketId;
            }
            set
            {
                if (_LicencePacketId != value)
                {
                    OnLicencePacketIdChanging(value);
                    ReportPropertyChanging("LicencePacketId");
                    _LicencePacketId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LicencePacketId");
                    OnLicencePacketIdChanged();
                }
            }
        }
        private global::System.Int32 _LicencePacketId;
        partial void OnLicencePacketIdChanging(global::System.Int32 value);
        partial void OnLicencePacketIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> Severity
        {
            get
            {
                return _Severity;
            }
            set
            {
                OnSeverityChanging(value);
                ReportPropertyChanging("Severity");
                _Severity = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Severity");
                OnSeverityChanged();
            }
        }
        private Nullable<global::System.Int32> _Severity;
        partial void OnSeverityChanging(Nullable<global::System.Int32> value);
        partial void OnSeverityChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> MaxResult
        {
            get
            {
                return _MaxResult;
            }
            set
            {
                OnMaxResultChanging(value);
                ReportPropertyChanging("MaxResult");
                _MaxResult = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MaxResult");
                OnMaxResultChanged();
            }
        }
        private Nullable<global::System.Double> _MaxResult;
        partial void OnMaxResultChanging(Nullable<global::System.Double> value);
        partial void OnMaxResultChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 StudentId
        {
            get
            {
                return _StudentId;
            }
            set
            {
                if (_StudentId != value)
                {
                    OnStudentIdChanging(value);
                    ReportPropertyChanging("StudentId");
                    _StudentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StudentId");
                    OnStudentIdChanged();
                }
            }
        }
        private global::System.Int32 _StudentId;
        partial void OnStudentIdChanging(global::System.Int32 value);
        partial void OnStudentIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 HasStudentExercise
        {
            get
            {
                return _HasStudentExercise;
            }
            set
            {
                if (_HasStudentExercise != value)
                {
                    OnHasStudentExerciseChanging(value);
                    ReportPropertyChanging("HasStudentExercise");
                    _HasStudentExercise = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HasStudentExercise");
                    OnHasStudentExerciseChanged();
                }
            }
        }
        private global::System.Int32 _HasStudentExercise;
        partial void OnHasStudentExerciseChanging(global::System.Int32 value);
        partial void OnHasStudentExerciseChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CourseId
        {
            get
            {
                return _CourseId;
            }
            set
            {
                if (_CourseId != value)
                {
                    OnCourseIdChanging(value);
                    ReportPropertyChanging("CourseId");
                    _CourseId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CourseId");
                    OnCourseIdChanged();
                }
            }
        }
        private global::System.Int32 _CourseId;
        partial void OnCourseIdChanging(global::System.Int32 value);
        partial void OnCourseIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 TutorId
        {
            get
            {
                return _TutorId;
            }
            set
            {
                if (_TutorId != value)
                {
                    OnTutorIdChanging(value);
                    ReportPropertyChanging("TutorId");
                    _TutorId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TutorId");
                    OnTutorIdChanged();
                }
            }
        }
        private global::System.Int32 _TutorId;
        partial void OnTutorIdChanging(global::System.Int32 value);
        partial void OnTutorIdChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "vw_SupportPlanPerStudent2Exercise", "Exercise")]
        public Exercise Exercise
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Exercise>("EntityDataModel.vw_SupportPlanPerStudent2Exercise", "Exercise").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Exercise>("EntityDataModel.vw_SupportPlanPerStudent2Exercise", "Exercise").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [Browsable(false)]
        [DataMemberAttribute()]
        public EntityReference<Exercise> ExerciseReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Exercise>("EntityDataModel.vw_SupportPlanPerStudent2Exercise", "Exercise");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Exercise>("EntityDataModel.vw_SupportPlanPerStudent2Exercise", "Exercise", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="vw_UserRole")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class vw_UserRole : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new vw_UserRole object.
        /// </summary>
        /// <param name="id">Initial value of Id.</param>
        /// <param name="userExtensionId">Initial value of UserExtensionId.</param>
        public static vw_UserRole Createvw_UserRole(global::System.Int32 id, global::System.Int32 userExtensionId)
        {
            vw_UserRole vw_UserRole = new vw_UserRole();
            vw_UserRole.Id = id;
            vw_UserRole.UserExtensionId = userExtensionId;
            return vw_UserRole;
        }
        #endregion

        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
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
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Rolename
        {
            get
            {
                return _Rolename;
            }
            set
            {
                OnRolenameChanging(value);
                ReportPropertyChanging("Rolename");
                _Rolename = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Rolename");
                OnRolenameChanged();
            }
        }
        private global::System.String _Rolename;
        partial void OnRolenameChanging(global::System.String value);
        partial void OnRolenameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 UserExtensionId
        {
            get
            {
                return _UserExtensionId;
            }
            set
            {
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
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "UserExtensionvw_UserRole", "UserExtension")]
        public UserExtension UserExtension
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.UserExtensionvw_UserRole", "UserExtension").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.UserExtensionvw_UserRole", "UserExtension").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [Browsable(false)]
        [DataMemberAttribute()]
        public EntityReference<UserExtension> UserExtensionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.UserExtensionvw_UserRole", "UserExtension");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<UserExtension>("EntityDataModel.UserExtensionvw_UserRole", "UserExtension", value);
                }
            }
        }

        #endregion

    }

    #endregion

}
