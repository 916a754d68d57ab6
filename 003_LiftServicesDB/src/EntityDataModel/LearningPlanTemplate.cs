/*
 * The hand-written half of the LearningPlanTemplate entity: it builds new templates for an author
 * or a tutor, answers lookups over the template's exercise assignments, turns loaded related
 * objects into key-only references, and keeps per-property validation messages for IDataErrorInfo.
 * Both factory methods go through Init, which sets Name and so runs OnNameChanged. That hook, and
 * the one for PrecursorCategoryAmountToInclude, write into the shared error dictionary. Error, the
 * indexer and IsValid read that dictionary, so they only reflect properties whose setters have
 * run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Linq;

using LiftServicesDB.Interfaces;

namespace LiftServicesDB.EntityDataModel {
    public partial class LearningPlanTemplate: IReferenceCloser, IDataErrorInfo {

        /// <summary>
        /// oUser must not be null, because Init reads its UserName before the author link and id
        /// are set.
        /// </summary>
        public static LearningPlanTemplate CreateNewByAuthor(String strName, String strDescription, UserExtension oUser, Category oCat) {
            var oPlan = new LearningPlanTemplate();

            LearningPlanTemplate.Init(strName, strDescription, oUser, oPlan, oCat);

            oPlan.CreatedByAuthor = oUser;

            if(oUser != null) {
                oPlan.CreatedByAuthorId = oUser.Id;
            }

            return oPlan;
        }

        /// <summary>
        /// No category is passed, so Category and the three level categories stay unset for
        /// tutor-created templates.
        /// </summary>
        public static LearningPlanTemplate CreateNewByTutor(String strName, String strDescription, UserExtension oUser) {
            var oPlan = new LearningPlanTemplate();

            LearningPlanTemplate.Init(strName, strDescription, oUser, oPlan, null);

            oPlan.CreatedByTutor = oUser;

            if(oUser != null) {
                oPlan.CreatedByTutorId = oUser.Id;
            }

            return oPlan;
        }

        /// <summary>
        /// Matches on the ExerciseId scalar, so it works even when the related Exercise objects are
        /// not loaded.
        /// </summary>
        public Boolean ContainsExercise(Int32 iExerciseId) {
            return (from oLPT2Ex in this.LPT2ExerciseCollection
                    where oLPT2Ex.ExerciseId == iExerciseId
                    select oLPT2Ex).Any();
        }

        /// <summary>
        /// Each loaded single-valued relation has its EntityKey and Id read before the navigation
        /// property is set to null, since afterwards the getter returns null. A fresh
        /// EntityReference carrying only that key then replaces it. The collections are left as
        /// they are.
        /// </summary>
        public void ObjToRef() {
            if(this.Category != null) {
                var oCategoryReference = new EntityReference<Category>();
                oCategoryReference.EntityKey = this.Category.EntityKey;
                this.CategoryId = (Int32?)this.Category.Id;
                this.Category = null;
                this.CategoryReference = oCategoryReference;
            }

            if(this.CreatedByAuthor != null) {
                var oUserExtensionReference = new EntityReference<UserExtension>();
                oUserExtensionReference.EntityKey = this.CreatedByAuthor.EntityKey;
                this.CreatedByAuthorId = (Int32)this.CreatedByAuthor.Id;
                this.CreatedByAuthor = null;
                this.CreatedByAuthorReference = oUserExtensionReference;
            }

            if(this.CreatedByTutor != null) {
                var oUserExtensionReference = new EntityReference<UserExtension>();
                oUserExtensionReference.EntityKey = this.CreatedByTutor.EntityKey;
                this.CreatedByTutorId = this.CreatedByTutor.Id;
                this.CreatedByTutor = null;
                this.CreatedByTutorReference = oUserExtensionReference;
            }

            if(this.CategoryLevel1 != null) {
                var oCategoryReference = new EntityReference<Category>();
                oCategoryReference.EntityKey = this.CategoryLevel1.EntityKey;
                this.CategoryLevel1Id = (Int32?)this.CategoryLevel1.Id;
                this.CategoryLevel1 = null;
                this.CategoryLevel1Reference = oCategoryReference;
            }

            if(this.CategoryLevel2 != null) {
                var oCategoryReference = new EntityReference<Category>();
                oCategoryReference.EntityKey = this.CategoryLevel2.EntityKey;
                this.CategoryLevel2Id = (Int32?)this.CategoryLevel2.Id;
                this.CategoryLevel2 = null;
                this.CategoryLevel2Reference = oCategoryReference;
            }

            if(this.CategoryLevel3 != null) {
                var oCategoryReference = new EntityReference<Category>();
                oCategoryReference.EntityKey = this.CategoryLevel3.EntityKey;
                this.CategoryLevel3Id = (Int32?)this.CategoryLevel3.Id;
                this.CategoryLevel3 = null;
                this.CategoryLevel3Reference = oCategoryReference;
            }
        }

        /// <summary>
        /// Entries whose Exercise is not loaded are skipped. If several entries match, the last one
        /// wins, and null is returned when none match.
        /// </summary>
        public LPT2Exercise GetLPT2Exercise(Exercise oExercise) {
            if(oExercise == null) {
                throw new Exception("Keine Übung spezifiziert");
            }
            if(this.LPT2ExerciseCollection == null) {
                throw new Exception("Die Zuordnungen zu Übungen wurden nicht korrekt ausgelesen.");
            }

            LPT2Exercise oLPT2Exercise = null;

            foreach (LPT2Exercise cur_oLPT2Exercise in this.LPT2ExerciseCollection) {
                if(cur_oLPT2Exercise.Exercise != null && cur_oLPT2Exercise.Exercise.Id == oExercise.Id) {
                    oLPT2Exercise = cur_oLPT2Exercise;
                }
            }

            return oLPT2Exercise;
        }

        /// <summary>
        /// Builds a new list sorted by Orderkey in ascending order on every read.
        /// </summary>
        public List<LPT2Exercise> OrderedLPT2ExerciseCollection {
            get {
                return this.GetOrderedLPT2ExerciseCollection().ToList();
            }
        }

        /// <summary>
        /// The path comes from Category.GetPath with "/" as the separator, or is null when no
        /// category is set.
        /// </summary>
        public String CategoryPath {
            get {
                if(this.Category == null) {
                    return null;
                }
                
                return this.Category.GetPath("/");
            }
        }

        /// <summary>
        /// The old message is removed first because AddError never overwrites an existing one.
        /// Allowed values are 0 to 100 inclusive: -1 and 101 each add an error, while 0 and 100 add
        /// none.
        /// </summary>
        partial void OnPrecursorCategoryAmountToIncludeChanged() {
            this.RemoveError("PrecursorCategoryAmountToInclude");
            if(this.PrecursorCategoryAmountToInclude < 0) {
                this.AddError("PrecursorCategoryAmountToInclude", "Eine negative Anzahl von einzubeziehenden Kategorien ist nicht möglich!");
            }
            if(this.PrecursorCategoryAmountToInclude > 100) {
                this.AddError("PrecursorCategoryAmountToInclude", "Momentan ist 100 die maximal erlaubte Anzahl von einzubeziehenden Vorgängerkategorien.");
            }
        }

        /// <summary>
        /// A null or empty name gets the required-name message. Any name longer than 256 characters
        /// gets the length message, so a name of exactly 256 characters passes.
        /// </summary>
        partial void OnNameChanged() {
            this.RemoveError("Name");
            if(String.IsNullOrEmpty(this.Name)) {
                this.AddError("Name", "Bitte geben Sie einen Namen für die Lernplanvorlage ein.");
            }
            else if(this.Name.Length > 256) {
                this.AddError("Name", "Der Name der Lernplanvorlage darf maximal 256 Zeichen lang sein.");
            }
        }

        /// <summary>
        /// The created and edited user are both set to the same user, and both dates are set to the
        /// current local time.
        /// </summary>
        private static void Init(String strName, String strDescription, UserExtension oUser, LearningPlanTemplate oPlan, Category oCat) {
            oPlan.Category = oCat;
            oPlan.Name = strName;
            oPlan.Description = strDescription;
            oPlan.CreatedUser = oUser.UserName;
            oPlan.EditedUser = oUser.UserName;
            oPlan.CreatedDate = DateTime.Now;
            oPlan.EditedDate = DateTime.Now;

            // Walks up the Parent chain while Level is above 0 and puts each category into the
            // slot for its level. For example, a level-3 category whose parents are at levels 2, 1
            // and 0 fills Level3, then Level2, then Level1, and the walk stops at the level-0
            // parent. Levels above 3 fill no slot, but the walk goes on past them.
            while(oCat != null && oCat.Level > 0) {
                if(oCat.Level == 1) {
                    oPlan.CategoryLevel1 = oCat;
                }
                if(oCat.Level == 2) {
                    oPlan.CategoryLevel2 = oCat;
                }
                if(oCat.Level == 3) {
                    oPlan.CategoryLevel3 = oCat;
                }
                oCat = oCat.Parent;
            }
        }

        /// <summary>
        /// The query is deferred, so it re-reads LPT2ExerciseCollection each time it is enumerated.
        /// </summary>
        private IEnumerable<LPT2Exercise> GetOrderedLPT2ExerciseCollection() {
            var lst = from oLPT2Exercise in this.LPT2ExerciseCollection
                      orderby oLPT2Exercise.Orderkey
                      select oLPT2Exercise;
            return lst;
        }

        #region Error handling
        /// <summary>
        /// Created only on first use. It is keyed by property name and holds at most one message
        /// per property.
        /// </summary>
        private Dictionary<String, String> m_oValidationErrors;

        protected Dictionary<String, String> ValidationErrors {
            get {
                if(this.m_oValidationErrors == null) {
                    this.m_oValidationErrors = new Dictionary<String, String>();
                }
                return this.m_oValidationErrors;
            }
        }

        /// <summary>
        /// If the property already has a message, the first one is kept.
        /// </summary>
        protected void AddError(String strColumnName, String strMessage) {
            lock(this.ValidationErrors) {
                if(!this.ValidationErrors.ContainsKey(strColumnName)) {
                    this.ValidationErrors.Add(strColumnName, strMessage);
                }
            }
        }

        protected void RemoveError(String strColumnName) {
            lock(this.ValidationErrors) {
                if(this.ValidationErrors.ContainsKey(strColumnName)) {
                    this.ValidationErrors.Remove(strColumnName);
                }
            }
        }

        /// <summary>
        /// Joins all messages with Environment.NewLine. It returns null when there are none, which
        /// IsValid treats as valid.
        /// </summary>
        public String Error {
            get {
                lock(this.ValidationErrors) {
                    if(this.ValidationErrors.Any()) {
                        return this.ValidationErrors.Values.Aggregate((strFirst, strSecond) => strFirst + Environment.NewLine + strSecond);
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the message stored for the named property, or null if there is none, as
        /// IDataErrorInfo expects.
        /// </summary>
        public String this[String strColumnName] {
            get {
                lock(this.ValidationErrors) {
                    if(this.ValidationErrors.ContainsKey(strColumnName)) {
                        return this.ValidationErrors[strColumnName];
                    }
                    return null;
                }
            }
        }
        #endregion

        /// <summary>
        /// True only when no message is stored. A template whose Name setter has never run has no
        /// name error, so it counts as valid.
        /// </summary>
        public Boolean IsValid() {
            return String.IsNullOrEmpty(this.Error);
        }
          
    }
}
