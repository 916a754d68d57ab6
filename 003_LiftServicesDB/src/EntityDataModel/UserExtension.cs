/*
 * Holds a user as an Entity Framework ObjectContext entity. It combines generated, mapped columns
 * and relationship accessors with extra unmapped state that travels with the object through
 * DataContract serialization. Mapped scalars go through ReportPropertyChanging and
 * ReportPropertyChanged, so the change tracker sees their edits, while the role flags and Password
 * only raise PropertyChanged and carry no mapping attribute. The constructor runs SetDefaults and
 * each factory builds through it, so factory values overwrite those defaults rather than starting
 * from nulls. Before sending, ObjToRef can swap a loaded CreatedByTutor object for a key-only
 * reference, and the display helpers derive names, a subject list and a pre-paid exercise count
 * from loaded data.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;

using LiftServicesDB.Interfaces;

namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// IsReference = true makes the DataContract serializer write each object once and refer back
    /// to it afterwards, which the self-referencing Students and CreatedByTutor pair and the other
    /// two-way relationships need so the graph does not recurse endlessly.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName = "EntityDataModel", Name = "UserExtension")]
    public class UserExtension : EntityObject, IReferenceCloser
    {
        #region Properties
        /// <summary>
        /// The role flags below have a DataMember attribute but no EdmScalarProperty attribute, so
        /// they are serialized with the object but are not mapped to any column by the entity
        /// model.
        /// </summary>
        private bool bEditor;
        [DataMember]
        public bool IsEditor
        {
            get
            {
                return bEditor;
            }
            set
            {
                // The equality check keeps PropertyChanged from firing when the value already held
                // is assigned again; the same guard is repeated in every flag setter below.
                if (bEditor != value)
                {
                    bEditor = value;
                    // OnPropertyChanged only raises the PropertyChanged event; unlike
                    // ReportPropertyChanged it does not notify the ObjectStateManager, so flipping
                    // a flag does not mark the entity as modified.
                    OnPropertyChanged("IsEditor");
                }
            }
        }

        private bool bAuthor;
        [DataMember]
        public bool IsAuthor
        {
            get
            {
                return bAuthor;
            }
            set
            {
                if (bAuthor != value)
                {
                    bAuthor = value;
                    OnPropertyChanged("IsAuthor");
                }
            }
        }

        private bool bTutor;
        [DataMember]
        public bool IsTutor
        {
            get
            {
                return bTutor;
            }
            set
            {
                if (bTutor != value)
                {
                    bTutor = value;
                    OnPropertyChanged("IsTutor");
                }
            }
        }

        private bool bDocumentOwner;
        [DataMember]
        public bool IsDocumentOwner
        {
            get
            {
                return bDocumentOwner;
            }
            set
            {
                if (bDocumentOwner != value)
                {
                    bDocumentOwner = value;
                    OnPropertyChanged("IsDocumentOwner");
                }
            }
        }

        /// <summary>
        /// This flag is independent of the mapped StudentFlag column further down; neither setter
        /// updates the other.
        /// </summary>
        private bool bStudent;
        [DataMember]
        public bool IsStudent
        {
            get
            {
                return bStudent;
            }
            set
            {
                if (bStudent != value)
                {
                    bStudent = value;
                    OnPropertyChanged("IsStudent");
                }
            }
        }

        private bool bAdmin;
        [DataMember]
        public bool IsAdmin
        {
            get
            {
                return bAdmin;
            }
            set
            {
                if (bAdmin != value)
                {
                    bAdmin = value;
                    OnPropertyChanged("IsAdmin");
                }
            }
        }

        private bool bSupport;
        [DataMember]
        public bool IsSupport
        {
            get
            {
                return bSupport;
            }
            set
            {
                if (bSupport != value)
                {
                    bSupport = value;
                    OnPropertyChanged("IsSupport");
                }
            }
        }

        /// <summary>
        /// This is the last of the eight flags that ResetRoleFlags clears; a flag added here needs
        /// a matching line there to be reset too.
        /// </summary>
        private bool bAccountCreator;
        [DataMember]
        public bool IsAccountCreator
        {
            get
            {
                return bAccountCreator;
            }
            set
            {
                if (bAccountCreator != value)
                {
                    bAccountCreator = value;
                    OnPropertyChanged("IsAccountCreator");
                }
            }
        }

        #endregion


        #region Helpers

        /// <summary>
        /// The password is kept the same way as the role flags: it is a DataMember without a
        /// mapping attribute, so it rides along in serialization and change notification but the
        /// context does not track it.
        /// </summary>
        private string m_strPwd;
        [DataMember]
        public string Password
        {
            get
            {
                return m_strPwd;
            }
            set
            {
                // The static string.Equals accepts null on either side, so assigning null over
                // null raises no event and throws nothing.
                if (!string.Equals(m_strPwd, value))
                {
                    m_strPwd = value;
                    OnPropertyChanged("Password");
                }
            }
        }


        /// <summary>
        /// Convenience for display
        /// </summary>
        public string StudentDisplayName
        {
            get
            {
                // Both names must be non-empty, or the result falls back to UserName. For example,
                // Firstname "A" with Lastname "B" gives "A B", while "A" with an empty or null
                // Lastname gives the UserName. The property has no DataMember and raises no change
                // event of its own when the names change.
                if (!string.IsNullOrEmpty(Firstname)
                    && !string.IsNullOrEmpty(Lastname))
                    return string.Format("{0} {1}", Firstname, Lastname);
                else
                    return UserName;
            }
        }    //StudentDisplayName>


        /// <summary>
        /// Convenience for display - this makes it avaliable as a direct
        /// member, and also to the view engine for as a string compare based filter
        /// </summary>
        public string FriendlyName
        {
            get
            {
                // The rule matches StudentDisplayName, but the surname comes first with a comma:
                // Firstname "A" and Lastname "B" give "B, A". A missing part again returns
                // UserName.
                if (!string.IsNullOrEmpty(Firstname)
                    && !string.IsNullOrEmpty(Lastname))
                    return string.Format("{0}, {1}", Lastname, Firstname);
                else
                    return UserName;
            }
        }    //FriendlyName>


        public string SubjectsString
        {
            get
            {
                // Joins the Name of every category currently in CategoryCollection; an empty
                // collection yields an empty string.
                System.Text.StringBuilder builder = new StringBuilder();
                foreach (Category category in CategoryCollection)
                {
                    // The separator goes before every name except the first, so categories X, Y, Z
                    // give "X, Y, Z" with no trailing comma. A null Name appends nothing but still
                    // gets its separator.
                    if (builder.Length > 0)
                        builder.Append(", ");
                    builder.Append(category.Name);
                }

                return builder.ToString();
            }
        }


        /// <summary>
        /// The field initializer runs before the constructor, so every new object starts at 200.
        /// The property is mapped and serialized, so a value from the store or from a message
        /// replaces it.
        /// </summary>
        private int _MaxExercisePrePay = 200;
        /// <summary>
        /// Max number of exercises that can be authored at a time
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int MaxExercisePrePay
        {
            get
            {
                return _MaxExercisePrePay;
            }
            set
            {
                // There is no equality guard here, so assigning the current value still reports a
                // change to the tracker.
                ReportPropertyChanging("MaxExercisePrePay");
                _MaxExercisePrePay = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MaxExercisePrePay");
            }
        }
                

        public int PrePaidExercises
        {
            get
            {
                // Counts the exercises in AuthorExercises whose AuthorPaidInYearId holds a value.
                // For example, four authored exercises of which two have a year id give 2. The
                // getter does not compare the result with MaxExercisePrePay.
                int iAssigned = 0;
                if (AuthorExercises != null)
                {
                    foreach (Exercise exercise in AuthorExercises)
                    {
                        // Only the presence of the id counts, not which year it refers to.
                        if (exercise.AuthorPaidInYearId.HasValue)
                            iAssigned++;
                    }
                }

                return iAssigned;
            }
        }

        #endregion    //HELPERS>


        #region Factory

        /// <summary>
        /// Create a new UserExtension object.
        /// </summary>
        public UserExtension()
        {
            // SetDefaults runs before any object initializer in the factory methods, so their
            // assignments override these defaults.
            SetDefaults();
        }    //Constructor>


        /// <summary>
        /// Creates a new.
        /// </summary>
        /// <param name="strUserName">Name of the STR user.</param>
        /// <param name="strPwd">The STR PWD.</param>
        /// <param name="strFirst">The STR first.</param>
        /// <param name="strLast">The STR last.</param>
        /// <param name="strCreatedBy">The STR created by.</param>
        /// <returns></returns>
        public static UserExtension CreateNew(string strUserName, string strPwd,
            string strFirst, string strLast, string strCreatedBy)
        {
            // The object initializer runs after the constructor, so CreatedUser here replaces the
            // empty string from SetDefaults. Firstname and Lastname accept null, but a null user
            // name or creator makes the non-nullable SetValidValue calls throw. All role flags
            // stay false.
            return new UserExtension()
            {
                Firstname = strFirst,
                Lastname = strLast,
                UserName = strUserName,
                Password = strPwd,
                CreatedUser = strCreatedBy
            };
        }    //CreateNew>


        /// <summary>
        /// Creates the data model for a new student.
        /// </summary>
        /// <returns></returns>
        public static UserExtension CreateNewStudent()
        {
            // UserName is set to the empty string because its setter rejects null and SetDefaults
            // leaves it unset. Only the unmapped IsStudent flag is turned on; the mapped
            // StudentFlag keeps its default of false.
            return new UserExtension()
            {
                UserName = string.Empty,
                IsStudent = true
            };
        }    //CreateNewStudent>


        /// <summary>
        /// Sets the default values.
        /// </summary>
        public void SetDefaults()
        {
            // Each mapped assignment below goes through its property setter, so on an attached
            // entity these report changes to the tracker. Fields not listed here, such as the
            // names, Email, CreatedByTutorId and the role flags, keep what they hold, which is
            // their type default on a fresh object.
            UserId = Guid.Empty;
            // Id starts at -1. Because the Id setter skips equal values, calling SetDefaults again
            // on an entity whose Id is already -1 leaves the key untouched.
            Id = -1;
            // DateTime.Now gives local time, and the two calls are separate, so CreatedDate and
            // EditedDate can differ by a few ticks.
            CreatedDate = DateTime.Now;
            EditedDate = DateTime.Now;
            State = 1;
            TutorActiveFlag = false;
            // CreatedUser is non-nullable in the mapping, so it is set to "" instead of being left
            // null; EditedUser is nullable but also starts as "".
            CreatedUser = "";
            EditedUser = "";
            // Password goes through its own setter, which raises PropertyChanged only if the value
            // was not already "".
            Password = "";
        }    //SetDefaults>


        /// <summary>
        /// Resets the role flags.
        /// </summary>
        public void ResetRoleFlags()
        {
            // Each assignment raises PropertyChanged only for a flag that was true before. None of
            // these changes reaches the change tracker, because the flags are unmapped.
            IsAdmin = false;
            IsEditor = false;
            IsAuthor = false;
            IsTutor = false;
            IsDocumentOwner = false;
            IsStudent = false;
            IsSupport = false;
            IsAccountCreator = false;
        }    //ResetRoleFlags> 

        #endregion

        #region Save Support

        public void ObjToRef()
        { // close the object to avoid sending it to the request
            // When no tutor object is set on the navigation property, nothing happens and
            // CreatedByTutorId keeps its current value.
            if (CreatedByTutor != null)
            {
                // A fresh reference that carries only the tutor's EntityKey stands in for the full
                // tutor object.
                EntityReference<UserExtension> oTutorReference = new EntityReference<UserExtension>();
                // The key and Id are read before the navigation property is cleared below, because
                // CreatedByTutor returns null after that.
                oTutorReference.EntityKey = this.CreatedByTutor.EntityKey;
                // Copying the Id into the scalar CreatedByTutorId keeps the link value on this
                // object after the related object is dropped.
                this.CreatedByTutorId = CreatedByTutor.Id;
                // Setting the navigation Value to null removes the tutor object from this end of
                // the relationship, so its data is no longer part of the object graph that gets
                // serialized.
                this.CreatedByTutor = null;
                // The CreatedByTutorReference setter passes this key-only reference to
                // InitializeRelatedReference, restoring the relationship end by key alone.
                this.CreatedByTutorReference = oTutorReference;

            }

        }    //ObjToRef>

        #endregion    //Save Support>

        #region Factory Methods
        /// <summary>
        /// Create a new UserExtension object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="userId">Initial value of the UserId property.</param>
        /// <param name="userName">Initial value of the UserName property.</param>
        /// <param name="state">Initial value of the State property.</param>
        /// <param name="studentFlag">Initial value of the StudentFlag property.</param>
        /// <param name="tutorActiveFlag">Initial value of the TutorActiveFlag property.</param>
        /// <param name="createdDate">Initial value of the CreatedDate property.</param>
        /// <param name="createdUser">Initial value of the CreatedUser property.</param>
        /// <param name="editedDate">Initial value of the EditedDate property.</param>
        public static UserExtension CreateUserExtension(int id, global::System.Guid userId, global::System.String userName, global::System.Int32 state, global::System.Boolean studentFlag, global::System.Boolean tutorActiveFlag, global::System.DateTime createdDate, global::System.String createdUser, global::System.DateTime editedDate)
        {
            // The constructor has already run SetDefaults. The assignments below overwrite Id,
            // UserId, State, TutorActiveFlag, CreatedDate, CreatedUser and EditedDate, while
            // EditedUser and Password stay "" from those defaults.
            UserExtension userExtension = new UserExtension();
            userExtension.Id = id;
            userExtension.UserId = userId;
            // userName and createdUser must not be null, because their setters validate them as
            // non-nullable and throw on null.
            userExtension.UserName = userName;
            userExtension.State = state;
            userExtension.StudentFlag = studentFlag;
            userExtension.TutorActiveFlag = tutorActiveFlag;
            userExtension.CreatedDate = createdDate;
            userExtension.CreatedUser = createdUser;
            userExtension.EditedDate = editedDate;
            return userExtension;
        }

        #endregion Factory Methods

        #region Primitive Properties

        private int _Id;

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Only an actual change is reported. Entity Framework refuses modification of a
                // key property on an entity it tracks, so reassigning the same value stays a no-op
                // instead of a failure.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }

        private global::System.Guid _UserId;

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public global::System.Guid UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                // Unlike Id, this setter and the scalar setters after it report a change even when
                // the new value equals the old one.
                ReportPropertyChanging("UserId");
                _UserId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UserId");
            }
        }

        private global::System.String _UserName;

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public global::System.String UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                ReportPropertyChanging("UserName");
                // The false argument forbids null: SetValidValue throws a constraint error for
                // null, which is why CreateNewStudent passes "" for an unknown user name.
                _UserName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("UserName");
            }
        }

        private global::System.String _Firstname;

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String Firstname
        {
            get
            {
                return _Firstname;
            }
            set
            {
                ReportPropertyChanging("Firstname");
                // The true argument allows null, matching IsNullable = true in the attribute
                // above; the display helpers treat null and "" the same way.
                _Firstname = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Firstname");
            }
        }

        private global::System.String _Lastname;

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String Lastname
        {
            get
            {
                return _Lastname;
            }
            set
            {
                ReportPropertyChanging("Lastname");
                _Lastname = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Lastname");
            }
        }

        /// <summary>
        /// SetDefaults starts State at 1; nothing in this class limits its range.
        /// </summary>
        private global::System.Int32 _State;

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public global::System.Int32 State
        {
            get
            {
                return _State;
            }
            set
            {
                ReportPropertyChanging("State");
                _State = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("State");
            }
        }

        /// <summary>
        /// This is a mapped column, separate from the unmapped IsStudent flag; neither setter
        /// updates the other.
        /// </summary>
        private global::System.Boolean _StudentFlag;

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public global::System.Boolean StudentFlag
        {
            get
            {
                return _StudentFlag;
            }
            set
            {
                ReportPropertyChanging("StudentFlag");
                _StudentFlag = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("StudentFlag");
            }
        }

        private global::System.Boolean _TutorActiveFlag;

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public global::System.Boolean TutorActiveFlag
        {
            get
            {
                return _TutorActiveFlag;
            }
            set
            {
                ReportPropertyChanging("TutorActiveFlag");
                _TutorActiveFlag = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TutorActiveFlag");
            }
        }

        /// <summary>
        /// SetDefaults leaves Email unset, so a new object holds null here until something assigns
        /// it.
        /// </summary>
        private global::System.String _Email;

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String Email
        {
            get
            {
                return _Email;
            }
            set
            {
                ReportPropertyChanging("Email");
                _Email = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Email");
            }
        }

        /// <summary>
        /// SetDefaults sets CreatedDate to local DateTime.Now unless a factory overrides it
        /// afterwards.
        /// </summary>
        private global::System.DateTime _CreatedDate;

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public global::System.DateTime CreatedDate
        {
            get
            {
                return _CreatedDate;
            }
            set
            {
                ReportPropertyChanging("CreatedDate");
                _CreatedDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedDate");
            }
        }

        private global::System.String _CreatedUser;

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public global::System.String CreatedUser
        {
            get
            {
                return _CreatedUser;
            }
            set
            {
                ReportPropertyChanging("CreatedUser");
                // The field is non-nullable, so SetDefaults, CreateNew and CreateUserExtension all
                // supply a string; passing null throws here.
                _CreatedUser = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CreatedUser");
            }
        }

        private global::System.DateTime _EditedDate;

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public global::System.DateTime EditedDate
        {
            get
            {
                return _EditedDate;
            }
            set
            {
                ReportPropertyChanging("EditedDate");
                _EditedDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("EditedDate");
            }
        }

        private global::System.String _EditedUser;

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String EditedUser
        {
            get
            {
                return _EditedUser;
            }
            set
            {
                ReportPropertyChanging("EditedUser");
                _EditedUser = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("EditedUser");
            }
        }

        /// <summary>
        /// This is the nullable scalar that ObjToRef fills with the tutor's Id before dropping the
        /// tutor object.
        /// </summary>
        private Nullable<int> _CreatedByTutorId;

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public Nullable<int> CreatedByTutorId
        {
            get
            {
                return _CreatedByTutorId;
            }
            set
            {
                ReportPropertyChanging("CreatedByTutorId");
                _CreatedByTutorId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedByTutorId");
            }
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "User2Category", "Category")]
        public EntityCollection<Category> CategoryCollection
        {
            get
            {
                // Each navigation getter asks the RelationshipManager for the related end by
                // relationship name and role; it holds whatever the context has loaded or
                // attached. XmlIgnore and SoapIgnore keep these properties out of XML and SOAP
                // output, while DataMember keeps them in DataContract output.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Category>("EntityDataModel.User2Category", "Category");
            }
            set
            {
                // A null assignment is ignored, so these setters cannot clear a collection; a
                // non-null value is installed as this end of the relationship through
                // InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Category>("EntityDataModel.User2Category", "Category", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "User2EmailAction", "EmailAction")]
        public EntityCollection<EmailAction> EmailActionCollection
        {
            get
            {
                // The relationship name and role strings must match the conceptual model exactly;
                // a mismatch surfaces at run time, not at compile time.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<EmailAction>("EntityDataModel.User2EmailAction", "EmailAction");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<EmailAction>("EntityDataModel.User2EmailAction", "EmailAction", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_AuthorBill_UserExtension", "AuthorBill")]
        public EntityCollection<AuthorBill> AuthorBill
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AuthorBill>("EntityDataModel.FK_AuthorBill_UserExtension", "AuthorBill");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AuthorBill>("EntityDataModel.FK_AuthorBill_UserExtension", "AuthorBill", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_CodeExport_UserExtension", "CodeExport")]
        public EntityCollection<CodeExport> CodeExport
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<CodeExport>("EntityDataModel.FK_CodeExport_UserExtension", "CodeExport");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<CodeExport>("EntityDataModel.FK_CodeExport_UserExtension", "CodeExport", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ConcreteLearningPlan_UserExtension", "ConcreteLearningPlan")]
        public EntityCollection<ConcreteLearningPlan> ConcreteLearningPlan
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ConcreteLearningPlan>("EntityDataModel.FK_ConcreteLearningPlan_UserExtension", "ConcreteLearningPlan");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ConcreteLearningPlan>("EntityDataModel.FK_ConcreteLearningPlan_UserExtension", "ConcreteLearningPlan", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_CourseLicence_UserExtension", "Course")]
        public EntityCollection<Course> CourseCollection
        {
            get
            {
                // The property is named for Course but uses the FK_CourseLicence_UserExtension
                // relationship, which the string here selects.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Course>("EntityDataModel.FK_CourseLicence_UserExtension", "Course");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Course>("EntityDataModel.FK_CourseLicence_UserExtension", "Course", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_Author", "Exercise")]
        public EntityCollection<Exercise> AuthorExercises
        {
            get
            {
                // These are the exercises linked through FK_Exercise_Author; PrePaidExercises
                // counts its result from this collection.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Exercise>("EntityDataModel.FK_Exercise_Author", "Exercise");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Exercise>("EntityDataModel.FK_Exercise_Author", "Exercise", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_Tutor", "Exercise")]
        public EntityCollection<Exercise> TutorExercises
        {
            get
            {
                // This is the same Exercise type through a different relationship,
                // FK_Exercise_Tutor, so one exercise can appear here and in AuthorExercises
                // independently.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Exercise>("EntityDataModel.FK_Exercise_Tutor", "Exercise");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Exercise>("EntityDataModel.FK_Exercise_Tutor", "Exercise", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_CourseMember_UserExtension", "CourseMember")]
        public EntityCollection<CourseMember> CourseMember
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<CourseMember>("EntityDataModel.FK_CourseMember_UserExtension", "CourseMember");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<CourseMember>("EntityDataModel.FK_CourseMember_UserExtension", "CourseMember", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseAffinity_UserExtension", "ExerciseAffinity")]
        public EntityCollection<ExerciseAffinity> ExerciseAffinity
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ExerciseAffinity>("EntityDataModel.FK_ExerciseAffinity_UserExtension", "ExerciseAffinity");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ExerciseAffinity>("EntityDataModel.FK_ExerciseAffinity_UserExtension", "ExerciseAffinity", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LearningPlan_Tutor", "LearningPlan")]
        public EntityCollection<LearningPlan> LearningPlan
        {
            get
            {
                // LearningPlan goes through FK_LearningPlan_Tutor, one of several Tutor-named
                // relationships on this entity.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LearningPlan>("EntityDataModel.FK_LearningPlan_Tutor", "LearningPlan");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LearningPlan>("EntityDataModel.FK_LearningPlan_Tutor", "LearningPlan", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LPT_CreatedByAuthor", "LearningPlanTemplate")]
        public EntityCollection<LearningPlanTemplate> AuthorLearningPlanTemplates
        {
            get
            {
                // This and TutorLearningPlanTemplates reach the same LearningPlanTemplate type
                // through two different relationships, one for the author link and one for the
                // tutor link.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LearningPlanTemplate>("EntityDataModel.FK_LPT_CreatedByAuthor", "LearningPlanTemplate");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LearningPlanTemplate>("EntityDataModel.FK_LPT_CreatedByAuthor", "LearningPlanTemplate", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LPT_CreatedByTutor", "LearningPlanTemplate")]
        public EntityCollection<LearningPlanTemplate> TutorLearningPlanTemplates
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LearningPlanTemplate>("EntityDataModel.FK_LPT_CreatedByTutor", "LearningPlanTemplate");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LearningPlanTemplate>("EntityDataModel.FK_LPT_CreatedByTutor", "LearningPlanTemplate", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Licence_UserExtension", "Licence")]
        public EntityCollection<Licence> LicenceCollection
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Licence>("EntityDataModel.FK_Licence_UserExtension", "Licence");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Licence>("EntityDataModel.FK_Licence_UserExtension", "Licence", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_UserExtension_Tutor", "UserExtension1")]
        public EntityCollection<UserExtension> Students
        {
            get
            {
                // This is the many end, role UserExtension1, of the self-referencing
                // FK_UserExtension_Tutor relationship whose single end is CreatedByTutor. For
                // attached objects, Entity Framework keeps both ends in step, so adding a user
                // here and setting that user's CreatedByTutor describe the same link.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<UserExtension>("EntityDataModel.FK_UserExtension_Tutor", "UserExtension1");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<UserExtension>("EntityDataModel.FK_UserExtension_Tutor", "UserExtension1", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_UserExtension_Tutor", "UserExtension")]
        public UserExtension CreatedByTutor
        {
            get
            {
                // Value is the tutor object currently held by the reference for the single end of
                // FK_UserExtension_Tutor.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_UserExtension_Tutor", "UserExtension").Value;
            }
            // There is no null guard here, unlike the collection setters: null is a valid
            // assignment and removes the related object, which ObjToRef relies on.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_UserExtension_Tutor", "UserExtension").Value = value;
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<UserExtension> CreatedByTutorReference
        {
            get
            {
                // This is the EntityReference wrapper for the same link as CreatedByTutor.
                // BrowsableAttribute(false) hides it from property grids, and unlike
                // CreatedByTutor it has no XmlIgnore or SoapIgnore.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_UserExtension_Tutor", "UserExtension");
            }
            set
            {
                // Null is ignored; ObjToRef uses this setter to install its key-only reference
                // after clearing CreatedByTutor.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<UserExtension>("EntityDataModel.FK_UserExtension_Tutor", "UserExtension", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "UserExtensionvw_UserRole", "vw_UserRole")]
        public EntityCollection<vw_UserRole> vw_UserRole
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<vw_UserRole>("EntityDataModel.UserExtensionvw_UserRole", "vw_UserRole");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<vw_UserRole>("EntityDataModel.UserExtensionvw_UserRole", "vw_UserRole", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Document2LicencePacket_UserExtension", "Document2LicencePacket")]
        public EntityCollection<Document2LicencePacket> Document2LicencePacket
        {
            get
            {
                // This collection follows the same pattern as the rest, keyed by the
                // FK_Document2LicencePacket_UserExtension relationship.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Document2LicencePacket>("EntityDataModel.FK_Document2LicencePacket_UserExtension", "Document2LicencePacket");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Document2LicencePacket>("EntityDataModel.FK_Document2LicencePacket_UserExtension", "Document2LicencePacket", value);
                }
            }
        }

        /// <summary>
        /// No Metadata documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_AdvancePayment_UserExtension", "AdvancePayment")]
        public EntityCollection<AdvancePayment> AdvancePayments
        {
            get
            {
                // Like every navigation collection here it carries DataMember, so whatever it
                // holds when the entity is serialized is written into the DataContract message
                // with it.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdvancePayment>("EntityDataModel.FK_AdvancePayment_UserExtension", "AdvancePayment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdvancePayment>("EntityDataModel.FK_AdvancePayment_UserExtension", "AdvancePayment", value);
                }
            }
        }

        #endregion
    }
}
