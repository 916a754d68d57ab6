/*
 * Defines an Entity Framework entity that ties an exercise identifier string to an author, with a
 * creation date and a collection of related Exercise entities. Two CreateNew overloads build
 * unsaved instances: one from a loaded author object, the other from just an author id. The
 * standard factory additionally sets the key. ObjToRef, as in AdvancePayment, replaces a loaded
 * Author with a key-only reference. Scalar setters report changes through partial hooks, and
 * navigation properties go through the relationship manager by association name.
 */
namespace LiftServicesDB.EntityDataModel
{

    #region Using

    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using LiftServicesDB.Interfaces;
    #endregion

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="ExerciseAffinity")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class ExerciseAffinity : EntityObject, IReferenceCloser
    {
        #region Factory Method

        /// <summary>
        /// Sets both the Author navigation and AuthorId, so the instance holds the author object
        /// and its key together. With a null author, AuthorId keeps its default of 0. Id is never
        /// set and stays 0.
        /// </summary>
        public static ExerciseAffinity CreateNew(string strCLSId, UserExtension oAuthor, DateTime oCreateDate)
        {
            ExerciseAffinity oExerciseAffinity = new ExerciseAffinity();
            oExerciseAffinity.Author = oAuthor;
            if (oAuthor != null)
            {
                oExerciseAffinity.AuthorId = oAuthor.Id;
            }
            oExerciseAffinity.ExerciseCLSId = strCLSId;
            oExerciseAffinity.CreatedDate = oCreateDate;
            return oExerciseAffinity;
        }
        /// <summary>
        /// Despite its name, oAuthor here is the author's Id. The Author navigation is left
        /// unloaded, and only the foreign key links the instance to its author.
        /// </summary>
        public static ExerciseAffinity CreateNew(string strCLSId, int oAuthor, DateTime oCreateDate)
        {
            ExerciseAffinity oExerciseAffinity = new ExerciseAffinity();
            oExerciseAffinity.AuthorId = oAuthor;
            oExerciseAffinity.ExerciseCLSId = strCLSId;
            oExerciseAffinity.CreatedDate = oCreateDate;
            return oExerciseAffinity;
        }

        #endregion

        #region IReferenceCloser Member

        /// <summary>
        /// Only the author is converted. The Exercise collection is left as it is.
        /// </summary>
        public void ObjToRef()
        {

            // Does nothing when no author is loaded, leaving AuthorId and AuthorReference
            // unchanged.
            if (Author != null)
            {
                var oAuthorRef = new EntityReference<UserExtension>();
                // Here EntityKey and Id are both read before Author is cleared. After that line
                // Author returns null and neither could be read.
                oAuthorRef.EntityKey = Author.EntityKey;
                AuthorId = Author.Id;
                Author = null;
                // The non-null reference is passed to InitializeRelatedReference in the
                // AuthorReference setter.
                AuthorReference = oAuthorRef;
            }
        }

        #endregion

        #region Factory Method
    
        /// <summary>
        /// Create a new ExerciseAffinity object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="exerciseCLSId">Initial value of the ExerciseCLSId property.</param>
        /// <param name="createdDate">Initial value of the CreatedDate property.</param>
        /// <param name="authorId">Initial value of the AuthorId property.</param>
        public static ExerciseAffinity CreateExerciseAffinity(global::System.Int32 id, global::System.String exerciseCLSId, global::System.DateTime createdDate, global::System.Int32 authorId)
        {
            // Unlike CreateNew, this sets the Id key and only the AuthorId foreign key. No Author
            // object is attached.
            ExerciseAffinity exerciseAffinity = new ExerciseAffinity();
            exerciseAffinity.Id = id;
            exerciseAffinity.ExerciseCLSId = exerciseCLSId;
            exerciseAffinity.CreatedDate = createdDate;
            exerciseAffinity.AuthorId = authorId;
            return exerciseAffinity;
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
                // An equal Id is not reported as a change. All other setters report every
                // assignment.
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
        #region ExerciseCLSId
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ExerciseCLSId
        {
            get
            {
                return _ExerciseCLSId;
            }
            set
            {
                OnExerciseCLSIdChanging(value);
                ReportPropertyChanging("ExerciseCLSId");
                // Passing false marks the column as non-nullable, so
                // StructuralObject.SetValidValue rejects a null string with an exception.
                _ExerciseCLSId = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ExerciseCLSId");
                OnExerciseCLSIdChanged();
            }
        }
        private global::System.String _ExerciseCLSId;
        partial void OnExerciseCLSIdChanging(global::System.String value);
        partial void OnExerciseCLSIdChanged();
        #endregion
    
        #region CreatedDate
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime CreatedDate
        {
            get
            {
                return _CreatedDate;
            }
            set
            {
                OnCreatedDateChanging(value);
                ReportPropertyChanging("CreatedDate");
                _CreatedDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedDate");
                OnCreatedDateChanged();
            }
        }
        private global::System.DateTime _CreatedDate;
        partial void OnCreatedDateChanging(global::System.DateTime value);
        partial void OnCreatedDateChanged();
        #endregion
    
        #region AuthorId
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 AuthorId
        {
            get
            {
                return _AuthorId;
            }
            set
            {
                // The hooks and change reporting run even when the new AuthorId matches the old
                // one.
                OnAuthorIdChanging(value);
                ReportPropertyChanging("AuthorId");
                _AuthorId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AuthorId");
                OnAuthorIdChanged();
            }
        }
        private global::System.Int32 _AuthorId;
        partial void OnAuthorIdChanging(global::System.Int32 value);
        partial void OnAuthorIdChanged();
        #endregion
    
        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_ExerciseAffinity", "Exercise")]
        [DataMemberAttribute()]
        public EntityCollection<Exercise> Exercise
        {
            get
            {
                // Returns the live related collection from the relationship manager, which may be
                // empty when nothing has been loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Exercise>("EntityDataModel.FK_Exercise_ExerciseAffinity", "Exercise");
            }
            set
            {
                // A null collection is ignored. A non-null one is handed to
                // InitializeRelatedCollection under the same association name the getter uses.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Exercise>("EntityDataModel.FK_Exercise_ExerciseAffinity", "Exercise", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseAffinity_UserExtension", "UserExtension")]
        [DataMemberAttribute()]
        public UserExtension Author
        {
            get
            {
                // Null unless the author was loaded or assigned, for example by the first
                // CreateNew overload.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_ExerciseAffinity_UserExtension", "UserExtension").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_ExerciseAffinity_UserExtension", "UserExtension").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<UserExtension> AuthorReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_ExerciseAffinity_UserExtension", "UserExtension");
            }
            set
            {
                // Null assignments are skipped, so this setter cannot remove the author link.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<UserExtension>("EntityDataModel.FK_ExerciseAffinity_UserExtension", "UserExtension", value);
                }
            }
        }

        #endregion
    }
}
