/*
 * Represents one language database entry as an Entity Framework entity with an integer key, three
 * required strings (Name, ConnectionString, Language) and the LicencePacket entities linked to it
 * through FK_LicencePacket_LanguageDBFile. Each scalar setter wraps the store in
 * ReportPropertyChanging and ReportPropertyChanged, so the object context's change tracker and any
 * PropertyChanged listeners see the edit. The static factory fills all four values through those
 * same setters, so it applies the same null checks as direct assignment.
 */
namespace LiftServicesDB.EntityDataModel
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    
    /// <summary>
    /// Klasse die ein Objekt der Entität 'LanguageDBFile' repräsentiert.
    /// Sprachdatenbankdateien
    ///  Dies ist eine Aufzählung bereits bekannter Sprachdatenbanken
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="LanguageDBFile")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class LanguageDBFile : EntityObject
    {
        #region Factory-Methode
    
        /// <summary>
        /// Method für die Erstellung eines neuen 'LanguageDBFile'-Objekts.
        /// </summary>
        /// <param name="id">Initialer Wert der Eigenschaft 'Id'.</param>
        /// <param name="name">Initialer Wert der Eigenschaft 'Name'.</param>
        /// <param name="connectionString">Initialer Wert der Eigenschaft 'ConnectionString'.</param>
        /// <param name="language">Initialer Wert der Eigenschaft 'Language'.</param>
        public static LanguageDBFile CreateLanguageDBFile(global::System.Int32 id, global::System.String name, global::System.String connectionString, global::System.String language)
        {
            // The object initializer runs each property setter, so a null name, connection string
            // or language is rejected by SetValidValue before any object is returned.
            return new LanguageDBFile()
                   {
                       Id = id, 
                       Name = name, 
                       ConnectionString = connectionString, 
                       Language = language
                   };
        }

        #endregion
        #region Einfache Eigenschaften
        
        /// <summary>
        /// Backing field for the entity key; it stays 0 until the factory or the setter assigns a
        /// value.
        /// </summary>
        private global::System.Int32 _Id = default(global::System.Int32);
        /// <summary>
        /// Identity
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
                // Only a different id raises the change notifications, so assigning the current
                // value (for example 5 over 5) leaves the tracked state untouched.
                if (_Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        
        private global::System.String _Name = default(global::System.String);
        /// <summary>
        /// Name
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                // Passing false marks the value as non-nullable, so SetValidValue throws on null
                // instead of storing it; an empty string is still accepted.
                _Name = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Name");
            }
        }
        
        private global::System.String _ConnectionString = default(global::System.String);
        /// <summary>
        /// ConnectionString
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ConnectionString
        {
            get
            {
                return _ConnectionString;
            }
            set
            {
                this.ReportPropertyChanging("ConnectionString");
                // Same non-null rule as Name, matching IsNullable=false on the mapping attribute
                // above.
                _ConnectionString = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("ConnectionString");
            }
        }
        
        private global::System.String _Language = default(global::System.String);
        /// <summary>
        /// Language-Name
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Language
        {
            get
            {
                return _Language;
            }
            set
            {
                this.ReportPropertyChanging("Language");
                // Same non-null rule as Name; unlike Id, every assignment reports a change, even
                // when the value is unchanged.
                _Language = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Language");
            }
        }

        #endregion

        #region Navigationseigenschaften
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()] // Diese Eigenschaft nicht mit dem XmlSerializer serialisieren.
        [SoapIgnoreAttribute()] // Diese Eigenschaft nicht mit dem SoapFormatter serialisieren.
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LicencePacket_LanguageDBFile", "LicencePacket")]
        [DataMemberAttribute()]
        public EntityCollection<global::LiftServicesDB.EntityDataModel.LicencePacket> LicencePacket
        {
            get
            {
                // Returns the collection owned by the relationship manager for this end of the
                // association, so adding or removing packets here changes the tracked relationship
                // rather than a local list.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::LiftServicesDB.EntityDataModel.LicencePacket>("EntityDataModel.FK_LicencePacket_LanguageDBFile", "LicencePacket");
            }
            set
            {
                // A null assignment is ignored; only a non-null collection is handed to
                // InitializeRelatedCollection as this end's related set.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::LiftServicesDB.EntityDataModel.LicencePacket>("EntityDataModel.FK_LicencePacket_LanguageDBFile", "LicencePacket", value);
                }
            }
        }

        #endregion

    }
}
