using System.Data.Objects.DataClasses;
using LiftServicesDB.Interfaces;
namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="DynamicExercise2LicencePacket")]
    [global::System.Serializable()]
    public partial class DynamicExercise2LicencePacket : global::System.Data.Objects.DataClasses.EntityObject, IReferenceCloser
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new DynamicExercise2LicencePacket object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="licencePacketId">Initial value of the LicencePacketId property.</param>
        /// <param name="dynamicExerciseId">Initial value of the DynamicExerciseId property.</param>
        public static DynamicExercise2LicencePacket CreateDynamicExercise2LicencePacket(global::System.Int32 id, global::System.Int32 licencePacketId, global::System.Int32 dynamicExerciseId)
        {
            DynamicExercise2LicencePacket dynamicExercise2LicencePacket = new DynamicExercise2LicencePacket();
            dynamicExercise2LicencePacket.Id = id;
            dynamicExercise2LicencePacket.LicencePacketId = licencePacketId;
            dynamicExercise2LicencePacket.DynamicExerciseId = dynamicExerciseId;
            return dynamicExercise2LicencePacket;
        }

        #endregion
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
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
                    _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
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
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 LicencePacketId
        {
            get
            {
                return _LicencePacketId;
            }
            set
            {
                OnLicencePacketIdChanging(value);
                ReportPropertyChanging("LicencePacketId");
                _LicencePacketId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LicencePacketId");
                OnLicencePacketIdChanged();
            }
        }
        private global::System.Int32 _LicencePacketId;
        partial void OnLicencePacketIdChanging(global::System.Int32 value);
        partial void OnLicencePacketIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 DynamicExerciseId
        {
            get
            {
                return _DynamicExerciseId;
            }
            set
            {
                OnDynamicExerciseIdChanging(value);
                ReportPropertyChanging("DynamicExerciseId");
                _DynamicExerciseId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DynamicExerciseId");
                OnDynamicExerciseIdChanged();
            }
        }
        private global::System.Int32 _DynamicExerciseId;
        partial void OnDynamicExerciseIdChanging(global::System.Int32 value);
        partial void OnDynamicExerciseIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Int32> HomeAreaId
        {
            get
            {
                return _HomeAreaId;
            }
            set
            {
                OnHomeAreaIdChanging(value);
                ReportPropertyChanging("HomeAreaId");
                _HomeAreaId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("HomeAreaId");
                OnHomeAreaIdChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _HomeAreaId;
        partial void OnHomeAreaIdChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnHomeAreaIdChanged();

        #endregion


        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_DynamicExercise2LicencePacket_LicencePacket", "LicencePacket")]
        public global::LiftServicesDB.EntityDataModel.LicencePacket LicencePacket
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.LicencePacket>("EntityDataModel.FK_DynamicExercise2LicencePacket_LicencePacket", "LicencePacket").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.LicencePacket>("EntityDataModel.FK_DynamicExercise2LicencePacket_LicencePacket", "LicencePacket").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::LiftServicesDB.EntityDataModel.LicencePacket> LicencePacketReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.LicencePacket>("EntityDataModel.FK_DynamicExercise2LicencePacket_LicencePacket", "LicencePacket");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.LicencePacket>("EntityDataModel.FK_DynamicExercise2LicencePacket_LicencePacket", "LicencePacket", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_DynamicExercise2LicencePacket_DynamicExercise", "DynamicExercise")]
        public global::LiftServicesDB.EntityDataModel.DynamicExercise DynamicExercise
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.DynamicExercise>("EntityDataModel.FK_DynamicExercise2LicencePacket_DynamicExercise", "DynamicExercise").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.DynamicExercise>("EntityDataModel.FK_DynamicExercise2LicencePacket_DynamicExercise", "DynamicExercise").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::LiftServicesDB.EntityDataModel.DynamicExercise> DynamicExerciseReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.DynamicExercise>("EntityDataModel.FK_DynamicExercise2LicencePacket_DynamicExercise", "DynamicExercise");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.DynamicExercise>("EntityDataModel.FK_DynamicExercise2LicencePacket_DynamicExercise", "DynamicExercise", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_DynamicExercise2LicencePacket_HomeArea", "HomeArea")]
        public global::LiftServicesDB.EntityDataModel.HomeArea HomeArea
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.HomeArea>("EntityDataModel.FK_DynamicExercise2LicencePacket_HomeArea", "HomeArea").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.HomeArea>("EntityDataModel.FK_DynamicExercise2LicencePacket_HomeArea", "HomeArea").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::LiftServicesDB.EntityDataModel.HomeArea> HomeAreaReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.HomeArea>("EntityDataModel.FK_DynamicExercise2LicencePacket_HomeArea", "HomeArea");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.HomeArea>("EntityDataModel.FK_DynamicExercise2LicencePacket_HomeArea", "HomeArea", value);
                }
            }
        }

        #endregion
        /// <summary>
        /// Several objects are directly attached as references. Prepare them to be
        /// sent over WCF.
        /// </summary>
        public void ObjToRef()
        {
            if (this.LicencePacket != null)
            {
                EntityReference<LicencePacket> reference = new EntityReference<LicencePacket>();
                this.LicencePacketId = this.LicencePacket.Id;
                reference.EntityKey = this.LicencePacket.EntityKey;
                this.LicencePacket = null;
                this.LicencePacketReference = reference;
            }
            if (this.DynamicExercise != null)
            {
                EntityReference<DynamicExercise> reference = new EntityReference<DynamicExercise>();
                this.DynamicExerciseId = this.DynamicExercise.Id;
                reference.EntityKey = this.DynamicExercise.EntityKey;
                this.DynamicExercise = null;
                this.DynamicExerciseReference = reference;
            }
            if (this.HomeArea != null)
            {
                EntityReference<HomeArea> reference = new EntityReference<HomeArea>();
                reference.EntityKey = this.HomeArea.EntityKey;
                this.HomeAreaId = this.HomeArea.Id;
                this.HomeArea = null;
                this.HomeAreaReference = reference;
            }
        }
    }
}
