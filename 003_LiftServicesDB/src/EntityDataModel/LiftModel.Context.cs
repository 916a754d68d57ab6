using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;

namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// Typed unit of work over the model's entity container named "LiftContext". Each instance
    /// tracks the entities it loads or adds and writes them back on SaveChanges. An ObjectContext
    /// is not thread-safe, so one instance should serve one caller at a time.
    /// </summary>
    public class LiftContext : ObjectContext
    {
        #region Private Backing Field Definitions for Entity Sets

        /// <summary>
        /// Each backing field stays null until its property is first read. After that it holds one
        /// ObjectSet for the life of this context instance, so sets are never shared between two
        /// contexts.
        /// </summary>
        private ObjectSet<Category> _Category;
        private ObjectSet<CLP2Exercise> _CLP2Exercise;
        private ObjectSet<ConcreteLearningPlan> _ConcreteLearningPlan;
        private ObjectSet<Course> _Course;
        private ObjectSet<CourseMember> _CourseMember;
        private ObjectSet<Exercise> _Exercise;
        private ObjectSet<ExerciseResult> _ExerciseResult;
        private ObjectSet<ExerciseSeverity> _ExerciseSeverity;
        private ObjectSet<Licence> _Licence;
        private ObjectSet<LicencePacket> _LicencePacket;
        private ObjectSet<UserExtension> _UserExtension;
        private ObjectSet<DeleteJob> _DeleteJob;
        private ObjectSet<HomeArea> _HomeArea;
        private ObjectSet<Document> _Document;
        private ObjectSet<OrderNumber> _OrderNumber;
        private ObjectSet<SeriesStructure> _SeriesStructure;
        private ObjectSet<Exercise2SeriesStructure> _Exercise2SeriesStructure;
        private ObjectSet<LearningPlanTemplate> _LearningPlanTemplate;
        private ObjectSet<DBChanges> _DBChanges;
        private ObjectSet<LPT2Exercise> _LPT2Exercise;
        private ObjectSet<GlobalOption> _GlobalOption;
        private ObjectSet<ExerciseResultSolution> _ExerciseResultSolution;
        private ObjectSet<LearningPlan> _LearningPlan;
        private ObjectSet<ConsumerInfo> _ConsumerInfo;
        private ObjectSet<ExerciseAffinity> _ExerciseAffinity;
        private ObjectSet<vw_LearningPlanStatus> _vw_LearningPlanStatus;
        private ObjectSet<vw_CLPStatus> _vw_CLPStatus;
        private ObjectSet<vw_LP2Exercises> _vw_LP2Exercises;
        private ObjectSet<EmailAction> _EmailAction;
        private ObjectSet<vw_UserRole> _vw_UserRole;
        private ObjectSet<vw_SupportPlanPerStudent> _vw_SupportPlanPerStudent;
        private ObjectSet<AuthorBill> _AuthorBill;
        private ObjectSet<BusinessYear> _BusinessYear;
        private ObjectSet<CodeExport> _CodeExport;
        private ObjectSet<CustomerProblem> _CustomerProblem;
        private ObjectSet<DynamicExercise> _DynamicExercise;
        private ObjectSet<ExerciseBill> _ExerciseBill;
        private ObjectSet<ExerciseSalesParticipation> _ExerciseSalesParticipation;
        private ObjectSet<AncestorCode> _AncestorCode;
        private ObjectSet<DynamicExercise2LicencePacket> _DynamicExercise2LicencePacket;
        private ObjectSet<aspnet_Roles> _aspnet_Roles;
        private ObjectSet<Document2LicencePacket> _Document2LicencePacket;
        private ObjectSet<LanguageDBFile> _LanguageDBFile;
        private ObjectSet<OrderNumberSeries> _OrderNumberSeries;
        private ObjectSet<OrderNumberType> _OrderNumberType;
        private ObjectSet<OrderNumberBill> _OrderNumberBill;
        private ObjectSet<AdvancePayment> _AdvancePayments;
        private ObjectSet<aspnet_UsersInRoles> _aspnet_UsersInRoles;
        private ObjectSet<vw_ExerciseList> _vw_ExerciseList;

        #endregion

        #region Constructors
    
        /// <summary>
        /// Reads the connection string entry named LiftContext from the application config. That
        /// entry must be an Entity Framework connection string with metadata and provider parts,
        /// not a plain database string, or construction fails.
        /// </summary>
        public LiftContext()
            : base("name=LiftContext", "LiftContext")
        {
        }
        /// <summary>
        /// The string may be a full entity connection string or a "name=..." reference. The
        /// container name stays fixed at "LiftContext" so the entity set names used below still
        /// resolve.
        /// </summary>
        public LiftContext(string connectionString)
            : base(connectionString, "LiftContext")
        {
        }
        /// <summary>
        /// The context runs on the given connection. Disposing the context does not dispose a
        /// connection passed in this way, so the caller keeps ownership of it.
        /// </summary>
        public LiftContext(EntityConnection connection)
            : base(connection, "LiftContext")
        {
        }

        #endregion

        #region ObjectSet Properties
    
        /// <summary>
        /// Every set property follows the same pattern: the ObjectSet is created on first read and
        /// reused afterwards. The string passed to CreateObjectSet is the entity set name in the
        /// model, not the type name. A mismatch compiles but throws only when the property is first
        /// read.
        /// </summary>
        public ObjectSet<Category> Category
        {
            get { return _Category  ?? (_Category = CreateObjectSet<Category>("Category")); } 
        }

        public ObjectSet<CLP2Exercise> CLP2Exercise
        {
            get { return _CLP2Exercise  ?? (_CLP2Exercise = CreateObjectSet<CLP2Exercise>("CLP2Exercise")); } 
        }

        public ObjectSet<ConcreteLearningPlan> ConcreteLearningPlan
        {
            get { return _ConcreteLearningPlan  ?? (_ConcreteLearningPlan = CreateObjectSet<ConcreteLearningPlan>("ConcreteLearningPlan")); } 
        }

        public ObjectSet<Course> Course
        {
            get { return _Course  ?? (_Course = CreateObjectSet<Course>("Course")); } 
        }

        public ObjectSet<CourseMember> CourseMember
        {
            get { return _CourseMember  ?? (_CourseMember = CreateObjectSet<CourseMember>("CourseMember")); } 
        }

        public ObjectSet<Exercise> Exercise
        {
            get { return _Exercise  ?? (_Exercise = CreateObjectSet<Exercise>("Exercise")); } 
        }

        public ObjectSet<ExerciseResult> ExerciseResult
        {
            get { return _ExerciseResult  ?? (_ExerciseResult = CreateObjectSet<ExerciseResult>("ExerciseResult")); } 
        }
    
        public ObjectSet<ExerciseSeverity> ExerciseSeverity
        {
            get { return _ExerciseSeverity  ?? (_ExerciseSeverity = CreateObjectSet<ExerciseSeverity>("ExerciseSeverity")); } 
        }

        public ObjectSet<Licence> Licence
        {
            get { return _Licence  ?? (_Licence = CreateObjectSet<Licence>("Licence")); } 
        }

        public ObjectSet<LicencePacket> LicencePacket
        {
            get { return _LicencePacket  ?? (_LicencePacket = CreateObjectSet<LicencePacket>("LicencePacket")); } 
        }

        public ObjectSet<UserExtension> UserExtension
        {
            get { return _UserExtension  ?? (_UserExtension = CreateObjectSet<UserExtension>("UserExtension")); } 
        }

        public ObjectSet<DeleteJob> DeleteJob
        {
            get { return _DeleteJob  ?? (_DeleteJob = CreateObjectSet<DeleteJob>("DeleteJob")); } 
        }

        public ObjectSet<HomeArea> HomeArea
        {
            get { return _HomeArea  ?? (_HomeArea = CreateObjectSet<HomeArea>("HomeArea")); } 
        }

        public ObjectSet<Document> Document
        {
            get { return _Document  ?? (_Document = CreateObjectSet<Document>("Document")); } 
        }

        public ObjectSet<OrderNumber> OrderNumber
        {
            get { return _OrderNumber  ?? (_OrderNumber = CreateObjectSet<OrderNumber>("OrderNumber")); } 
        }

        public ObjectSet<SeriesStructure> SeriesStructure
        {
            get { return _SeriesStructure  ?? (_SeriesStructure = CreateObjectSet<SeriesStructure>("SeriesStructure")); } 
        }

        public ObjectSet<Exercise2SeriesStructure> Exercise2SeriesStructure
        {
            get { return _Exercise2SeriesStructure  ?? (_Exercise2SeriesStructure = CreateObjectSet<Exercise2SeriesStructure>("Exercise2SeriesStructure")); } 
        }

        public ObjectSet<LearningPlanTemplate> LearningPlanTemplate
        {
            get { return _LearningPlanTemplate  ?? (_LearningPlanTemplate = CreateObjectSet<LearningPlanTemplate>("LearningPlanTemplate")); } 
        }

        public ObjectSet<DBChanges> DBChanges
        {
            get { return _DBChanges  ?? (_DBChanges = CreateObjectSet<DBChanges>("DBChanges")); } 
        }

        public ObjectSet<LPT2Exercise> LPT2Exercise
        {
            get { return _LPT2Exercise  ?? (_LPT2Exercise = CreateObjectSet<LPT2Exercise>("LPT2Exercise")); } 
        }

        public ObjectSet<GlobalOption> GlobalOption
        {
            get { return _GlobalOption  ?? (_GlobalOption = CreateObjectSet<GlobalOption>("GlobalOption")); } 
        }

        public ObjectSet<ExerciseResultSolution> ExerciseResultSolution
        {
            get { return _ExerciseResultSolution  ?? (_ExerciseResultSolution = CreateObjectSet<ExerciseResultSolution>("ExerciseResultSolution")); } 
        }

        public ObjectSet<LearningPlan> LearningPlan
        {
            get { return _LearningPlan  ?? (_LearningPlan = CreateObjectSet<LearningPlan>("LearningPlan")); } 
        }

         public ObjectSet<ConsumerInfo> ConsumerInfo
        {
            get { return _ConsumerInfo  ?? (_ConsumerInfo = CreateObjectSet<ConsumerInfo>("ConsumerInfo")); } 
        }

        public ObjectSet<ExerciseAffinity> ExerciseAffinity
        {
            get { return _ExerciseAffinity  ?? (_ExerciseAffinity = CreateObjectSet<ExerciseAffinity>("ExerciseAffinity")); } 
        }

        /// <summary>
        /// The vw_ sets are queried and tracked through the same ObjectSet surface as the other
        /// sets. Their set names must match the model exactly, underscore and lower-case prefix
        /// included.
        /// </summary>
        public ObjectSet<vw_LearningPlanStatus> vw_LearningPlanStatus
        {
            get { return _vw_LearningPlanStatus  ?? (_vw_LearningPlanStatus = CreateObjectSet<vw_LearningPlanStatus>("vw_LearningPlanStatus")); } 
        }

        public ObjectSet<vw_CLPStatus> vw_CLPStatus
        {
            get { return _vw_CLPStatus  ?? (_vw_CLPStatus = CreateObjectSet<vw_CLPStatus>("vw_CLPStatus")); } 
        }

        public ObjectSet<vw_LP2Exercises> vw_LP2Exercises
        {
            get { return _vw_LP2Exercises  ?? (_vw_LP2Exercises = CreateObjectSet<vw_LP2Exercises>("vw_LP2Exercises")); } 
        }

        public ObjectSet<EmailAction> EmailAction
        {
            get { return _EmailAction  ?? (_EmailAction = CreateObjectSet<EmailAction>("EmailAction")); } 
        }

        public ObjectSet<vw_UserRole> vw_UserRole
        {
            get { return _vw_UserRole  ?? (_vw_UserRole = CreateObjectSet<vw_UserRole>("vw_UserRole")); } 
        }

        public ObjectSet<vw_SupportPlanPerStudent> vw_SupportPlanPerStudent
        {
            get { return _vw_SupportPlanPerStudent  ?? (_vw_SupportPlanPerStudent = CreateObjectSet<vw_SupportPlanPerStudent>("vw_SupportPlanPerStudent")); } 
        }

        public ObjectSet<AuthorBill> AuthorBill
        {
            get { return _AuthorBill  ?? (_AuthorBill = CreateObjectSet<AuthorBill>("AuthorBill")); } 
        }

        public ObjectSet<BusinessYear> BusinessYear
        {
            get { return _BusinessYear  ?? (_BusinessYear = CreateObjectSet<BusinessYear>("BusinessYear")); } 
        }

         public ObjectSet<CodeExport> CodeExport
        {
            get { return _CodeExport  ?? (_CodeExport = CreateObjectSet<CodeExport>("CodeExport")); } 
        }

        public ObjectSet<CustomerProblem> CustomerProblem
        {
            get { return _CustomerProblem  ?? (_CustomerProblem = CreateObjectSet<CustomerProblem>("CustomerProblem")); } 
        }

        public ObjectSet<DynamicExercise> DynamicExercise
        {
            get { return _DynamicExercise  ?? (_DynamicExercise = CreateObjectSet<DynamicExercise>("DynamicExercise")); } 
        }

        public ObjectSet<ExerciseBill> ExerciseBill
        {
            get { return _ExerciseBill  ?? (_ExerciseBill = CreateObjectSet<ExerciseBill>("ExerciseBill")); } 
        }

        public ObjectSet<ExerciseSalesParticipation> ExerciseSalesParticipation
        {
            get { return _ExerciseSalesParticipation  ?? (_ExerciseSalesParticipation = CreateObjectSet<ExerciseSalesParticipation>("ExerciseSalesParticipation")); } 
        }

        public ObjectSet<AncestorCode> AncestorCode
        {
            get { return _AncestorCode  ?? (_AncestorCode = CreateObjectSet<AncestorCode>("AncestorCode")); } 
        }

        public ObjectSet<DynamicExercise2LicencePacket> DynamicExercise2LicencePacket
        {
            get { return _DynamicExercise2LicencePacket  ?? (_DynamicExercise2LicencePacket = CreateObjectSet<DynamicExercise2LicencePacket>("DynamicExercise2LicencePacket")); } 
        }
        /// <summary>
        /// The aspnet_ names are the model's entity set names and must stay spelled exactly as they
        /// are, lower-case prefix included.
        /// </summary>
        public ObjectSet<aspnet_Roles> aspnet_Roles
        {
            get { return _aspnet_Roles  ?? (_aspnet_Roles = CreateObjectSet<aspnet_Roles>("aspnet_Roles")); } 
        }
        public ObjectSet<Document2LicencePacket> Document2LicencePacket
        {
            get { return _Document2LicencePacket  ?? (_Document2LicencePacket = CreateObjectSet<Document2LicencePacket>("Document2LicencePacket")); } 
        }
        public ObjectSet<LanguageDBFile> LanguageDBFile
        {
            get { return _LanguageDBFile  ?? (_LanguageDBFile = CreateObjectSet<LanguageDBFile>("LanguageDBFile")); } 
        }
        public ObjectSet<OrderNumberSeries> OrderNumberSeries
        {
            get { return _OrderNumberSeries  ?? (_OrderNumberSeries = CreateObjectSet<OrderNumberSeries>("OrderNumberSeries")); } 
        }
        public ObjectSet<OrderNumberType> OrderNumberType
        {
            get { return _OrderNumberType  ?? (_OrderNumberType = CreateObjectSet<OrderNumberType>("OrderNumberType")); } 
        }
        public ObjectSet<OrderNumberBill> OrderNumberBill
        {
            get { return _OrderNumberBill  ?? (_OrderNumberBill = CreateObjectSet<OrderNumberBill>("OrderNumberBill")); } 
        }
        /// <summary>
        /// The entity type is AdvancePayment, but the entity set is AdvancePayments. This property
        /// and AddToAdvancePayments must both keep the plural set name, or the set will not
        /// resolve.
        /// </summary>
        public ObjectSet<AdvancePayment> AdvancePayments
        {
            // Backing field and set name are plural here while the type is singular; renaming one
            // side alone breaks the lookup at run time.
            get { return _AdvancePayments  ?? (_AdvancePayments = CreateObjectSet<AdvancePayment>("AdvancePayments")); } 
        }
        public ObjectSet<aspnet_UsersInRoles> aspnet_UsersInRoles
        {
            get { return _aspnet_UsersInRoles  ?? (_aspnet_UsersInRoles = CreateObjectSet<aspnet_UsersInRoles>("aspnet_UsersInRoles")); } 
        }
        public ObjectSet<vw_ExerciseList> vw_ExerciseList
        {
            get { return _vw_ExerciseList  ?? (_vw_ExerciseList = CreateObjectSet<vw_ExerciseList>("vw_ExerciseList")); } 
        }

        #endregion
        #region AddTo Methods
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Category EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToCategory(Category category)
        {
            // All AddTo methods call AddObject with the set name. The entity becomes Added in this
            // context and is inserted only when SaveChanges runs. Related entities reachable from
            // it that no context tracks yet are added along with it. Passing an entity that
            // another context already tracks throws instead.
            base.AddObject("Category", category);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the CLP2Exercise EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToCLP2Exercise(CLP2Exercise cLP2Exercise)
        {
            base.AddObject("CLP2Exercise", cLP2Exercise);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the ConcreteLearningPlan EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToConcreteLearningPlan(ConcreteLearningPlan concreteLearningPlan)
        {
            base.AddObject("ConcreteLearningPlan", concreteLearningPlan);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the Course EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToCourse(Course course)
        {
            base.AddObject("Course", course);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the CourseMember EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToCourseMember(CourseMember courseMember)
        {
            base.AddObject("CourseMember", courseMember);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Exercise EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToExercise(Exercise exercise)
        {
            base.AddObject("Exercise", exercise);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the ExerciseResult EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToExerciseResult(ExerciseResult exerciseResult)
        {
            base.AddObject("ExerciseResult", exerciseResult);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the ExerciseSeverity EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToExerciseSeverity(ExerciseSeverity exerciseSeverity)
        {
            base.AddObject("ExerciseSeverity", exerciseSeverity);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Licence EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToLicence(Licence licence)
        {
            base.AddObject("Licence", licence);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the LicencePacket EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToLicencePacket(LicencePacket licencePacket)
        {
            base.AddObject("LicencePacket", licencePacket);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the UserExtension EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToUserExtension(UserExtension userExtension)
        {
            base.AddObject("UserExtension", userExtension);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the DeleteJob EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDeleteJob(DeleteJob deleteJob)
        {
            base.AddObject("DeleteJob", deleteJob);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the HomeArea EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToHomeArea(HomeArea homeArea)
        {
            base.AddObject("HomeArea", homeArea);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Document EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDocument(Document document)
        {
            base.AddObject("Document", document);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the OrderNumber EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToOrderNumber(OrderNumber orderNumber)
        {
            base.AddObject("OrderNumber", orderNumber);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the SeriesStructure EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToSeriesStructure(SeriesStructure seriesStructure)
        {
            base.AddObject("SeriesStructure", seriesStructure);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the Exercise2SeriesStructure EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToExercise2SeriesStructure(Exercise2SeriesStructure exercise2SeriesStructure)
        {
            base.AddObject("Exercise2SeriesStructure", exercise2SeriesStructure);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the LearningPlanTemplate EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToLearningPlanTemplate(LearningPlanTemplate learningPlanTemplate)
        {
            base.AddObject("LearningPlanTemplate", learningPlanTemplate);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the DBChanges EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDBChanges(DBChanges dBChanges)
        {
            base.AddObject("DBChanges", dBChanges);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the LPT2Exercise EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToLPT2Exercise(LPT2Exercise lPT2Exercise)
        {
            base.AddObject("LPT2Exercise", lPT2Exercise);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the GlobalOption EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToGlobalOption(GlobalOption globalOption)
        {
            base.AddObject("GlobalOption", globalOption);
        }
        
        /// <summary>
        /// Deprecated Method for adding a new object to the ExerciseResultSolution EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToExerciseResultSolution(ExerciseResultSolution exerciseResultSolution)
        {
            base.AddObject("ExerciseResultSolution", exerciseResultSolution);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the LearningPlan EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToLearningPlan(LearningPlan learningPlan)
        {
            base.AddObject("LearningPlan", learningPlan);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the ConsumerInfo EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToConsumerInfo(ConsumerInfo consumerInfo)
        {
            base.AddObject("ConsumerInfo", consumerInfo);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the ExerciseAffinity EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToExerciseAffinity(ExerciseAffinity exerciseAffinity)
        {
            base.AddObject("ExerciseAffinity", exerciseAffinity);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the vw_LearningPlanStatus EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTovw_LearningPlanStatus(vw_LearningPlanStatus vw_LearningPlanStatus)
        {
            base.AddObject("vw_LearningPlanStatus", vw_LearningPlanStatus);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the vw_CLPStatus EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTovw_CLPStatus(vw_CLPStatus vw_CLPStatus)
        {
            base.AddObject("vw_CLPStatus", vw_CLPStatus);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the vw_LP2Exercises EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTovw_LP2Exercises(vw_LP2Exercises vw_LP2Exercises) {
            base.AddObject("vw_LP2Exercises", vw_LP2Exercises);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the EmailAction EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToEmailAction(EmailAction emailAction) {
            base.AddObject("EmailAction", emailAction);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the vw_UserRole EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTovw_UserRole(vw_UserRole vw_UserRole) {
            base.AddObject("vw_UserRole", vw_UserRole);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the vw_SupportPlanPerStudent EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTovw_SupportPlanPerStudent(vw_SupportPlanPerStudent vw_SupportPlanPerStudent) {
            base.AddObject("vw_SupportPlanPerStudent", vw_SupportPlanPerStudent);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the AuthorBill EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToAuthorBill(AuthorBill authorBill)
        {
            base.AddObject("AuthorBill", authorBill);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the BusinessYear EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToBusinessYear(BusinessYear businessYear)
        {
            base.AddObject("BusinessYear", businessYear);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the CodeExport EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToCodeExport(CodeExport codeExport)
        {
            base.AddObject("CodeExport", codeExport);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the CustomerProblem EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToCustomerProblem(CustomerProblem customerProblem)
        {
            base.AddObject("CustomerProblem", customerProblem);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the DynamicExercise EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDynamicExercise(DynamicExercise dynamicExercise)
        {
            base.AddObject("DynamicExercise", dynamicExercise);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the ExerciseBill EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToExerciseBill(ExerciseBill exerciseBill)
        {
            base.AddObject("ExerciseBill", exerciseBill);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the ExerciseSalesParticipation EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToExerciseSalesParticipation(ExerciseSalesParticipation exerciseSalesParticipation)
        {
            base.AddObject("ExerciseSalesParticipation", exerciseSalesParticipation);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the AncestorCode EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToAncestorCode(AncestorCode ancestorCode)
        {
            base.AddObject("AncestorCode", ancestorCode);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the DynamicExercise2LicencePacket EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDynamicExercise2LicencePacket(DynamicExercise2LicencePacket dynamicExercise2LicencePacket)
        {
            base.AddObject("DynamicExercise2LicencePacket", dynamicExercise2LicencePacket);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the aspnet_Roles EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToaspnet_Roles(aspnet_Roles aspnet_Roles)
        {
            // aspnet_Roles uses RoleId as its entity key, and RoleName and LoweredRoleName are
            // non-nullable. All three should be set before SaveChanges; the Createaspnet_Roles
            // factory takes them as parameters for that reason.
            base.AddObject("aspnet_Roles", aspnet_Roles);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the Document2LicencePacket EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToDocument2LicencePacket(Document2LicencePacket document2LicencePacket)
        {
            base.AddObject("Document2LicencePacket", document2LicencePacket);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the LanguageDBFile EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToLanguageDBFile(LanguageDBFile languageDBFile)
        {
            base.AddObject("LanguageDBFile", languageDBFile);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the OrderNumberSeries EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToOrderNumberSeries(OrderNumberSeries orderNumberSeries)
        {
            base.AddObject("OrderNumberSeries", orderNumberSeries);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the OrderNumberType EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToOrderNumberType(OrderNumberType orderNumberType)
        {
            base.AddObject("OrderNumberType", orderNumberType);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the OrderNumberBill EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToOrderNumberBill(OrderNumberBill orderNumberBill)
        {
            base.AddObject("OrderNumberBill", orderNumberBill);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the AdvancePayments EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToAdvancePayments(AdvancePayment advancePayment)
        {
            // Uses the plural set name AdvancePayments to match the property above. The singular
            // type name would not resolve to a set.
            base.AddObject("AdvancePayments", advancePayment);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the aspnet_UsersInRoles EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToaspnet_UsersInRoles(aspnet_UsersInRoles aspnet_UsersInRoles)
        {
            base.AddObject("aspnet_UsersInRoles", aspnet_UsersInRoles);
        }
        /// <summary>
        /// Deprecated Method for adding a new object to the vw_ExerciseList EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddTovw_ExerciseList(vw_ExerciseList vw_ExerciseList)
        {
            base.AddObject("vw_ExerciseList", vw_ExerciseList);
        }

        #endregion
    }
}
