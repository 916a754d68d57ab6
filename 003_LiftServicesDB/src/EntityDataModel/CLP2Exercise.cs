/*
 * Represents one exercise assigned to a concrete learning plan as an Entity Framework
 * EntityObject, with change-reporting scalar properties and navigation properties resolved through
 * the RelationshipManager. The derived read-only properties build on each other: TutorStatus
 * classifies from CompletionDate, EvaluationDate and the exercise's TutorEvaluation flag. Result
 * averages the linked ExerciseResult values over Exercise.TotalExercises once TutorStatus is
 * Evaluated, and PointsAchieved scales Result by the possible points. Status4Student instead
 * follows the plan's status and display setting, and Result4Student and EvaluationDate4Student are
 * filled only when it yields Evaluated. ObjToRef swaps loaded related objects for key-only
 * references.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// Eine neue Klasse für die Entität mit dem Entitätsschlüssel 'CLP2Exercise'.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="CLP2Exercise")]
    public partial class CLP2Exercise : global::System.Data.Objects.DataClasses.EntityObject, LiftServicesDB.Interfaces.IReferenceCloser
    {
        #region Factory-Methode
    
        /// <summary>
        /// Erstellen Sie ein neues CLP2Exercise-Objekt.
        /// </summary>
        /// <param name="id">Anfangswert für die Id-Eigenschaft.</param>
        /// <param name="exerciseId">Anfangswert für die ExerciseId-Eigenschaft.</param>
        /// <param name="concreteLearningPlanId">Anfangswert für die ConcreteLearningPlanId-Eigenschaft.</param>
        public static CLP2Exercise CreateCLP2Exercise(global::System.Int32 id, global::System.Int32 exerciseId, global::System.Int32 concreteLearningPlanId)
        {
            // Only the key and the two foreign key ids are set; CompletionDate, EvaluationDate,
            // Orderkey, Comment and PointsPossible stay null, and the Result cache stays at -1.
            CLP2Exercise clP2Exercise = new CLP2Exercise();
            clP2Exercise.Id = id;
            clP2Exercise.ExerciseId = exerciseId;
            clP2Exercise.ConcreteLearningPlanId = concreteLearningPlanId;
            return clP2Exercise;
        }

       /// <summary>
       /// For each related object that is loaded, copies its Id into the matching foreign key
       /// property and replaces the navigation with a new EntityReference that holds only the
       /// related EntityKey, so the entity keeps its links without carrying the Exercise or plan
       /// object graph. Navigations that are already null are left untouched.
       /// </summary>
       public void ObjToRef()
       {
          if (this.Exercise != null)
          {
            EntityReference<Exercise> oExerciseReference=new EntityReference<Exercise>();
            // The Id and EntityKey are read before the navigation is set to null, because after
            // that this.Exercise returns null and both values would be lost.
            this.ExerciseId = this.Exercise.Id;
            oExerciseReference.EntityKey=this.Exercise.EntityKey;

            this.Exercise=null;
            // Assigning through ExerciseReference calls InitializeRelatedReference, and that
            // setter ignores null, so the freshly created non-null reference is what gets attached
            // here.
            this.ExerciseReference = oExerciseReference;
          }
         if (this.ConcreteLearningPlan != null)
         {
            EntityReference<ConcreteLearningPlan> oConcreteLearningPlanReference=new EntityReference<ConcreteLearningPlan>();
            // Same order as for Exercise: copy the Id and key first, then clear the object, then
            // attach the key-only reference.
            this.ConcreteLearningPlanId = this.ConcreteLearningPlan.Id;
            oConcreteLearningPlanReference.EntityKey=this.ConcreteLearningPlan.EntityKey;

            this.ConcreteLearningPlan=null;
            this.ConcreteLearningPlanReference = oConcreteLearningPlanReference;
         }
      }

        /// <summary>
        /// New while neither CompletionDate nor EvaluationDate is set. Otherwise the exercise is
        /// Completed only when it needs a tutor evaluation that has no EvaluationDate yet, and
        /// Evaluated in every other case, so an exercise without tutor evaluation becomes Evaluated
        /// as soon as CompletionDate is set. Once either date is set, the related Exercise is read
        /// and must be loaded.
        /// </summary>
        public Util.CLP2ExerciseStatus TutorStatus
        {
            get
            {
                if (CompletionDate == null && EvaluationDate == null)
                {
                    return Util.CLP2ExerciseStatus.New;
                }
                else
                {
                    if (this.Exercise.TutorEvaluation)
                    {
                        if (EvaluationDate == null)
                        {
                            return Util.CLP2ExerciseStatus.Completed;
                        }
                    }
                    return Util.CLP2ExerciseStatus.Evaluated;
                }
            }
        }
        /// <summary>
        /// True only when the Exercise is loaded, requires tutor evaluation, has no EvaluationDate
        /// yet and ConcreteLearningPlanId is not -1; unlike TutorStatus it ignores CompletionDate.
        /// E.g. TutorEvaluation true, EvaluationDate null and plan id 5 give true; the same with
        /// plan id -1 gives false.
        /// </summary>
        public bool MustEvaluateByTutor
        {
            get
            {
                if (this.Exercise != null)
                {
                    if (this.Exercise.TutorEvaluation)
                    {
                        return EvaluationDate == null && this.ConcreteLearningPlanId != -1;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Cache for Result, serialized with the entity. A negative value means not yet computed:
        /// it is -1 at start, and -1 again when the exercise's total count is missing or not
        /// positive.
        /// </summary>
        [DataMember()]
        double m_dResult = -1;
        public double Result
        {
            get
            {
                // Only a negative cache triggers computation. Once a value of zero or more is
                // stored, later reads return it unchanged even if dates or results change.
                // Assigning a negative value through the setter forces a fresh computation on the
                // next read.
                if (m_dResult < 0)
                {
                    // Zero is stored first, so an exercise whose TutorStatus is not Evaluated, or
                    // whose ExerciseResult collection is null, caches a result of 0.
                    m_dResult = 0;
                    if (this.TutorStatus == LiftServicesDB.Util.CLP2ExerciseStatus.Evaluated)
                    {
                        if (this.ExerciseResult != null)
                        {
                            // Sums every non-null ExeciseResult value; null entries are skipped
                            // rather than counted as zero.
                            foreach (var oResult in this.ExerciseResult)
                            {
                                if (oResult.ExeciseResult != null)
                                {
                                    m_dResult += oResult.ExeciseResult.Value;
                                }
                            }

                            // The sum is divided by Exercise.TotalExercises, not by the number of
                            // results. E.g. results 80, 90 and null with TotalExercises 2 give (80
                            // + 90) / 2 = 85; with TotalExercises 4 they give 42.5.
                            if (this.Exercise.TotalExercises != null)
                            {
                                if (this.Exercise.TotalExercises.Value > 0)
                                {
                                    m_dResult = m_dResult / this.Exercise.TotalExercises.Value;
                                }
                                else
                                {
                                    // A zero or negative total leaves the sentinel -1.
                                    // PointsAchieved turns it into 0 points, and it is recomputed
                                    // on the next read.
                                    m_dResult = -1d;
                                }
                            }
                            else
                            {
                                m_dResult = -1d;
                            }
                        }
                    }
                }
                return m_dResult;
            }
            set
            {
                // Overwrites the cache directly; a value of zero or more is then returned as is,
                // without computing from ExerciseResult.
                this.m_dResult = value;
            }
        }

        /// <summary>
        /// Scales PointsPossible by Result, taken as a percentage, and truncates toward zero. E.g.
        /// Result 75 with PointsPossible 130 gives 97.5, so 97. A null PointsPossible falls back to
        /// the default maximum from GetPossiblePoints.
        /// </summary>
        public int PointsAchieved
        {
            get
            {
                // A negative Result, meaning no usable total, yields 0 points. The first read may
                // compute and cache Result, so the second read below returns the same value.
                if (this.Result >= 0d)
                {
                    double result = this.Result;

                    //max points
                    int? points = this.PointsPossible ?? CLP2Exercise.GetPossiblePoints(null);

                    //based on result
                    double? dValue = ((result * points) / 100);

                    // round the value
                    double? dRoundedValue = (int)dValue;

                    // points is never null here, since GetPossiblePoints always returns a number,
                    // so dValue and dRoundedValue always have a value.
                    return (int)dRoundedValue.Value;

                }
                else
                {
                    return 0;
                }
            }

        }

        /// <summary>
        /// Undefined unless ConcreteLearningPlan and its LearningPlan are loaded and the plan
        /// status is Activated, Completed or Evaluated. An Evaluated plan marks every exercise
        /// Evaluated. In an Activated or Completed plan, the exercise is Evaluated only when the
        /// learning plan shows solutions and evaluation and the exercise either needs no tutor
        /// evaluation or has an EvaluationDate; otherwise it is Completed. In an Activated plan, an
        /// exercise without CompletionDate is New.
        /// </summary>
        public Util.CLP2ExerciseStatus Status4Student
        {
            get
            {
                if (this.ConcreteLearningPlan != null)
                {
                    if (this.ConcreteLearningPlan.LearningPlan != null)
                    {
                        if(this.ConcreteLearningPlan.StatusToEnum== LiftServicesDB.Util.LearningPlanStatus.Activated)
                        {
                            // nicht abgeschlossen
                            if (this.CompletionDate == null)
                            {
                                return LiftServicesDB.Util.CLP2ExerciseStatus.New;
                            }

                            // anzeigen?
                            if (this.ConcreteLearningPlan.LearningPlan.DisplaySolutionAndEvaluation)
                            {
                                // Because && binds tighter than ||, this reads as: tutor
                                // evaluation required and EvaluationDate set, or no tutor
                                // evaluation required. This has the same effect as the condition
                                // in the Completed branch.
                                if (this.Exercise.TutorEvaluation && this.Exercise.TutorEvaluation && EvaluationDate != null
                                    || !this.Exercise.TutorEvaluation)
                                    return LiftServicesDB.Util.CLP2ExerciseStatus.Evaluated;
                            }
                            // With DisplaySolutionAndEvaluation off, a completed exercise stays
                            // Completed for the student even if a tutor has evaluated it.
                            return LiftServicesDB.Util.CLP2ExerciseStatus.Completed;
                        }
                        else if(this.ConcreteLearningPlan.StatusToEnum== LiftServicesDB.Util.LearningPlanStatus.Completed)
                        {
                            // There is no CompletionDate check here, so in a completed plan an
                            // exercise the student never finished is still reported as Completed
                            // or Evaluated, never New.
                            if (this.ConcreteLearningPlan.LearningPlan.DisplaySolutionAndEvaluation)
                            {
                                if (!this.Exercise.TutorEvaluation || (this.Exercise.TutorEvaluation && EvaluationDate != null))
                                    return LiftServicesDB.Util.CLP2ExerciseStatus.Evaluated;
                            }
                            return LiftServicesDB.Util.CLP2ExerciseStatus.Completed;
                        }
                        else if(this.ConcreteLearningPlan.StatusToEnum== LiftServicesDB.Util.LearningPlanStatus.Evaluated)
                        {
                            return LiftServicesDB.Util.CLP2ExerciseStatus.Evaluated;
                        }
                    }
                }
                // Also reached for any other plan status, or when the plan or its learning plan is
                // not loaded.
                return LiftServicesDB.Util.CLP2ExerciseStatus.Undefined;
            }
        }

        /// <summary>
        /// Null unless Status4Student is Evaluated; otherwise returns Result, which can still be -1
        /// or a cached 0. E.g. for a plan with status Evaluated and an exercise whose TutorStatus
        /// is Completed, Result computes to 0 and that 0 is returned.
        /// </summary>
        public double? Result4Student
        {
            get
            {
                if (this.Status4Student == LiftServicesDB.Util.CLP2ExerciseStatus.Evaluated)
                {
                    return Result;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Only for an exercise that is evaluated from the student's view and has a non-null
        /// ExerciseResult collection. A stored EvaluationDate is returned as is. Otherwise the
        /// latest EvaluationDate among the results is used; if any result lacks one, or there are
        /// no results, the learning plan's EndTime is returned instead.
        /// </summary>
        public DateTime? EvaluationDate4Student
        {
            get
            {
                if (this.Status4Student == LiftServicesDB.Util.CLP2ExerciseStatus.Evaluated)
                {
                    if (this.ExerciseResult != null)
                    {
                        if (this.EvaluationDate == null)
                        {
                            // maybe only updated in database
                            DateTime? max = null;
                            // Tracks the maximum date. E.g. results evaluated on day 3 and day 5
                            // give the day-5 value, but if a third result has no date the loop
                            // stops and the EndTime fallback applies.
                            foreach (var item in this.ExerciseResult)
                            {
                                if (item.EvaluationDate.HasValue)
                                {
                                    if (!max.HasValue || item.EvaluationDate.Value > max.Value)
                                        max = item.EvaluationDate.Value;
                                }
                                else // must be set for every item
                                {
                                    // Resetting max before the break makes a single undated result
                                    // discard the dates already found.
                                    max = null;
                                    break;
                                }
                            }
                            // The EndTime fallback reads ConcreteLearningPlan.LearningPlan, and
                            // both are non-null whenever Status4Student returned Evaluated.
                            if (max.HasValue)
                                return max;
                            else // or set next possible
                                return this.ConcreteLearningPlan.LearningPlan.EndTime;
                        }
                        else
                            return this.EvaluationDate;
                    }
                }
                // Also reached when ExerciseResult is null, even if EvaluationDate is set.
                return null;
            }
        }

        /// <summary>
        /// Passes the enum's underlying integer to the nullable overload, so an enum value and its
        /// stored integer give the same points.
        /// </summary>
        public static Int32 GetPossiblePoints(Util.Serverity eSeverity)
        {
            return CLP2Exercise.GetPossiblePoints((Int32)eSeverity);
        }

        /// <summary>
        /// Maximum points per severity: Easy 70, Moderate 100, Hard 130. Null or any other value
        /// gives the default 100.
        /// </summary>
        public static Int32 GetPossiblePoints(Int32? iSeverity)
        {
            Int32 iPoints = 100;
            // A null severity skips all checks and keeps 100, which is the value PointsAchieved
            // falls back to when PointsPossible is null.
            if (iSeverity != null)
            {
                if (iSeverity == (Int32)Util.Serverity.Easy && iSeverity != null)
                {
                    iPoints = 70;
                }
                if (iSeverity == (Int32)Util.Serverity.Moderate && iSeverity != null)
                {
                    iPoints = 100;
                }
                if (iSeverity == (Int32)Util.Serverity.Hard && iSeverity != null)
                {
                    iPoints = 130;
                }

            }
            return iPoints;
        }
        #endregion
        #region Primitive-Eigenschaften
        /// <summary>
        /// Entity key. Its setter is the only one that does nothing when the value is unchanged, so
        /// assigning the same Id raises no change events.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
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
                    // The partial Changing hook and ReportPropertyChanging run before the field is
                    // written, and ReportPropertyChanged and the Changed hook run after it, so
                    // Entity Framework's change tracking is notified around the assignment.
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int32 _Id;
        /// <summary>
        /// Partial hooks: if no part of the partial class implements them, calls to them do nothing
        /// and their arguments are not evaluated.
        /// </summary>
        partial void OnIdChanging(global::System.Int32 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// Keine Metadatendokumentation verfügbar.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public global::System.Nullable<global::System.DateTime> CompletionDate
        {
            get
            {
                return _CompletionDate;
            }
            set
            {
                // Unlike Id, this setter raises change events on every assignment, even with an
                // unchanged value. Setting CompletionDate moves TutorStatus out of New but does
                // not reset the Result cache.
                OnCompletionDateChanging(value);
                ReportPropertyChanging("CompletionDate");
                _CompletionDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CompletionDate");
                OnCompletionDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _CompletionDate;
        partial void OnCompletionDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnCompletionDateChanged();
    
        /// <summary>
        /// Keine Metadatendokumentation verfügbar.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public global::System.Nullable<global::System.Int32> Orderkey
        {
            get
            {
                return _Orderkey;
            }
            set
            {
                OnOrderkeyChanging(value);
                ReportPropertyChanging("Orderkey");
                _Orderkey = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Orderkey");
                OnOrderkeyChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _Orderkey;
        partial void OnOrderkeyChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnOrderkeyChanged();
    
        /// <summary>
        /// Keine Metadatendokumentation verfügbar.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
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
                // The second argument true lets SetValidValue accept null, matching IsNullable =
                // true.
                _Comment = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Comment");
                OnCommentChanged();
            }
        }
        private global::System.String _Comment;
        partial void OnCommentChanging(global::System.String value);
        partial void OnCommentChanged();
    
        /// <summary>
        /// Keine Metadatendokumentation verfügbar.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public global::System.Nullable<global::System.DateTime> EvaluationDate
        {
            get
            {
                return _EvaluationDate;
            }
            set
            {
                OnEvaluationDateChanging(value);
                ReportPropertyChanging("EvaluationDate");
                _EvaluationDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("EvaluationDate");
                OnEvaluationDateChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _EvaluationDate;
        partial void OnEvaluationDateChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnEvaluationDateChanged();
    
        /// <summary>
        /// Keine Metadatendokumentation verfügbar.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.Int32 ExerciseId
        {
            get
            {
                return _ExerciseId;
            }
            set
            {
                // Also written by ObjToRef from the loaded Exercise's Id.
                OnExerciseIdChanging(value);
                ReportPropertyChanging("ExerciseId");
                _ExerciseId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ExerciseId");
                OnExerciseIdChanged();
            }
        }
        private global::System.Int32 _ExerciseId;
        partial void OnExerciseIdChanging(global::System.Int32 value);
        partial void OnExerciseIdChanged();
    
        /// <summary>
        /// Keine Metadatendokumentation verfügbar.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.Int32 ConcreteLearningPlanId
        {
            get
            {
                return _ConcreteLearningPlanId;
            }
            set
            {
                // MustEvaluateByTutor treats the value -1 specially; ObjToRef also writes this
                // from the loaded plan's Id.
                OnConcreteLearningPlanIdChanging(value);
                ReportPropertyChanging("ConcreteLearningPlanId");
                _ConcreteLearningPlanId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ConcreteLearningPlanId");
                OnConcreteLearningPlanIdChanged();
            }
        }
        private global::System.Int32 _ConcreteLearningPlanId;
        partial void OnConcreteLearningPlanIdChanging(global::System.Int32 value);
        partial void OnConcreteLearningPlanIdChanged();
    
        /// <summary>
        /// Keine Metadatendokumentation verfügbar.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public global::System.Nullable<global::System.Int32> PointsPossible
        {
            get
            {
                return _PointsPossible;
            }
            set
            {
                // When this stays null, PointsAchieved uses GetPossiblePoints(null), i.e. 100.
                OnPointsPossibleChanging(value);
                ReportPropertyChanging("PointsPossible");
                _PointsPossible = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PointsPossible");
                OnPointsPossibleChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _PointsPossible;
        partial void OnPointsPossibleChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnPointsPossibleChanged();

        #endregion

    
    
        #region Navigationseigenschaften
    
        /// <summary>
        /// Keine Metadatendokumentation verfügbar.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_CLP2Exercise_Exercise", "Exercise")]
        public LiftServicesDB.EntityDataModel.Exercise Exercise
        {
            get
            {
                // Returns the Value of the FK_CLP2Exercise_Exercise reference, which is null when
                // the related Exercise is not loaded or was cleared by ObjToRef. TutorStatus,
                // Result and Status4Student read it.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LiftServicesDB.EntityDataModel.Exercise>("EntityDataModel.FK_CLP2Exercise_Exercise", "Exercise").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LiftServicesDB.EntityDataModel.Exercise>("EntityDataModel.FK_CLP2Exercise_Exercise", "Exercise").Value = value;
            }
        }
        /// <summary>
        /// Keine Metadatendokumentation verfügbar.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<LiftServicesDB.EntityDataModel.Exercise> ExerciseReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LiftServicesDB.EntityDataModel.Exercise>("EntityDataModel.FK_CLP2Exercise_Exercise", "Exercise");
            }
            set
            {
                // A null reference is ignored, so ExerciseReference cannot be cleared through this
                // setter.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<LiftServicesDB.EntityDataModel.Exercise>("EntityDataModel.FK_CLP2Exercise_Exercise", "Exercise", value);
                }
            }
        }
    
        /// <summary>
        /// Keine Metadatendokumentation verfügbar.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_CLP2Exercise_CLP", "ConcreteLearningPlan")]
        public LiftServicesDB.EntityDataModel.ConcreteLearningPlan ConcreteLearningPlan
        {
            get
            {
                // Same pattern through FK_CLP2Exercise_CLP; Status4Student and
                // EvaluationDate4Student depend on this being loaded.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LiftServicesDB.EntityDataModel.ConcreteLearningPlan>("EntityDataModel.FK_CLP2Exercise_CLP", "ConcreteLearningPlan").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LiftServicesDB.EntityDataModel.ConcreteLearningPlan>("EntityDataModel.FK_CLP2Exercise_CLP", "ConcreteLearningPlan").Value = value;
            }
        }
        /// <summary>
        /// Keine Metadatendokumentation verfügbar.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<LiftServicesDB.EntityDataModel.ConcreteLearningPlan> ConcreteLearningPlanReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LiftServicesDB.EntityDataModel.ConcreteLearningPlan>("EntityDataModel.FK_CLP2Exercise_CLP", "ConcreteLearningPlan");
            }
            set
            {
                // A null reference is ignored here as well.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<LiftServicesDB.EntityDataModel.ConcreteLearningPlan>("EntityDataModel.FK_CLP2Exercise_CLP", "ConcreteLearningPlan", value);
                }
            }
        }
    
        /// <summary>
        /// Keine Metadatendokumentation verfügbar.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseResult_CLP2Exercise", "ExerciseResult")]
        public EntityCollection<LiftServicesDB.EntityDataModel.ExerciseResult> ExerciseResult
        {
            get
            {
                // The related collection for FK_ExerciseResult_CLP2Exercise. Result sums it and
                // EvaluationDate4Student scans its dates, both only over the entries loaded into
                // it.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LiftServicesDB.EntityDataModel.ExerciseResult>("EntityDataModel.FK_ExerciseResult_CLP2Exercise", "ExerciseResult");
            }
            set
            {
                // A null collection is ignored, so the existing one is kept.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LiftServicesDB.EntityDataModel.ExerciseResult>("EntityDataModel.FK_ExerciseResult_CLP2Exercise", "ExerciseResult", value);
                }
            }
        }

        #endregion

    }
}
