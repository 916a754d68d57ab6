/*
 * Maps one row of the EntityDataModel's vw_ExerciseList entity onto an Entity Framework
 * EntityObject, with scalar properties that report each change to the framework's change tracking
 * and a navigation collection of related ExerciseSeverity entities. On top of those columns it
 * derives display values: a status enum in which the Corrupted flag wins, the statuses an exercise
 * may move to next, a download URL, preview and thumbnail image URLs, and '#'-separated columns
 * reformatted as a path or as lines. The URL members share a base address that must be set first
 * through InitDownloadUrls or DownloadBaseUrl, and they return null or throw while CheckURLAccess
 * finds upload data missing. The three formatted strings are built on first read and cached in
 * private fields.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using LiftServicesDB.Util;
using LiftServicesDB.Interfaces;

namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// Serializable and DataContract(IsReference = true) let the entity travel through both
    /// serializers, and IsReference keeps shared references in an object graph as one instance
    /// instead of duplicating them. EdmEntityTypeAttribute binds the class to the model entity
    /// "vw_ExerciseList" in the "EntityDataModel" namespace, which the relationship and property
    /// attributes below rely on.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="vw_ExerciseList")]
    public class vw_ExerciseList : EntityObject, IDragableFileObjects
    {
        #region Public Properties

        /// <summary>
        /// Returns the instance itself, so code that reaches values only by property name can also
        /// get at the whole entity.
        /// </summary>
        public vw_ExerciseList This { get { return this; } }

        /// <summary>
        /// Der Downloadlink zu einer Übung wird aus DownloadUrl und StoreUri instantiiert
        /// </summary>
        public String DownloadUrlAsString
        {
            // Builds the link by plain concatenation of the base URL and StoreUri, with no
            // separator added, so the base must end with whatever separator StoreUri expects.
            // Example: base "B/" and StoreUri "x.zip" give "B/x.zip".
            get
            {
                // CheckURLAccess returns true when upload data is missing, so a true result means
                // no link can be built and null is returned.
                if (CheckURLAccess())
                    return null;

                return m_strDownloadBaseUrl + StoreUri;
                }
            // Assignments are ignored; the value is always derived from DownloadBaseUrl and
            // StoreUri.
            set { }
        }

        /// <summary>
        /// Converts the stored integer Status into the Status enum, with the Corrupted flag taking
        /// priority over the stored value.
        /// </summary>
        public LiftServicesDB.Util.Status StatusToEnum
        {
            get
            {
                // Corrupted is a separate column, so an exercise reports Corrupted whatever
                // integer Status holds.
                if (this.Corrupted)
                    return LiftServicesDB.Util.Status.Corrupted;
                // Enum.GetName returns null for an integer that has no named member, and
                // Enum.Parse then throws, so an unknown stored status makes this getter and
                // AllowedStateTransitions throw.
                return (Status)Enum.Parse(typeof(Status), Enum.GetName(typeof(Status), this.Status));
            }
            set 
            { 
                //Der Status Corrupted soll, von einer vw_ExerciseList Entitätsinstanz aus, auschliesslich über die Eigenschaft Corrupted gesetzt werden
                if (value == LiftServicesDB.Util.Status.Corrupted)
                    throw new ArgumentException("Der Corrupted-Status kann nur über die Eigenschaft 'Corrupted' gesetzt werden.");
                // Assigning through Status raises the change notifications, so the new value is
                // tracked and saved like a direct write.
                this.Status = (int)value;
            }
        }

        /// <summary>
        /// Derives the statuses the exercise may move to from its current status; whether it is
        /// tied to licence packets or is dynamic narrows the choice for Approved and
        /// EditorialCheck.
        /// </summary>
        public List<Status> AllowedStateTransitions
        {
            get
            {
                // Starts as null so that statuses without a case fall through to the empty list
                // built after the switch.
                List<Status> lstAllowedStateTransitions = null;
                // Reading StatusToEnum means a Corrupted flag selects the Corrupted case even when
                // the stored Status is Approved.
                switch (this.StatusToEnum)
                {
                    // The two tests are exact opposites, so one branch always runs. Example: no
                    // RelatedLicencePackets and no DynamicExerciseId give Feedback and
                    // EditorialCheck; a DynamicExerciseId of 5 or packets "#P1#" leave only
                    // EditorialCheck.
                    case LiftServicesDB.Util.Status.Approved:
                        if(String.IsNullOrEmpty(RelatedLicencePackets) && !DynamicExerciseId.HasValue)
                            lstAllowedStateTransitions = new List<Status>() { LiftServicesDB.Util.Status.Feedback, LiftServicesDB.Util.Status.EditorialCheck };
                        else if(DynamicExerciseId.HasValue || !String.IsNullOrEmpty(RelatedLicencePackets))
                            lstAllowedStateTransitions = new List<Status>() { LiftServicesDB.Util.Status.EditorialCheck };
                        break;
                    case LiftServicesDB.Util.Status.Changed:
                        lstAllowedStateTransitions = new List<Status>() { LiftServicesDB.Util.Status.Feedback, LiftServicesDB.Util.Status.EditorialCheck, LiftServicesDB.Util.Status.Approved };
                        break;
                    // A corrupted exercise can move nowhere through this list; the flag has to be
                    // cleared through Corrupted.
                    case LiftServicesDB.Util.Status.Corrupted:
                        lstAllowedStateTransitions = new List<Status>();
                        break;
                    // Same split as for Approved: a free exercise may go to Approved or Feedback,
                    // one with packets or a dynamic id only to Approved.
                    case LiftServicesDB.Util.Status.EditorialCheck:
                        if (String.IsNullOrEmpty(RelatedLicencePackets) && !DynamicExerciseId.HasValue)
                            lstAllowedStateTransitions = new List<Status>() { LiftServicesDB.Util.Status.Approved, LiftServicesDB.Util.Status.Feedback };
                        else if (DynamicExerciseId.HasValue || !String.IsNullOrEmpty(RelatedLicencePackets))
                            lstAllowedStateTransitions = new List<Status>() { LiftServicesDB.Util.Status.Approved };
                        break;
                    case LiftServicesDB.Util.Status.Feedback:
                        lstAllowedStateTransitions = new List<Status>() { LiftServicesDB.Util.Status.EditorialCheck, LiftServicesDB.Util.Status.Approved };
                        break;
                    case LiftServicesDB.Util.Status.New:
                        lstAllowedStateTransitions = new List<Status>() { LiftServicesDB.Util.Status.EditorialCheck, LiftServicesDB.Util.Status.Feedback, LiftServicesDB.Util.Status.Approved };
                        break;
                    default:
                        break;
                }
                // Guarantees the result is never null, so callers can iterate or test Contains
                // without a null check; each call returns a fresh list.
                if (lstAllowedStateTransitions == null)
                {
                    lstAllowedStateTransitions = new List<Status>();
                }
                return lstAllowedStateTransitions;
                
            }
        }

        /// <summary>
        /// Selects one of two format strings and passes it to GetPreviewImageArray, which fills the
        /// placeholders. Dynamic exercises use the dynamic exercise type name and ".png"; others
        /// use the file GUID, a four-digit image number and ".jpg". Example for image 3: base +
        /// GUID + "_0003.jpg".
        /// </summary>
        public string[] PreviewImageUrlAsStringArray
        {
            get
            {
                return GetPreviewImageArray(DynamicExerciseId.HasValue ? "{0}DynamicImages\\{1}{2}" : "{0}{1}_{2}{3}");
            }
        }

        /// <summary>
        /// Same as PreviewImageUrlAsStringArray but with thumbnail formats. Example for image 2 of
        /// a normal exercise: base + GUID + "_thumb_0002.jpg"; for a dynamic one: base +
        /// "DynamicImages\" + type name + "Thumb.png".
        /// </summary>
        public string[] PreviewThumbUrlAsStringArray
        {
            get
            {
                return GetPreviewImageArray(DynamicExerciseId.HasValue ? "{0}DynamicImages\\{1}Thumb{2}" : "{0}{1}_thumb_{2}{3}");
            }
        }

        /// <summary>
        /// Maps the stored integer DynamicExerciseType onto the transfer enum, with Undefinied for
        /// non-dynamic exercises.
        /// </summary>
        public TransferFormat.LicenceExport.DynamicExerciseType DynamicExerciseTypeAsEnum
        {
            get
            {

                // The test is on DynamicExerciseId, but the value read is DynamicExerciseType, so
                // DynamicExerciseType.Value throws InvalidOperationException if the id is set
                // while the type is null; GetPreviewImageArray checks the type before it gets
                // here.
                if (DynamicExerciseId.HasValue)
                {
                    // The cast does not validate, so an integer with no enum member passes through
                    // as that raw number.
                    return (TransferFormat.LicenceExport.DynamicExerciseType)DynamicExerciseType.Value;
                }
                else
                {
                    return TransferFormat.LicenceExport.DynamicExerciseType.Undefinied;
                }
            }
        }
        /// <summary>
        /// Turns CategoryPath, stored as '#'-separated segments, into a '/'-separated path in
        /// reverse segment order. Example: "A#B#C" becomes "C/B/A".
        /// </summary>
        public string CategoryPathFormatted { 
            get {
                    // A null field means not yet computed; after the first read the result is
                    // cached and is not rebuilt when CategoryPath changes later.
                    if (m_strCategoryPathFormatted == null)
                    {
                        // Set to empty before parsing so a null or empty CategoryPath is cached as
                        // "" and not parsed again.
                        m_strCategoryPathFormatted = "";
                        if (!String.IsNullOrEmpty(this.CategoryPath))
                        {
                            //Zerlegt den Pfad an '#', ordnet die Struktur und entfernt führende und folgende '#'(falls noch nicht entfernt) sowie whitespaces
                            string[] astrCategories = this.CategoryPath.Split('#'); 
                            // Walks the segments from last to first, which reverses the stored
                            // order.
                            for (int i = astrCategories.Length - 1; i >= 0; i--)
                            {
                                String strCategory = astrCategories[i].Trim(new char[]{'#'}).Trim();
                                // The separator is only added once the result is non-empty, so
                                // empty segments at the end of the string are absorbed while
                                // nothing has been written yet; an empty segment after that still
                                // adds an empty part.
                                if(m_strCategoryPathFormatted.Length>0)
                                    //Format innerhalb einer strCategory beachten!
                                    m_strCategoryPathFormatted = string.Format("{0}/{1}", m_strCategoryPathFormatted, strCategory);
                                else
                                    m_strCategoryPathFormatted = strCategory;
                            }
                        }
                        return m_strCategoryPathFormatted;
                    }
                    else
                        return m_strCategoryPathFormatted;
                }

            
        }


        /// <summary>
        /// Turns the '#'-separated RelatedLicencePackets into one packet per line, in reverse
        /// order, skipping empty segments. Built once and cached in
        /// m_strRelatedLicencePacketsFormatted.
        /// </summary>
        public string RelatedLicencePacketsFormatted
        {
            get
            {
                // null marks the value as not computed; later changes to RelatedLicencePackets are
                // not reflected once it is cached.
                if (m_strRelatedLicencePacketsFormatted == null)
                {
                    m_strRelatedLicencePacketsFormatted = "";
                    if (!String.IsNullOrEmpty(this.RelatedLicencePackets))
                    {
                        string[] astrCategories = this.RelatedLicencePackets.Split('#');
                        StringBuilder sbRelatedLicencePackets = new StringBuilder();
                        // Iterates from the last segment to the first, so "P1#P2" yields "P2", a
                        // line break, then "P1".
                        for (int i = astrCategories.Length - 1; i >= 0; i--)
                        {
                            String strPacket = astrCategories[i].Trim(new char[] { '#' }).Trim();
                            if (strPacket.Length > 0)
                            {
                                // Only the segment at index 0 is appended without a line break.
                                // When that segment is empty, as with "#P1#P2", it is skipped and
                                // the text ends with the line break written after "P1".
                                if (i > 0)
                                {
                                    sbRelatedLicencePackets.AppendLine(strPacket);
                                }
                                else
                                {
                                    sbRelatedLicencePackets.Append(strPacket);
                                }
                            }
                        }
                        // Stores the joined text; a string of only '#' and spaces yields "".
                        m_strRelatedLicencePacketsFormatted = sbRelatedLicencePackets.ToString();
                        
                    }
                }
                return m_strRelatedLicencePacketsFormatted;
            }
        }


        /// <summary>
        /// Same parsing as RelatedLicencePacketsFormatted, applied to RelatedSeriesStructures and
        /// cached in m_strRelatedSeriesStructuresFormatted.
        /// </summary>
        public string RelatedSeriesStructuresFormatted
        {
            get
            {
                if (m_strRelatedSeriesStructuresFormatted == null)
                {
                    m_strRelatedSeriesStructuresFormatted = "";
                    if (!String.IsNullOrEmpty(this.RelatedSeriesStructures))
                    {
                        string[] astrCategories = this.RelatedSeriesStructures.Split('#');
                        StringBuilder sbRelatedSeriesStructures = new StringBuilder();
                        for (int i = astrCategories.Length - 1; i >= 0; i--)
                        {
                            String strPacket = astrCategories[i].Trim(new char[] { '#' }).Trim();
                            if (strPacket.Length > 0)
                            {
                                if (i > 0)
                                {
                                    sbRelatedSeriesStructures.AppendLine(strPacket);
                                }
                                else
                                {
                                    sbRelatedSeriesStructures.Append(strPacket);
                                }
                            }
                        }
                        m_strRelatedSeriesStructuresFormatted = sbRelatedSeriesStructures.ToString();

                    }
                }
                return m_strRelatedSeriesStructuresFormatted;
            }
        }

        /// <summary>
        /// Marked DataMember so the base address set on the server is serialized with the entity
        /// and the URL properties keep working after deserialization.
        /// </summary>
        [DataMember]
        public string DownloadBaseUrl
        {
            get { return m_strDownloadBaseUrl; }
            set { m_strDownloadBaseUrl = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Sets the base address used by DownloadUrlAsString and the preview arrays and returns the
        /// same instance, so the call can be chained in an expression. Throws before storing
        /// anything when the upload data is incomplete.
        /// </summary>
        public vw_ExerciseList InitDownloadUrls(string strDownloadUrl)
        {
            if(CheckURLAccess())
                throw new Exception("Die Übung wurde nicht korrekt hochgeladen! Vorschaubilder können nicht angezeigt werden");

            this.m_strDownloadBaseUrl = strDownloadUrl;

            return this;
        }
        /// <summary>
        /// Returns true when URLs cannot be built: no or non-positive TotalExercises, no
        /// FileIdentifier, the Corrupted flag set, or a null OriFileExtension. Example:
        /// TotalExercises 0 gives true even with a FileIdentifier present.
        /// </summary>
        private bool CheckURLAccess()
        {
            // Checks run left to right and stop at the first true one, so TotalExercises <= 0 is
            // only evaluated when it has a value.
            return !TotalExercises.HasValue || TotalExercises <= 0 || !FileIdentifier.HasValue || Corrupted || OriFileExtension == null;
        }
        #endregion

        #region Privating Properties
        /// <summary>
        /// Fills a format string with the base URL and per-exercise values; the placeholders
        /// expected depend on whether DynamicExerciseId is set, which is why both callers choose
        /// the format with the same test.
        /// </summary>
        private String[] GetPreviewImageArray(String strFormat)
        {
            // Also guarantees TotalExercises and FileIdentifier have values for the code below.
            if (CheckURLAccess())
                return null;
            if (DynamicExerciseId.HasValue)
            {
                // A dynamic exercise with no DynamicExerciseType returns null, which also keeps
                // DynamicExerciseTypeAsEnum from reading a null value.
                if (DynamicExerciseType.HasValue)
                {
                    // The array has TotalExercises slots but only slot 0 is filled; with
                    // TotalExercises 3 the result is [url, null, null].
                    String[] astrDynamicExercisePreview = new String[TotalExercises.Value];           
                    // The enum value is formatted by name, so the path is the base,
                    // "DynamicImages\", the type name and ".png".
                    astrDynamicExercisePreview[0] = string.Format(strFormat, this.m_strDownloadBaseUrl, DynamicExerciseTypeAsEnum, vw_ExerciseList.DYN_IMAGE_EXTENSION);
                 
                    return astrDynamicExercisePreview;
                }
                else
                    return null;                
            }
            else
            {
                // One slot per image, numbered from 1; TotalExercises 3 gives images 0001 to 0003
                // at indexes 0 to 2.
                String[] astrPreviewStringArray = new String[(int)TotalExercises];
                for (int i = 1; i <= TotalExercises; i++)
                {
                    // FileIdentifier formats as the GUID text, and IMAGE_NUMBER_FORMAT pads the
                    // image number to four digits.
                    astrPreviewStringArray[i - 1] = string.Format(strFormat, this.m_strDownloadBaseUrl, FileIdentifier.ToString(), i.ToString(vw_ExerciseList.IMAGE_NUMBER_FORMAT), vw_ExerciseList.IMAGE_EXTENSION);
                }
                return astrPreviewStringArray;
            }
        }
        #endregion

        #region Factory Method

        /// <summary>
        /// Create a new vw_ExerciseList object.
        /// </summary>
        /// <param name="exerciseId">Initial value of the ExerciseId property.</param>
        /// <param name="editedDate">Initial value of the EditedDate property.</param>
        /// <param name="editedUser">Initial value of the EditedUser property.</param>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="corrupted">Initial value of the Corrupted property.</param>
        /// <param name="status">Initial value of the Status property.</param>
        public static vw_ExerciseList Createvw_ExerciseList(int exerciseId, global::System.DateTime editedDate, global::System.String editedUser, int id, bool corrupted, int status)
        {
            // Sets only the non-nullable columns; each assignment goes through the property
            // setters and so raises change notifications.
            vw_ExerciseList vw_exerciseList = new vw_ExerciseList();
            vw_exerciseList.ExerciseId = exerciseId;
            vw_exerciseList.EditedDate = editedDate;
            vw_exerciseList.EditedUser = editedUser;
            vw_exerciseList.Id = id;
            vw_exerciseList.Corrupted = corrupted;
            vw_exerciseList.Status = status;
            return vw_exerciseList;
        }
        #endregion

        #region Primitive Properties

        /// <summary>
        /// Each scalar property below follows one pattern: ReportPropertyChanging before and
        /// ReportPropertyChanged after the write, so the framework's change tracking records the
        /// old and new value. Skipping either call would leave changes unnoticed on save.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable=false)]
        [DataMemberAttribute()]
        public int ExerciseId
        {
            get
            {
                return this._ExerciseId;
            }
            set
            {
                this.ReportPropertyChanging("ExerciseId");
                this._ExerciseId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ExerciseId");
            }
        }
        private int _ExerciseId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> DynamicExerciseId
        {
            get
            {
                return this._DynamicExerciseId;
            }
            set
            {
                this.ReportPropertyChanging("DynamicExerciseId");
                this._DynamicExerciseId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DynamicExerciseId");
            }
        }
        private global::System.Nullable<int> _DynamicExerciseId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> CategoryLevel1Id
        {
            get
            {
                return this._CategoryLevel1Id;
            }
            set
            {
                this.ReportPropertyChanging("CategoryLevel1Id");
                this._CategoryLevel1Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CategoryLevel1Id");
            }
        }
        private global::System.Nullable<int> _CategoryLevel1Id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> CategoryLevel2Id
        {
            get
            {
                return this._CategoryLevel2Id;
            }
            set
            {
                this.ReportPropertyChanging("CategoryLevel2Id");
                this._CategoryLevel2Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CategoryLevel2Id");
            }
        }
        private global::System.Nullable<int> _CategoryLevel2Id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> CategoryLevel3Id
        {
            get
            {
                return this._CategoryLevel3Id;
            }
            set
            {
                this.ReportPropertyChanging("CategoryLevel3Id");
                this._CategoryLevel3Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CategoryLevel3Id");
            }
        }
        private global::System.Nullable<int> _CategoryLevel3Id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                // For strings, the second argument of SetValidValue states whether null is
                // allowed; true here lets Name be null.
                this._Name = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this.ReportPropertyChanging("Description");
                this._Description = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> CategoryId
        {
            get
            {
                return this._CategoryId;
            }
            set
            {
                this.ReportPropertyChanging("CategoryId");
                this._CategoryId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CategoryId");
            }
        }
        private global::System.Nullable<int> _CategoryId;
    
        /// <summary>
        /// Holds packet names separated by '#'; AllowedStateTransitions treats any non-empty value
        /// as tied to packets, and RelatedLicencePacketsFormatted turns it into lines.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String RelatedLicencePackets
        {
            get
            {
                return this._RelatedLicencePackets;
            }
            set
            {
                this.ReportPropertyChanging("RelatedLicencePackets");
                this._RelatedLicencePackets = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("RelatedLicencePackets");
            }
        }
        private global::System.String _RelatedLicencePackets;
    
        /// <summary>
        /// '#'-separated like RelatedLicencePackets and formatted the same way by
        /// RelatedSeriesStructuresFormatted.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String RelatedSeriesStructures
        {
            get
            {
                return this._RelatedSeriesStructures;
            }
            set
            {
                this.ReportPropertyChanging("RelatedSeriesStructures");
                this._RelatedSeriesStructures = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("RelatedSeriesStructures");
            }
        }
        private global::System.String _RelatedSeriesStructures;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<decimal> AuthorPrePay
        {
            get
            {
                return this._AuthorPrePay;
            }
            set
            {
                this.ReportPropertyChanging("AuthorPrePay");
                this._AuthorPrePay = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("AuthorPrePay");
            }
        }
        private global::System.Nullable<decimal> _AuthorPrePay;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CreatedByAuthorFriendlyName
        {
            get
            {
                return this._CreatedByAuthorFriendlyName;
            }
            set
            {
                this.ReportPropertyChanging("CreatedByAuthorFriendlyName");
                this._CreatedByAuthorFriendlyName = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("CreatedByAuthorFriendlyName");
            }
        }
        private global::System.String _CreatedByAuthorFriendlyName;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime EditedDate
        {
            get
            {
                return this._EditedDate;
            }
            set
            {
                this.ReportPropertyChanging("EditedDate");
                this._EditedDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("EditedDate");
            }
        }
        private global::System.DateTime _EditedDate;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String EditedUser
        {
            get
            {
                return this._EditedUser;
            }
            set
            {
                this.ReportPropertyChanging("EditedUser");
                // false makes SetValidValue reject null, so assigning null to EditedUser throws a
                // ConstraintException, matching IsNullable=false.
                this._EditedUser = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("EditedUser");
            }
        }
        private global::System.String _EditedUser;
    
        /// <summary>
        /// Id is the entity key, so the setter reports a change only when the value actually
        /// differs; rewriting the same key raises no notifications.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if (this._Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private int _Id;
    
        /// <summary>
        /// Overrides Status in StatusToEnum and blocks all URL members through CheckURLAccess; it
        /// is the only way to mark an exercise Corrupted.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool Corrupted
        {
            get
            {
                return this._Corrupted;
            }
            set
            {
                this.ReportPropertyChanging("Corrupted");
                this._Corrupted = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Corrupted");
            }
        }
        private bool _Corrupted;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> CreatedByAuthorId
        {
            get
            {
                return this._CreatedByAuthorId;
            }
            set
            {
                this.ReportPropertyChanging("CreatedByAuthorId");
                this._CreatedByAuthorId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreatedByAuthorId");
            }
        }
        private global::System.Nullable<int> _CreatedByAuthorId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> CreatedByTutorId
        {
            get
            {
                return this._CreatedByTutorId;
            }
            set
            {
                this.ReportPropertyChanging("CreatedByTutorId");
                this._CreatedByTutorId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreatedByTutorId");
            }
        }
        private global::System.Nullable<int> _CreatedByTutorId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String StoreUri
        {
            get
            {
                return this._StoreUri;
            }
            set
            {
                this.ReportPropertyChanging("StoreUri");
                this._StoreUri = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("StoreUri");
            }
        }
        private global::System.String _StoreUri;
    
        /// <summary>
        /// Stored as an integer; read and write it through StatusToEnum to get the enum and the
        /// Corrupted rules.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this.ReportPropertyChanging("Status");
                this._Status = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Status");
            }
        }
        private int _Status;
    
        /// <summary>
        /// Gives the number of preview images and the length of the preview arrays; null or a value
        /// of zero or less makes CheckURLAccess block the URL members.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> TotalExercises
        {
            get
            {
                return this._TotalExercises;
            }
            set
            {
                this.ReportPropertyChanging("TotalExercises");
                this._TotalExercises = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TotalExercises");
            }
        }
        private global::System.Nullable<int> _TotalExercises;
    
        /// <summary>
        /// Its text forms the file name part of normal preview and thumbnail URLs; null blocks the
        /// URL members.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Guid> FileIdentifier
        {
            get
            {
                return this._FileIdentifier;
            }
            set
            {
                this.ReportPropertyChanging("FileIdentifier");
                this._FileIdentifier = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("FileIdentifier");
            }
        }
        private global::System.Nullable<global::System.Guid> _FileIdentifier;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String OriFileExtension
        {
            get
            {
                return this._OriFileExtension;
            }
            set
            {
                this.ReportPropertyChanging("OriFileExtension");
                this._OriFileExtension = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("OriFileExtension");
            }
        }
        private global::System.String _OriFileExtension;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String OriFilename
        {
            get
            {
                return this._OriFilename;
            }
            set
            {
                this.ReportPropertyChanging("OriFilename");
                this._OriFilename = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("OriFilename");
            }
        }
        private global::System.String _OriFilename;
    
        /// <summary>
        /// Raw '#'-separated category segments; CategoryPathFormatted caches a reversed,
        /// '/'-separated form of it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CategoryPath
        {
            get
            {
                return this._CategoryPath;
            }
            set
            {
                this.ReportPropertyChanging("CategoryPath");
                this._CategoryPath = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("CategoryPath");
            }
        }
        private global::System.String _CategoryPath;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Comment
        {
            get
            {
                return this._Comment;
            }
            set
            {
                this.ReportPropertyChanging("Comment");
                this._Comment = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Comment");
            }
        }
        private global::System.String _Comment;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> CreatedDateExerciseAffinity
        {
            get
            {
                return this._CreatedDateExerciseAffinity;
            }
            set
            {
                this.ReportPropertyChanging("CreatedDateExerciseAffinity");
                this._CreatedDateExerciseAffinity = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreatedDateExerciseAffinity");
            }
        }
        private global::System.Nullable<global::System.DateTime> _CreatedDateExerciseAffinity;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> CreatedDate
        {
            get
            {
                return this._CreatedDate;
            }
            set
            {
                this.ReportPropertyChanging("CreatedDate");
                this._CreatedDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreatedDate");
            }
        }
        private global::System.Nullable<global::System.DateTime> _CreatedDate;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CreatedUser
        {
            get
            {
                return this._CreatedUser;
            }
            set
            {
                this.ReportPropertyChanging("CreatedUser");
                this._CreatedUser = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("CreatedUser");
            }
        }
        private global::System.String _CreatedUser;
    
        /// <summary>
        /// Integer form of the dynamic exercise type; DynamicExerciseTypeAsEnum casts it, and
        /// dynamic preview URLs need it to be set.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> DynamicExerciseType
        {
            get
            {
                return this._DynamicExerciseType;
            }
            set
            {
                this.ReportPropertyChanging("DynamicExerciseType");
                this._DynamicExerciseType = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DynamicExerciseType");
            }
        }
        private global::System.Nullable<int> _DynamicExerciseType;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<bool> TutorEvaluation
        {
            get
            {
                return this._TutorEvaluation;
            }
            set
            {
                this.ReportPropertyChanging("TutorEvaluation");
                this._TutorEvaluation = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TutorEvaluation");
            }
        }
        private global::System.Nullable<bool> _TutorEvaluation;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Included in DataContract serialization but excluded from XML and SOAP serialization by
        /// SoapIgnore and XmlIgnore.
        /// </summary>
        [DataMemberAttribute()]
        [SoapIgnore()]
        [XmlIgnore()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "vw_ExerciseListExerciseSeverity", "ExerciseSeverity")]
        public EntityCollection<ExerciseSeverity> ExerciseSeverityList
        {
            get
            {
                // The collection comes from the entity's RelationshipManager under the
                // relationship name and target role given in the attribute above; both strings
                // must match the model.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ExerciseSeverity>("EntityDataModel.vw_ExerciseListExerciseSeverity", "ExerciseSeverity");
            }
            set
            {
                // Assigning null is ignored; a non-null collection is handed to
                // InitializeRelatedCollection to attach it.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ExerciseSeverity>("EntityDataModel.vw_ExerciseListExerciseSeverity", "ExerciseSeverity", value);
                }
            }
        }

        #endregion

        #region Protected Fields

        /// <summary>
        /// Extension appended to dynamic preview and thumbnail URLs.
        /// </summary>
        public const string DYN_IMAGE_EXTENSION = ".png";
        /// <summary>
        /// Extension appended to numbered preview and thumbnail URLs of normal exercises.
        /// </summary>
        public const string IMAGE_EXTENSION = ".jpg";
        /// <summary>
        /// Pads image numbers to at least four digits: 7 becomes "0007", while 12345 stays "12345".
        /// </summary>
        public const string IMAGE_NUMBER_FORMAT = "0000";
        /// <summary>
        /// Base address prefixed to every URL; set by InitDownloadUrls or DownloadBaseUrl and null
        /// until then.
        /// </summary>
        private string m_strDownloadBaseUrl;
        /// <summary>
        /// Caches for the three formatted properties; null means not yet computed, and "" is a
        /// computed empty result.
        /// </summary>
        private string m_strCategoryPathFormatted;
        private string m_strRelatedLicencePacketsFormatted;
        private string m_strRelatedSeriesStructuresFormatted;
        #endregion
    }

}
