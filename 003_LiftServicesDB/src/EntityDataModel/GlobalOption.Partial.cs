/*
 * Maps a key/value settings row as an Entity Framework entity: each option has a non-null Key and
 * may carry a string, a number and a flag, plus audit fields. The parameterless constructor runs
 * SetDefaults, so every instance built with it starts with Id -1, both dates at the current local
 * time and empty user names. The factory methods then overwrite whatever they receive. Setters
 * report changes to the object context and validate through StructuralObject.SetValidValue, which
 * throws for null on the non-nullable strings.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data.Objects.DataClasses;
using TransferFormat;

namespace LiftServicesDB.EntityDataModel
{
    [Serializable()]
    [DataContract(IsReference=true)]
    [System.Data.Objects.DataClasses.EdmEntityType(NamespaceName="EntityDataModel", Name="GlobalOption")]
    public class GlobalOption : System.Data.Objects.DataClasses.EntityObject
    {
        #region Field backing properties
        private int _Id;
        private string _Key;
        private string _StringValue;
        private Nullable<int> _NumValue;
        private Nullable<bool> _Flag;
        private System.DateTime _CreatedDate;
        private string _CreatedUser;
        private System.DateTime _EditedDate;
        private string _EditedUser;

        #endregion

        #region Constructors
        /// <summary>
        /// Running SetDefaults here means a fresh option already meets the non-null rule for
        /// CreatedUser and EditedUser, though Key stays null until it is assigned.
        /// </summary>
        public GlobalOption()
        {
            this.SetDefaults();
        }
        #endregion

        #region Factory Method
        
        /// <summary>
        /// Create a new GlobalOption object.
        /// </summary>
        public static GlobalOption CreateNew(string strKey, string strStringValue, int iNumValue, bool bFlag, string strCreatedBy)
        {
            // The object initializer runs after the constructor, so these values replace the
            // defaults while Id stays -1. A null strKey or strCreatedBy throws from property
            // validation. DateTime.Now is read twice, so CreatedDate and EditedDate can differ by
            // a few ticks.
            GlobalOption oGlobalOption = new GlobalOption()
            {
                Key = strKey,
                StringValue = strStringValue,
                NumValue = iNumValue,
                Flag = bFlag,
                CreatedDate = DateTime.Now,
                CreatedUser = strCreatedBy,
                EditedDate = DateTime.Now,
                EditedUser = strCreatedBy
            };
            return oGlobalOption;
        }

        /// <summary>
        /// Public, so callers can also reset an existing option; it resets Id and the audit fields
        /// but leaves Key, StringValue, NumValue and Flag unchanged.
        /// </summary>
        public void SetDefaults()
        {
            // Id is 0 in a new instance, so this assignment passes the setter's inequality check
            // and raises change notifications.
            Id = -1;           
            CreatedDate = DateTime.Now;
            EditedDate = DateTime.Now;
            CreatedUser = "";
            EditedUser = "";
        }

        /// <summary>
        /// Create a new GlobalOption object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="key">Initial value of the Key property.</param>
        /// <param name="createdDate">Initial value of the CreatedDate property.</param>
        /// <param name="createdUser">Initial value of the CreatedUser property.</param>
        /// <param name="editedDate">Initial value of the EditedDate property.</param>
        /// <param name="editedUser">Initial value of the EditedUser property.</param>
        public static GlobalOption CreateGlobalOption(int id, string key, System.DateTime createdDate, string createdUser, System.DateTime editedDate, string editedUser)
        {
            // Built through the parameterless constructor first, so each argument then overwrites
            // a default; StringValue, NumValue and Flag stay null.
            GlobalOption globalOption = new GlobalOption();
            // Example: id 0 differs from the default -1, so the setter stores and reports it; id
            // -1 is skipped as unchanged.
            globalOption.Id = id;
            globalOption.Key = key;
            globalOption.CreatedDate = createdDate;
            globalOption.CreatedUser = createdUser;
            globalOption.EditedDate = editedDate;
            globalOption.EditedUser = editedUser;
            return globalOption;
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
                // Only the key setter skips notification when the value is unchanged.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Key
        {
            get
            {
                return _Key;
            }
            set
            {
                ReportPropertyChanging("Key");
                _Key = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Key");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string StringValue
        {
            get
            {
                return _StringValue;
            }
            set
            {
                ReportPropertyChanging("StringValue");
                // The true argument lets StringValue hold null, unlike Key and the user fields.
                _StringValue = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("StringValue");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> NumValue
        {
            get
            {
                return _NumValue;
            }
            set
            {
                ReportPropertyChanging("NumValue");
                // Null means no number is stored; CreateNew always supplies one because its
                // parameter is a plain int.
                _NumValue = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NumValue");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<bool> Flag
        {
            get
            {
                return _Flag;
            }
            set
            {
                ReportPropertyChanging("Flag");
                _Flag = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Flag");
            }
        }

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
                ReportPropertyChanging("CreatedDate");
                _CreatedDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedDate");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string CreatedUser
        {
            get
            {
                return _CreatedUser;
            }
            set
            {
                ReportPropertyChanging("CreatedUser");
                _CreatedUser = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CreatedUser");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string EditedUser
        {
            get
            {
                return _EditedUser;
            }
            set
            {
                ReportPropertyChanging("EditedUser");
                _EditedUser = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("EditedUser");
            }
        }

        #endregion

       
    }
}
