/*
 * Models one node of a three-level tree as an Entity Framework entity: level 1 is a series, level
 * 2 a chapter and level 3 a subchapter, linked through the self-referencing Parent and Children
 * relationship. The tree helpers (Series, GetPath, OrderedChildren, IsChapterFromSeries,
 * IsSubChapterFromSeries) walk the Parent and Children navigation values, so they see only what
 * has been loaded. CreateNew builds a child under an existing node and derives its level from the
 * parent. ObjToRef swaps the Parent and Category objects for key-only references. The picture
 * download URL is a field that is not mapped to the database, filled by InitDownloadUrls from
 * PictureUri.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using LiftServicesDB.Interfaces;

namespace LiftServicesDB.EntityDataModel
{
	/// <summary>
	/// Entity für die Serienstruktur
	/// </summary>
	[DataContract( IsReference=true )]
	[EdmEntityTypeAttribute( NamespaceName = "EntityDataModel", Name = "SeriesStructure" )]
	[Serializable()]
	public class SeriesStructure : EntityObject, IReferenceCloser
	{
		/// <summary>
		/// Typ der Serienstruktur
		/// </summary>
		public enum SeriesStructureType { 
			None = 0, 
			Series = 1,
			Chapter = 2,
			Subchapter = 3
		};

		/// <summary>
		/// Equals SeriesStructureType.Subchapter; CreateNew refuses to add children to a node at
		/// this level.
		/// </summary>
		public const int LEAF_LEVEL = 3;
		/// <summary>
		/// Equals SeriesStructureType.Series; Series, IsChapterFromSeries and
		/// IsSubChapterFromSeries count depth from this level.
		/// </summary>
		public const int SERIES_LEVEL = 1;

		public bool IsLeaf 
		{
			// Only the stored Level is compared, so a level-2 node without children is still not a
			// leaf.
			get { return Level == SeriesStructure.LEAF_LEVEL; }
		}

		/// <summary>
		/// Gets the series or null if no valid series can be found.
		/// </summary>
		/// <value>The series.</value>
		public SeriesStructure Series
		{
			// Looks at most two ancestors up: a level-2 chapter whose parent is at level 1 gets
			// that parent, and a node whose parent is not a series gets its grandparent without
			// any check of the grandparent's level.
			get
			{
				if (this.Level == SERIES_LEVEL)
				{
					// wir sind selbst die Serie
					return this;
				}
				else if (this.Parent != null)
				{
					if (this.Parent.Level == SERIES_LEVEL)
					{
						return this.Parent;
					}
					else if (this.Parent.Parent != null)
					{
						// wir sind das Subchapter
						return this.Parent.Parent;
					}
				}
				// Reached for a non-series node whose Parent is null, or whose parent is not a
				// series and has no parent of its own.
				return null;
			}
		}

		public IEnumerable<SeriesStructure> OrderedChildren
		{
			get
			{
				if (this.Children != null)
				{
					// The default comparer for nullable int puts null OrderNumbers before numbered
					// ones, and equal numbers keep their order in the collection. The query is
					// deferred, so it reflects Children at the moment it is enumerated.
					return this.Children.OrderBy( s => s.OrderNumber );
				}
				// Callers get null here, not an empty sequence, and must check for it before
				// enumerating.
				return null;
			}
		}

		/// <summary>
		/// PictureDownloadUrl 
		///     Url zum Download
		/// </summary>
		/// <remarks>
		/// *.Picture Download Url ist die Adresse an der das Bild geladen werden kann.
		/// 
		/// Nach dem Bearbeiten des Objekts MUSS "InitDownloadUrls" aufgerufen werden um
		/// die Download-Urls initial zu setzen.
		/// 
		/// Die Url steht anschließend in dem proeprty "PictureDownloadUrlAsString" zur
		/// Verfügung.
		/// </remarks>
		[DataMember]
		public string PictureDownloadUrlAsString
		{
			get { return m_strDownloadUrlPicture; }
			set { m_strDownloadUrlPicture = value; }
		}
		/// <summary>
		/// This field has no EdmScalarProperty attribute, so setting it raises no change event and
		/// it is not mapped to a column; DataMember still sends it with the entity.
		/// </summary>
		private string m_strDownloadUrlPicture;

		[DataMember]
		public bool HasChildren
		{
			get { return m_bHasChildren; }
			set { m_bHasChildren = value; }
		}
		/// <summary>
		/// A stored flag only: nothing here derives it from Children, so it stays false until a
		/// caller sets it.
		/// </summary>
		private bool m_bHasChildren;

		/// <summary>
		/// Example: Id 7 and Title "Intro" give "Id: 7, Titel: 'Intro'".
		/// </summary>
		public override string ToString()
		{
			return string.Format( "Id: {0}, Titel: '{1}'", Id, Title );
		}

		/// <summary>
		/// strTitle must not be null, since the Title setter declares the value non-nullable. The
		/// parent's Level and Id are read, so oParent must carry both.
		/// </summary>
		public static SeriesStructure CreateNew( SeriesStructure oParent, string strTitle, bool bLeaf )
		{
			// A null parent would mean a new root node, which this method does not create; it
			// throws before anything is built.
			if( oParent == null )
				throw new Exception( "Es darf kein neuer Root-Knoten angelegt werden" );

			// A parent at LEAF_LEVEL (3) would give the child level 4, past the deepest type, so
			// the call throws instead.
			if( oParent.IsLeaf == true )
				throw new Exception( "Ein Blatt kann keinen Kindknoten zugeordnet bekommen" );

			var oSeriesStructure = new SeriesStructure();
			// Id starts at -1; because the default is 0, the setter's inequality check lets this
			// change be reported.
			oSeriesStructure.Id = -1;

			// DateTime.Now is read twice, so the two timestamps can differ by a few ticks.
			oSeriesStructure.EditedDate = DateTime.Now;
			// Empty strings, not null, because the EditedUser and CreatedUser setters declare
			// non-nullable values and reject null.
			oSeriesStructure.EditedUser = "";
			oSeriesStructure.CreatedDate = DateTime.Now;
			oSeriesStructure.CreatedUser = "";

			oSeriesStructure.Title = strTitle;
			// Example: a chapter created under a series at level 1 gets level 2, and a subchapter
			// under that chapter gets 3, which makes it a leaf.
			oSeriesStructure.Level = oParent.Level + 1;

			// Both the navigation value and the scalar ParentId are set, so code that reads either
			// one sees the parent.
			oSeriesStructure.Parent = oParent;
			if( oParent != null )
				oSeriesStructure.ParentId = oParent.Id;
			return oSeriesStructure;
		}

		/// <summary>
		/// Herstellung der ID aus der Referenz in das Objekt
		/// </summary>
		public void ObjToRef()
		{
			// Parent
			if (this.Parent != null)
			{
				// Builds a reference that holds only the parent's EntityKey, copies the parent's
				// Id into ParentId, clears Parent, then installs the key-only reference. The Id
				// must be read before Parent is set to null, because after that this.Parent no
				// longer returns the object.
				var oParentRef = new EntityReference<SeriesStructure>();
				oParentRef.EntityKey = this.Parent.EntityKey;
				this.ParentId = this.Parent.Id;
				this.Parent = null;
				this.ParentReference = oParentRef;
			}

			// Category
			if (this.Category != null)
			{
				// Same steps for Category: afterwards the entity carries CategoryId and a key-only
				// CategoryReference instead of the Category object.
				var oRef = new EntityReference<Category>();
				oRef.EntityKey = this.Category.EntityKey;
				this.CategoryId = this.Category.Id;
				this.Category = null;
				this.CategoryReference = oRef;
			}
		}

		/// <summary>
		/// Setzt die PictureDownloadUrl auf null, falls es kein Bild gibt
		/// </summary>
		public SeriesStructure InitDownloadUrls(string strDownloadUrl)
		{
			// Null and empty PictureUri both clear the URL, so a value left over from an earlier
			// call does not survive.
			if (string.IsNullOrEmpty(this.PictureUri))
			{
				m_strDownloadUrlPicture = null;
			}
			else
			{
				// Plain concatenation with no separator added: prefix "pics/" and PictureUri
				// "a.png" give "pics/a.png", so strDownloadUrl must already end with any separator
				// it needs.
				m_strDownloadUrlPicture = strDownloadUrl + this.PictureUri;
			}

			// Returning this lets the call be chained, for example inside a projection over query
			// results.
			return this;
		}

		/// <summary>
		/// Builds the path top-down by recursing through Parent; the root's own title is left out
		/// because a parentless node returns an empty string. Example with "/": root R, series S
		/// and chapter C yield "" for R, "S" for S and "S/C" for C.
		/// </summary>
		public string GetPath(string strSep)
		{
			if (this.Parent == null)
			{
				return "";
			}
			else
			{
				string strPath = this.Parent.GetPath(strSep);
				// The separator is added only after a non-empty prefix, so the first title has no
				// leading separator, and an ancestor whose path is empty contributes no separator.
				if (!string.IsNullOrEmpty( strPath ))
				{
					strPath += strSep;
				}
				return strPath + this.Title;
			}
		}
		/// <summary>
		/// oSeries must not be null, since its Level is read first.
		/// </summary>
		public bool IsChapterFromSeries(SeriesStructure oSeries)
		{
			// The && chain stops at the first false test, so Parent is dereferenced only when this
			// node is at level 2, and then it must be loaded.
			return oSeries.Level == SeriesStructure.SERIES_LEVEL
				&& this.Level == SeriesStructure.SERIES_LEVEL + 1
				&& this.Parent.Id == oSeries.Id;
		}
		public bool IsSubChapterFromSeries(SeriesStructure oSeries)
		{
			// Same test two levels down: this node must be at level 3 and its grandparent's Id
			// must match, so for a level-3 node both Parent and Parent.Parent must be loaded.
			return oSeries.Level == SeriesStructure.SERIES_LEVEL
				&& this.Level == SeriesStructure.SERIES_LEVEL + 2
				&& this.Parent.Parent.Id == oSeries.Id;
		}
		/// <summary>
		/// Sets every non-nullable scalar; title, createdUser and editedUser must not be null,
		/// because their setters reject null. The nullable scalars and the navigation values stay
		/// unset.
		/// </summary>
		public static SeriesStructure CreateSeriesStructure(int id, int level, string title, global::System.DateTime createdDate, string createdUser, global::System.DateTime editedDate, string editedUser)
		{
			return new SeriesStructure()
							{
								Id = id,
								Level = level,
								Title = title,
								CreatedDate = createdDate,
								CreatedUser = createdUser,
								EditedDate = editedDate,
								EditedUser = editedUser
							};
		}

		#region Properties

			#region Properties: Id
				[EdmScalarPropertyAttribute( EntityKeyProperty = true, IsNullable = false )]
				[DataMemberAttribute()]
				public int Id
				{
					get { return _Id; }
					set
					{
						// Assigning the current Id raises no change events, while every other
						// setter in this class reports a change even when the value is the same.
						if( _Id != value )
						{
							ReportPropertyChanging( "Id" );
							_Id = StructuralObject.SetValidValue( value );
							ReportPropertyChanged( "Id" );
						}
					}
				}
				private int _Id;
			#endregion

			#region Properties: Level
				[EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = false )]
				[DataMemberAttribute()]
				public int Level
				{
					get { return _Level; }
					set
					{
						ReportPropertyChanging( "Level" );
						_Level = StructuralObject.SetValidValue( value );
						ReportPropertyChanged( "Level" );
					}
				}
				private int _Level;
			#endregion

			#region Properties: Title
				[EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = false )]
				[DataMemberAttribute()]
				public string Title
				{
					get { return _Title; }
					set
					{
						ReportPropertyChanging( "Title" );
						// Passing false marks Title as non-nullable, so
						// StructuralObject.SetValidValue throws for null; the CreatedUser and
						// EditedUser setters do the same.
						_Title = StructuralObject.SetValidValue( value, false );
						ReportPropertyChanged( "Title" );
					}
				}
				private string _Title;
			#endregion

			#region Properties: SeriesCode
				[EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = true )]
				[DataMemberAttribute()]
				public string SeriesCode
				{
					get { return _SeriesCode; }
					set
					{
						ReportPropertyChanging( "SeriesCode" );
						_SeriesCode = StructuralObject.SetValidValue( value, true );
						ReportPropertyChanged( "SeriesCode" );
					}
				}
				private string _SeriesCode;
			#endregion

			#region Properties: CreatedDate
				[EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = false )]
				[DataMemberAttribute()]
				public global::System.DateTime CreatedDate
				{
					get { return _CreatedDate; }
					set
					{
						ReportPropertyChanging( "CreatedDate" );
						_CreatedDate = StructuralObject.SetValidValue( value );
						ReportPropertyChanged( "CreatedDate" );
					}
				}
				private global::System.DateTime _CreatedDate;
			#endregion

			#region Properties: CreatedUser
				[EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = false )]
				[DataMemberAttribute()]
				public string CreatedUser
				{
					get { return _CreatedUser; }
					set
					{
						ReportPropertyChanging( "CreatedUser" );
						_CreatedUser = StructuralObject.SetValidValue( value, false );
						ReportPropertyChanged( "CreatedUser" );
					}
				}
				private string _CreatedUser;
			#endregion

			#region Properties: EditedDate
				[EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = false )]
				[DataMemberAttribute()]
				public global::System.DateTime EditedDate
				{
					get { return _EditedDate; }
					set
					{
						ReportPropertyChanging( "EditedDate" );
						_EditedDate = StructuralObject.SetValidValue( value );
						ReportPropertyChanged( "EditedDate" );
					}
				}
				private global::System.DateTime _EditedDate;
			#endregion

			#region Properties: EditedUser
				[EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = false )]
				[DataMemberAttribute()]
				public string EditedUser
				{
					get { return _EditedUser; }
					set
					{
						ReportPropertyChanging( "EditedUser" );
						_EditedUser = StructuralObject.SetValidValue( value, false );
						ReportPropertyChanged( "EditedUser" );
					}
				}
				private string _EditedUser;
			#endregion

			#region Properties: OrderNumber
				[EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = true )]
				[DataMemberAttribute()]
				public global::System.Nullable<int> OrderNumber
				{
					get { return _OrderNumber; }
					set
					{
						ReportPropertyChanging( "OrderNumber" );
						_OrderNumber = StructuralObject.SetValidValue( value );
						ReportPropertyChanged( "OrderNumber" );
					}
				}
				private global::System.Nullable<int> _OrderNumber;
			#endregion

			#region Properties: PictureOriFilename
				[EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = true )]
				[DataMemberAttribute()]
				public string PictureOriFilename
				{
					get { return _PictureOriFilename; }
					set
					{
						ReportPropertyChanging( "PictureOriFilename" );
						_PictureOriFilename = StructuralObject.SetValidValue( value, true );
						ReportPropertyChanged( "PictureOriFilename" );
					}
				}
				private string _PictureOriFilename;
			#endregion

			#region Properties: PictureUri
				[EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = true )]
				[DataMemberAttribute()]
				public string PictureUri
				{
					get { return _PictureUri; }
					set
					{
						ReportPropertyChanging( "PictureUri" );
						_PictureUri = StructuralObject.SetValidValue( value, true );
						ReportPropertyChanged( "PictureUri" );
					}
				}
				private string _PictureUri;
			#endregion

			#region Properties: PictureFileSize
				[EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = true )]
				[DataMemberAttribute()]
				public global::System.Nullable<long> PictureFileSize
				{
					get { return _PictureFileSize; }
					set
					{
						ReportPropertyChanging( "PictureFileSize" );
						_PictureFileSize = StructuralObject.SetValidValue( value );
						ReportPropertyChanged( "PictureFileSize" );
					}
				}
				private global::System.Nullable<long> _PictureFileSize;
			#endregion

			#region Properties: ParentId
				/// <summary>
				/// ParentId is the foreign-key scalar behind Parent; CreateNew and ObjToRef set it
				/// from the parent's Id.
				/// </summary>
				[EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = true )]
				[DataMemberAttribute()]
				public global::System.Nullable<int> ParentId
				{
					get { return _ParentId; }
					set
					{
						ReportPropertyChanging( "ParentId" );
						_ParentId = StructuralObject.SetValidValue( value );
						ReportPropertyChanged( "ParentId" );
					}
				}
				private global::System.Nullable<int> _ParentId;
			#endregion

			#region Properties: CategoryId
				/// <summary>
				/// CategoryId backs the Category navigation; ObjToRef copies it from Category.Id
				/// before it drops the object.
				/// </summary>
				[EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = true )]
				[DataMemberAttribute()]
				public global::System.Nullable<int> CategoryId
				{
					get { return _CategoryId; }
					set
					{
						ReportPropertyChanging( "CategoryId" );
						_CategoryId = StructuralObject.SetValidValue( value );
						ReportPropertyChanged( "CategoryId" );
					}
				}
				private global::System.Nullable<int> _CategoryId;
			#endregion

		#endregion
		#region Navigation Properties
			#region Navigation Properties: E2SLevel1
				/// <summary>
				/// Each navigation property below is fetched from the relationship manager by
				/// relationship name and target role, and these strings must match the entity model
				/// exactly. XmlIgnore and SoapIgnore keep them out of XML and SOAP serialization,
				/// while DataMember keeps them in DataContract serialization.
				/// </summary>
				[DataMemberAttribute()]
				[XmlIgnoreAttribute()]
				[SoapIgnoreAttribute()]
				[EdmRelationshipNavigationPropertyAttribute( "EntityDataModel", "FK_Exercise_SeriesStructureLevel1", "Exercise2SeriesStructure" )]
				public global::System.Data.Objects.DataClasses.EntityCollection<Exercise2SeriesStructure> E2SLevel1
				{
					get
					{
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Exercise2SeriesStructure>( "EntityDataModel.FK_Exercise_SeriesStructureLevel1", "Exercise2SeriesStructure" );
					}
					set
					{
						// A null assignment is ignored and leaves the current collection in place;
						// the setters of the other collections below work the same way.
						if ((value != null))
						{
							((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Exercise2SeriesStructure>( "EntityDataModel.FK_Exercise_SeriesStructureLevel1", "Exercise2SeriesStructure", value );
						}
					}
				}
			#endregion
			#region Navigation Properties: E2SLevel2
				[DataMemberAttribute()]
				[XmlIgnoreAttribute()]
				[SoapIgnoreAttribute()]
				[EdmRelationshipNavigationPropertyAttribute( "EntityDataModel", "FK_Exercise_SeriesStructureLevel2", "Exercise2SeriesStructure" )]
				public global::System.Data.Objects.DataClasses.EntityCollection<Exercise2SeriesStructure> E2SLevel2
				{
					get
					{
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Exercise2SeriesStructure>( "EntityDataModel.FK_Exercise_SeriesStructureLevel2", "Exercise2SeriesStructure" );
					}
					set
					{
						if ((value != null))
						{
							((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Exercise2SeriesStructure>( "EntityDataModel.FK_Exercise_SeriesStructureLevel2", "Exercise2SeriesStructure", value );
						}
					}
				}
			#endregion
			#region Navigation Properties: Exercise2SeriesStructure
				[DataMemberAttribute()]
				[XmlIgnoreAttribute()]
				[SoapIgnoreAttribute()]
				[EdmRelationshipNavigationPropertyAttribute( "EntityDataModel", "FK_Exercise2SeriesStructure_SeriesStructure", "Exercise2SeriesStructure" )]
				public global::System.Data.Objects.DataClasses.EntityCollection<Exercise2SeriesStructure> Exercise2SeriesStructure
				{
					get
					{
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Exercise2SeriesStructure>( "EntityDataModel.FK_Exercise2SeriesStructure_SeriesStructure", "Exercise2SeriesStructure" );
					}
					set
					{
						if ((value != null))
						{
							((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Exercise2SeriesStructure>( "EntityDataModel.FK_Exercise2SeriesStructure_SeriesStructure", "Exercise2SeriesStructure", value );
						}
					}
				}
			#endregion
			#region Navigation Properties: FirstLessonInLPCollection
				[DataMemberAttribute()]
				[XmlIgnoreAttribute()]
				[SoapIgnoreAttribute()]
				[EdmRelationshipNavigationPropertyAttribute( "EntityDataModel", "FK_LicencePacket_FirstLesson", "LicencePacket" )]
				public global::System.Data.Objects.DataClasses.EntityCollection<LicencePacket> FirstLessonInLPCollection
				{
					get
					{
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LicencePacket>( "EntityDataModel.FK_LicencePacket_FirstLesson", "LicencePacket" );
					}
					set
					{
						if ((value != null))
						{
							((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LicencePacket>( "EntityDataModel.FK_LicencePacket_FirstLesson", "LicencePacket", value );
						}
					}
				}
			#endregion
			#region Navigation Properties: LastLessonInLPCollection
				[DataMemberAttribute()]
				[XmlIgnoreAttribute()]
				[SoapIgnoreAttribute()]
				[EdmRelationshipNavigationPropertyAttribute( "EntityDataModel", "FK_LicencePacket_LastLesson", "LicencePacket" )]
				public global::System.Data.Objects.DataClasses.EntityCollection<LicencePacket> LastLessonInLPCollection
				{
					get
					{
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LicencePacket>( "EntityDataModel.FK_LicencePacket_LastLesson", "LicencePacket" );
					}
					set
					{
						if ((value != null))
						{
							((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LicencePacket>( "EntityDataModel.FK_LicencePacket_LastLesson", "LicencePacket", value );
						}
					}
				}
			#endregion
			#region Navigation Properties: LicencePacket
				[DataMemberAttribute()]
				[XmlIgnoreAttribute()]
				[SoapIgnoreAttribute()]
				[EdmRelationshipNavigationPropertyAttribute( "EntityDataModel", "FK_LicencePacket_SeriesStructure", "LicencePacket" )]
				public global::System.Data.Objects.DataClasses.EntityCollection<LicencePacket> LicencePacket
				{
					get
					{
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LicencePacket>( "EntityDataModel.FK_LicencePacket_SeriesStructure", "LicencePacket" );
					}
					set
					{
						if ((value != null))
						{
							((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LicencePacket>( "EntityDataModel.FK_LicencePacket_SeriesStructure", "LicencePacket", value );
						}
					}
				}
			#endregion
			#region Navigation Properties: Children
				/// <summary>
				/// Children and Parent are the two ends of one self-referencing relationship: role
				/// SeriesStructure1 holds the children and role SeriesStructure the parent.
				/// </summary>
				[DataMemberAttribute()]
				[XmlIgnoreAttribute()]
				[SoapIgnoreAttribute()]
				[EdmRelationshipNavigationPropertyAttribute( "EntityDataModel", "FK_SeriesStructure_SeriesStructure", "SeriesStructure1" )]
				public global::System.Data.Objects.DataClasses.EntityCollection<SeriesStructure> Children
				{
					get
					{
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SeriesStructure>( "EntityDataModel.FK_SeriesStructure_SeriesStructure", "SeriesStructure1" );
					}
					set
					{
						if ((value != null))
						{
							((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<SeriesStructure>( "EntityDataModel.FK_SeriesStructure_SeriesStructure", "SeriesStructure1", value );
						}
					}
				}
			#endregion
			#region Navigation Properties: Parent
				[DataMemberAttribute()]
				[XmlIgnoreAttribute()]
				[SoapIgnoreAttribute()]
				[EdmRelationshipNavigationPropertyAttribute( "EntityDataModel", "FK_SeriesStructure_SeriesStructure", "SeriesStructure" )]
				public SeriesStructure Parent
				{
					get
					{
						// The reference's Value is null when no parent exists or it has not been
						// loaded; the tree helpers then treat this node as the top of the path.
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>( "EntityDataModel.FK_SeriesStructure_SeriesStructure", "SeriesStructure" ).Value;
					}
					set
					{
						((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>( "EntityDataModel.FK_SeriesStructure_SeriesStructure", "SeriesStructure" ).Value = value;
					}
				}
			#endregion
			#region Navigation Properties: ParentReference
				/// <summary>
				/// Exposes the EntityReference itself, which ObjToRef replaces with a key-only
				/// reference; Browsable(false) hides it from designer property grids, and a null
				/// assignment is ignored.
				/// </summary>
				[BrowsableAttribute( false)]
				[DataMemberAttribute()]
				public global::System.Data.Objects.DataClasses.EntityReference<SeriesStructure> ParentReference
				{
					get
					{
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>( "EntityDataModel.FK_SeriesStructure_SeriesStructure", "SeriesStructure" );
					}
					set
					{
						if ((value != null))
						{
							((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SeriesStructure>( "EntityDataModel.FK_SeriesStructure_SeriesStructure", "SeriesStructure", value );
						}
					}
				}
			#endregion
			#region Navigation Properties: Category
				[DataMemberAttribute()]
				[XmlIgnoreAttribute()]
				[SoapIgnoreAttribute()]
				[EdmRelationshipNavigationPropertyAttribute( "EntityDataModel", "FK_Series_Category1", "Category" )]
				public Category Category
				{
					get
					{
						// Category follows the same pattern as Parent, on the FK_Series_Category1
						// relationship.
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>( "EntityDataModel.FK_Series_Category1", "Category" ).Value;
					}
					set
					{
						((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>( "EntityDataModel.FK_Series_Category1", "Category" ).Value = value;
					}
				}
			#endregion
			#region Navigation Properties: CategoryReference
				[BrowsableAttribute( false)]
				[DataMemberAttribute()]
				public global::System.Data.Objects.DataClasses.EntityReference<Category> CategoryReference
				{
					get
					{
						return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>( "EntityDataModel.FK_Series_Category1", "Category" );
					}
					set
					{
						if ((value != null))
						{
							((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Category>( "EntityDataModel.FK_Series_Category1", "Category", value );
						}
					}
				}
			#endregion
		#endregion

	}
}
