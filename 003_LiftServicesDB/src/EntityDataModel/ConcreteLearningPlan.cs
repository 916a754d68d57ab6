/*
 * Defines an Entity Framework entity for a concrete learning plan, which links one course, one
 * student and one learning plan to a set of exercise assignments (CLP2Exercise) and a status view
 * row (vw_CLPStatus). The scalar properties keep their values in private fields and report each
 * change to the change tracker. The navigation properties keep no state of their own and fetch
 * their related ends from the RelationshipManager on every access. The custom members compute
 * counts, averages, status and lookups from CLP2ExerciseCollection and vw_CLPStatus, so their
 * results depend on which related objects were loaded with the query. ObjToRef replaces the loaded
 * Course, LearningPlan and Student objects with references that carry only keys, after first
 * copying each id into its foreign key property.
 */
namespace LiftServicesDB.EntityDataModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="ConcreteLearningPlan")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class ConcreteLearningPlan : EntityObject, LiftServicesDB.Interfaces.IReferenceCloser
    {
        /// <summary>
        /// Kopiere alle Referenzen aus den Objekten in die *Reference-Properties. Dabei werden die Objekte anschließend gelöscht. Folgende Beziehungen werden "aufgelöst"
        /// <list type="bullet">
        ///	<item>Course</item>
        ///	<item>LearningPlan</item>
        ///	<item>UserExtension (Student)</item>
        /// </list>
        /// </summary>
        public void ObjToRef(){
            // Each block reads the related object's Id and EntityKey before setting the navigation
            // property to null, because afterwards that object can no longer be reached through
            // this entity. If a related object is not loaded, its block is skipped, and the
            // foreign key and reference stay as they were.
            if (this.Course!=null){
                EntityReference<Course> oCourseRef = new EntityReference<Course>();
                CourseId = this.Course.Id;
                oCourseRef.EntityKey = this.Course.EntityKey;
                // Clearing Value detaches the loaded Course from this end. The new reference that
                // follows carries only the key, so the relationship is then held by CourseId and
                // CourseReference.EntityKey.
                this.Course = null;
                this.CourseReference = oCourseRef;
            }
            if(this.LearningPlan!=null){
                EntityReference<LearningPlan> oLPRef = new EntityReference<LearningPlan>();
                // The same sequence as for Course: the id and key are copied first, then the
                // object is cleared, then the key-only reference is set.
                this.LearningPlanId = this.LearningPlan.Id;
                oLPRef.EntityKey = this.LearningPlan.EntityKey;
                this.LearningPlan = null;
                this.LearningPlanReference = oLPRef;
            }
            if (this.Student != null)
            {
                EntityReference<UserExtension> oUserExtRef = new EntityReference<UserExtension>();
                // Student maps to the UserExtension role, so the key-only reference is typed
                // EntityReference<UserExtension>.
                this.StudentId = this.Student.Id;
                oUserExtRef.EntityKey = this.Student.EntityKey;
                this.Student = null;
                this.StudentReference = oUserExtRef;
            }
        }

        #region Custom
        
		/// <summary>
		/// The query is deferred and sorts the in-memory collection with LINQ to Objects, so it
		/// runs again on each enumeration. Assignments with equal Orderkey keep their collection
		/// order.
		/// </summary>
		private IEnumerable<CLP2Exercise> GetOrderedCLP2ExerciseCollection()
		{
            return from it in CLP2ExerciseCollection orderby it.Orderkey
                   select it;
		}

        /// <summary>
        /// OrderedList of CLP2Exercise.
        /// Because of the deadlock when serializing while datacontext is still open this should return a copy of the orderedlist and return the list instead of the IOrderedEnumerable
        /// </summary>
        public System.Collections.Generic.List<CLP2Exercise> OrderedCLP2ExerciseCollection
        {
            get
            {
                // The ordered sequence is copied into a new list on every get, which returns a
                // snapshot. Adding to or removing from that list does not touch
                // CLP2ExerciseCollection. Example: Orderkeys 3, 1, 2 in the collection come back
                // in the order 1, 2, 3.
                List<CLP2Exercise> oList = new List<CLP2Exercise>();
                oList.AddRange(this.GetOrderedCLP2ExerciseCollection());
                return oList;
            }
        }

        /// <summary>
        /// Anzahl der Übungen die noch bewertet werden müssen.
        /// </summary>
        public int ExercisesToEvaluateCount
		{
			get
			{
				int requests = 0;
				if (this.CLP2ExerciseCollection != null)
				{
					foreach (CLP2Exercise o in this.CLP2ExerciseCollection)
					{
						// An assignment counts only if its Exercise is loaded, that exercise
						// requires tutor evaluation, it has a completion date and it has no
						// evaluation date. Example: one assignment completed and not evaluated,
						// one completed and evaluated, and one whose Exercise is not loaded give a
						// count of 1.
						if (o.Exercise != null && o.Exercise.TutorEvaluation && o.CompletionDate != null 
                            && !o.EvaluationDate.HasValue)
						{
							requests++;
						}
					}
				}
				return requests;
			}
		}

        public double AvrResult
        {
            get
            {
                // Returns 0 when the status view is not loaded or has no average, so a missing
                // value looks the same as a real average of 0.
                if (this.vw_CLPStatus != null && this.vw_CLPStatus.AvrResult.HasValue)
                {
                    return this.vw_CLPStatus.AvrResult.Value;
                }
                return 0;
            }
        }

        public DateTime? CompletionDate
        {
            get
            {
                // Null means either that the status view is not loaded or that the view has no
                // completion date.
                if (this.vw_CLPStatus != null)
                {
                    return this.vw_CLPStatus.CompletionDate;
                }
                return null;
            }
        }

        /// <summary>
        /// Matches on the Id of the loaded Exercise, not on the ExerciseId scalar, so an assignment
        /// whose Exercise is not loaded never matches. The loop does not stop at a match, so if
        /// several assignments match, the last one is returned. If none matches, the result is
        /// null.
        /// </summary>
        public CLP2Exercise GetCLP2Exercise(Exercise oExercise)
        {
            if (oExercise == null)
            {
                throw new Exception("Keine Übung spezifiziert");
            }
            if (this.CLP2ExerciseCollection == null)
            {
                throw new Exception("Die Zuordnungen zu Übungen wurden nicht korrekt ausgelesen.");
            }

            CLP2Exercise oCLP2Exercise = null;
            foreach (CLP2Exercise oRes in this.CLP2ExerciseCollection)
            {
                if (oRes.Exercise!=null && oRes.Exercise.Id == oExercise.Id)
                {
                    oCLP2Exercise = oRes;
                    //Loop kann abgebrochen werden, weil die Übung/Lernplan-Kombination eindeutig sein muss.
                }
            }
            return oCLP2Exercise;
        }

        /// <summary>
        /// Konvertieren vom Statusstring in Lernplanstatus.
        /// </summary>
        public LiftServicesDB.Util.LearningPlanStatus StatusToEnum
        {
            get
            {
                // Undefined is returned when the status view was not included in the query.
                if (this.vw_CLPStatus == null)
                {
                    return LiftServicesDB.Util.LearningPlanStatus.Undefined;
                }
                // Enum.GetName turns Status into a member name, and Enum.Parse turns that name
                // back into the enum. If Status matches no member, GetName returns null and
                // Enum.Parse throws.
                return (LiftServicesDB.Util.LearningPlanStatus)Enum.Parse(typeof(LiftServicesDB.Util.LearningPlanStatus),Enum.GetName(typeof(LiftServicesDB.Util.LearningPlanStatus),vw_CLPStatus.Status));
            }
        }

        /// <summary>
        /// Anzahl der zugeordneten Übungen
        /// </summary>
        public int ExercisesCount
        {
            // EntityCollection.Count counts only the assignments currently in the collection, so
            // it is 0 when they were not loaded.
            get { return this.CLP2ExerciseCollection.Count; }
        }

        /// <summary>
        /// Überprüft, ob diese Instanz eine Übung mit der angegebenen UebungsId enthält.
        /// </summary>
        /// <param name="iExerciseId">Übungsid nach der gefiltert werden soll.</param>
        /// <returns>True (Übung enthalten), False (Übung nicht enthalten)</returns>
        public bool ContainsExercise(int iExerciseId)
        {
            // Compares the ExerciseId scalar, so unlike GetCLP2Exercise it needs no loaded
            // Exercise. It returns at the first match.
            foreach (CLP2Exercise oCLP2Exercise in this.CLP2ExerciseCollection)
            {
                if (oCLP2Exercise.ExerciseId == iExerciseId)
                {
                    return true;
                }
            }
            return false;
        }

        public void RaisePropertyChangedEvent(string strProperty)
        {
            // Lets code outside the class raise PropertyChanged for any property name, for example
            // a computed property such as AvrResult that has no setter of its own to raise it.
            OnPropertyChanged(strProperty); // löst PropertyChanged-Event des Objekts aus.
        }

        /// <summary>
        /// Lernplanzuordnun
        /// </summary>
        /// <param name="oExercise"></param>
        public bool OrderkeyEquals(CLP2Exercise oExercise)
        {
            // Finds the first assignment with the same ExerciseId and compares only the Orderkey.
            // Example: a stored ExerciseId 7 with Orderkey 2 gives true for (7, 2), false for (7,
            // 3) and false for (8, 2). oExercise must not be null when the collection has items.
            foreach (CLP2Exercise ex in CLP2ExerciseCollection)
            {
                if (ex.ExerciseId == oExercise.ExerciseId)
                {
                    return ex.Orderkey == oExercise.Orderkey;
                }
            }
            return false;
        }

        #endregion
        /// <summary>
        /// Create a new ConcreteLearningPlan object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="courseId">Initial value of the CourseId property.</param>
        /// <param name="studentId">Initial value of the StudentId property.</param>
        /// <param name="learningPlanId">Initial value of the LearningPlanId property.</param>
        public static ConcreteLearningPlan CreateConcreteLearningPlan(global::System.Int32 id, global::System.Int32 courseId, global::System.Int32 studentId, global::System.Int32 learningPlanId)
        {
            // Sets only the four non-nullable scalars, through their setters, so change
            // notifications fire. Comment stays null and no navigation property is set.
            ConcreteLearningPlan concreteLearningPlan = new ConcreteLearningPlan();
            concreteLearningPlan.Id = id;
            concreteLearningPlan.CourseId = courseId;
            concreteLearningPlan.StudentId = studentId;
            concreteLearningPlan.LearningPlanId = learningPlanId;
            return concreteLearningPlan;
        }
        #region Primitive Properties
    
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
                // Only Id skips the change sequence when the value is unchanged. The other scalar
                // setters report a change on every assignment, even of the same value.
                if (_Id != value)
                {
                    // The order is: partial hook, ReportPropertyChanging, storing the value,
                    // ReportPropertyChanged, partial hook. The two Report calls bracket the field
                    // write so the change tracker sees both the old and the new value.
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int32 _Id;
        /// <summary>
        /// These are partial method declarations. If no other part of the class implements them,
        /// the calls to them in the setter have no effect.
        /// </summary>
        partial void OnIdChanging(global::System.Int32 value);
        partial void OnIdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Comment
        {
            get
            {
                return _Comment;
            }
            set
            {
                OnCommentChanging(value);
                ReportPropertyChanging("Comment");
                // The true argument allows null, which matches IsNullable=true on Comment.
                _Comment = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Comment");
                OnCommentChanged();
            }
        }
        private global::System.String _Comment;
        partial void OnCommentChanging(global::System.String value);
        partial void OnCommentChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CourseId
        {
            get
            {
                return _CourseId;
            }
            set
            {
                OnCourseIdChanging(value);
                ReportPropertyChanging("CourseId");
                // For an int, SetValidValue returns the value unchanged. Changing CourseId alone
                // does not load a different Course object.
                _CourseId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CourseId");
                OnCourseIdChanged();
            }
        }
        private global::System.Int32 _CourseId;
        partial void OnCourseIdChanging(global::System.Int32 value);
        partial void OnCourseIdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 StudentId
        {
            get
            {
                return _StudentId;
            }
            set
            {
                OnStudentIdChanging(value);
                ReportPropertyChanging("StudentId");
                _StudentId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("StudentId");
                OnStudentIdChanged();
            }
        }
        private global::System.Int32 _StudentId;
        partial void OnStudentIdChanging(global::System.Int32 value);
        partial void OnStudentIdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 LearningPlanId
        {
            get
            {
                return _LearningPlanId;
            }
            set
            {
                OnLearningPlanIdChanging(value);
                ReportPropertyChanging("LearningPlanId");
                _LearningPlanId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LearningPlanId");
                OnLearningPlanIdChanged();
            }
        }
        private global::System.Int32 _LearningPlanId;
        partial void OnLearningPlanIdChanging(global::System.Int32 value);
        partial void OnLearningPlanIdChanged();

        #endregion

        #region Navigation Properties
    
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "ConcreteLearningPlanvw_CLPStatus", "vw_CLPStatus")]
        [DataMemberAttribute()]
        public vw_CLPStatus vw_CLPStatus
        {
            // Each get looks up the related end by relationship name and target role, so no field
            // caches it. Value is null when the status row is not loaded or not attached.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<vw_CLPStatus>("EntityDataModel.ConcreteLearningPlanvw_CLPStatus", "vw_CLPStatus").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<vw_CLPStatus>("EntityDataModel.ConcreteLearningPlanvw_CLPStatus", "vw_CLPStatus").Value = value; }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<vw_CLPStatus> vw_CLPStatusReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<vw_CLPStatus>("EntityDataModel.ConcreteLearningPlanvw_CLPStatus", "vw_CLPStatus"); }
            set
            {
                // A null assignment is ignored, so the existing reference stays in place. This
                // applies to each Reference and collection setter in this class.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<vw_CLPStatus>("EntityDataModel.ConcreteLearningPlanvw_CLPStatus", "vw_CLPStatus", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_CLP2Exercise_CLP", "CLP2Exercise")]
        [DataMemberAttribute()]
        public EntityCollection<CLP2Exercise> CLP2ExerciseCollection
        {
            get
            {
                // Returns the live related collection that the custom members above iterate. It
                // holds only the assignments that have been loaded or attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<CLP2Exercise>("EntityDataModel.FK_CLP2Exercise_CLP", "CLP2Exercise");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<CLP2Exercise>("EntityDataModel.FK_CLP2Exercise_CLP", "CLP2Exercise", value);
                }
            }
        }
    
        /// <summary>
        /// There are no comments for Course in the schema.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ConcreteLearningPlan_Course", "Course")]
        [DataMemberAttribute()]
        public Course Course
        {
            // Value is null when the course is not loaded, and ObjToRef relies on that to skip the
            // Course block.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Course>("EntityDataModel.FK_ConcreteLearningPlan_Course", "Course").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Course>("EntityDataModel.FK_ConcreteLearningPlan_Course", "Course").Value = value; }
        }
        /// <summary>
        /// There are no comments for Course in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Course> CourseReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Course>("EntityDataModel.FK_ConcreteLearningPlan_Course", "Course"); }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Course>("EntityDataModel.FK_ConcreteLearningPlan_Course", "Course", value);
                }
            }
        }
    
        /// <summary>
        /// There are no comments for UserExtension in the schema.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ConcreteLearningPlan_UserExtension", "UserExtension")]
        [DataMemberAttribute()]
        public UserExtension Student
        {
            // Student is the UserExtension role of FK_ConcreteLearningPlan_UserExtension, and the
            // property name differs from the role name.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_ConcreteLearningPlan_UserExtension", "UserExtension").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_ConcreteLearningPlan_UserExtension", "UserExtension").Value = value; }
        }
        /// <summary>
        /// There are no comments for UserExtension in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<UserExtension> StudentReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_ConcreteLearningPlan_UserExtension", "UserExtension"); }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<UserExtension>("EntityDataModel.FK_ConcreteLearningPlan_UserExtension", "UserExtension", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ConcreteLearningPlan_LP", "LearningPlan")]
        [DataMemberAttribute()]
        public LearningPlan LearningPlan
        {
            // ObjToRef reads this object's Id and EntityKey and then sets it to null.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LearningPlan>("EntityDataModel.FK_ConcreteLearningPlan_LP", "LearningPlan").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LearningPlan>("EntityDataModel.FK_ConcreteLearningPlan_LP", "LearningPlan").Value = value; }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<LearningPlan> LearningPlanReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LearningPlan>("EntityDataModel.FK_ConcreteLearningPlan_LP", "LearningPlan"); }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<LearningPlan>("EntityDataModel.FK_ConcreteLearningPlan_LP", "LearningPlan", value);
                }
            }
        }

        #endregion

    }
}
