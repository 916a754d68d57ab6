/*
 * `TreeData` is a serializable tree node with XML element order fixed by attributes, holding ids,
 * level, name, order, content counts, an `EntityKey` and a child list.
 * `SeriesStructureTreeDataConverter` mirrors a `SeriesStructure` entity graph into `TreeData`
 * nodes and maps nodes back to entities. It keeps two id-keyed dictionaries, one for entities and
 * one for nodes, which `Init` rebuilds by `FillDict` followed by `Convert`. `Refresh` swaps one
 * rebuilt subtree into the existing nodes, while `ReplaceTree` rebuilds everything. Both reapply
 * cached content counts and can wrap the work in `OnBeforeRefresh`/`OnAfterRefresh`.
 */
#region usings

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using LiftServicesDB.EntityDataModel;
using LiftServicesDB.Interfaces;
using LiftServicesDB.Profile;

#endregion

namespace LiftServicesDB.Util
{
	/// <summary>
	/// Summary description for TreeData.
	/// </summary>
	[Serializable]
	public class TreeData : TransferFormat.LicenceExport.PropertyChangedObject, IComparable
	{
		/// <summary>
		/// Readonly, and `Children` may return a separate placeholder list, so additions must go
		/// through `AddChild` or `ReplaceChild`.
		/// </summary>
		private readonly TreeDataChildren m_oChildren = new TreeDataChildren();
		private bool m_bLeaf;
		private int? m_iDocumentCount;
		private int? m_iExerciseCount;
		private int? m_iId;
		private int m_iLevel;
		private int? m_iOrderNumber;
		private int? m_iParentId;
		private EntityKey m_oEntityKey;
		private String m_strName;

		public TreeData()
		{
		}

		/// <summary>
		/// `Tag` is not serialized; the converter stores the source `SeriesStructure` here.
		/// </summary>
		public TreeData(Object oTag)
		{
			Tag = oTag;
		}

		[XmlElement(Order = 1)]
		public int? Id
		{
			get { return m_iId; }
			set { m_iId = value; }
		}

		[XmlElement(Order = 2)]
		public int? ParentId
		{
			get { return m_iParentId; }
			set { m_iParentId = value; }
		}

		[XmlElement(Order = 3)]
		public int Level
		{
			get { return m_iLevel; }
			set { m_iLevel = value; }
		}

		[XmlElement(Order = 4)]
		public String Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		[XmlIgnore]
		public virtual String OrderKey
		{
			// Pads to three digits with the invariant culture, e.g. 7 gives "007" and 1234 stays
			// "1234". A null `OrderNumber` formats as an empty string.
			get { return String.Format(CultureInfo.InvariantCulture, "{0:000}", OrderNumber); }
		}

		[XmlElement(Order = 5)]
		public bool IsLeaf
		{
			get { return m_bLeaf; }
			set
			{
				// Returning early means `PropertyChanged` fires only on a real change.
				if (m_bLeaf == value)
				{
					return;
				}

				m_bLeaf = value;
				OnPropertyChanged("IsLeaf");
			}
		}

		[XmlElement(Order = 6)]
		public TreeDataChildren Children
		{
			// When `HasChildren` is true but nothing was added, each call returns a new list
			// holding one empty node with a null `Id`. Anything added to that list is not kept.
			get { return m_oChildren.Count == 0 && HasChildren ? new TreeDataChildren { new TreeData() } : m_oChildren; }
		}

		[XmlElement(Order = 7)]
		public int? OrderNumber
		{
			get { return m_iOrderNumber; }
			set { m_iOrderNumber = value; }
		}
		[XmlElement(Order = 8)]
		public EntityKey EntityKey
		{
			get
			{
				return m_oEntityKey;
			}
			set
			{
				// Raises `EntityKey` change notification only when the new key differs.
				if(m_oEntityKey != value)
				{
					m_oEntityKey = value;
					OnPropertyChanged("EntityKey");
				}
			}
		}

		[XmlElement(Order = 9)]
		public int? ExerciseCount
		{
			get { return m_iExerciseCount; }
			set
			{
				if (m_iExerciseCount != value)
				{
					m_iExerciseCount = value;
					OnPropertyChanged("ExerciseCount");
				}
			}
		}

		[XmlElement(Order = 10)]
		public int? DocumentCount
		{
			get { return m_iDocumentCount; }
			set
			{
				if (m_iDocumentCount != value)
				{
					m_iDocumentCount = value;
					OnPropertyChanged("DocumentCount");
				}
			}
		}

		[XmlElement(Order = 11)]
		public bool HasChildren { get; set; }
		[XmlElement(Order = 12)]
		public bool LoadedFromDB { get; set; }

		public bool HaveToLoadDB
		{
			// True exactly when `Children` would return the placeholder. `FillDict(TreeData)`
			// checks it so it does not walk into that empty node.
			get { return HasChildren && m_oChildren.Count == 0; }
		}

		[XmlIgnore]
		public Object Tag { get; set; }

		#region IComparable

		/// <summary>
		/// Orders by `ParentId`, then `Level`, then ordinal `Name`. If the argument is not a
		/// `TreeData` or either `ParentId` is null, the result is -1 in both directions.
		/// </summary>
		public int CompareTo(Object oBj)
		{
			int iCompare = -1;
			TreeData oTreeDataForCompare = oBj as TreeData;
			if (oTreeDataForCompare != null)
			{
				if (ParentId != null && oTreeDataForCompare.ParentId != null)
				{
					iCompare = ParentId.Value.CompareTo(oTreeDataForCompare.ParentId.Value);
					if (iCompare == 0)
					{
						iCompare = Level.CompareTo(oTreeDataForCompare.Level);
						if (iCompare == 0)
						{
							// Ordinal comparison is by character code, so "B" sorts before "a".
							iCompare = String.Compare(Name, oTreeDataForCompare.Name, StringComparison.Ordinal);
						}
					}
				}
			}
			return iCompare;
		}

		#endregion

		public void AddChild(TreeData oData)
		{
			m_oChildren.Add(oData);
		}

		/// <summary>
		/// Inserting at the old index before removing the old node keeps the new node in the same
		/// position among its siblings.
		/// </summary>
		public void ReplaceChild(TreeData oOld, TreeData oNew)
		{
			int i = m_oChildren.IndexOf(oOld);
			m_oChildren.Insert(i, oNew);
			m_oChildren.Remove(oOld);
		}

		/// <summary>
		/// Depth-first search through `Children` that stops at the first match and returns null
		/// when none is found. Placeholder nodes have a null `Id`, so they never match.
		/// </summary>
		public TreeData GetById(int iId)
		{
			if (Id == iId)
				return this;

			return Children.Select(oTreeChild => oTreeChild.GetById(iId))
				.FirstOrDefault(oResult => oResult != null);
		}

		/// <summary>
		/// Recurses up through `oRoot` lookups and returns the path excluding the root and ending
		/// with this node. For root R(1), A(2, parent 1), B(3, parent 2), `B.GetRootPath(R)` gives
		/// [A, B]. The root, or a node whose parent is not found, gives an empty list.
		/// </summary>
		public List<TreeData> GetRootPath(TreeData oRoot)
		{
			List<TreeData> oRootPath = new List<TreeData>();
			if(ParentId != null)
			{
				TreeData oParent = oRoot.GetById(ParentId.Value);
				if (oParent != null)
				{
					oRootPath.AddRange(oParent.GetRootPath(oRoot));
					oRootPath.Add(this);
				}
			}
			return oRootPath;
		}

		public override String ToString()
		{
			// Appends the quoted `Name` in brackets to the base text.
			return String.Format("{0} ['{1}']", base.ToString(), Name);
		}
	}

	/// <summary>
	/// The constructor is private; `GetInstance` creates an instance and runs `Init` before
	/// returning it, so `TreeDataRoot` is already set.
	/// </summary>
	public class SeriesStructureTreeDataConverter : AbstractTreeDataConverter
	{
		/// <summary>
		/// Entities keyed by `SeriesStructure.Id`; used to reuse instances when converting back and
		/// to relink `Parent` chains.
		/// </summary>
		private readonly Dictionary<int, SeriesStructure> m_oSeriesStructureDict = new Dictionary<int, SeriesStructure>();
		/// <summary>
		/// Nodes keyed by `Id`; serves `GetByID` and the content-count updates.
		/// </summary>
		private readonly Dictionary<int, TreeData> m_oTreeDataDict = new Dictionary<int, TreeData>();
		/// <summary>
		/// Counts accumulated across `SetContentCounts` calls, reapplied after every rebuild
		/// because new nodes start without counts.
		/// </summary>
		private SeriesStructureContentCounts[] m_aContentCounts;
		private SeriesStructure m_oRootSeriesStructure;
		private TreeData m_oRootData;
		/// <summary>
		/// Creates a new instance of the SeriesStructureTreeDataConverter class
		/// </summary>
		private SeriesStructureTreeDataConverter()
		{

		}
		#region interface IAbstractTreeDataConverter

		public override TreeData TreeDataRoot
		{
			get { return m_oRootData; }
		}

		#endregion

		public static SeriesStructureTreeDataConverter GetInstance(SeriesStructure oRoot)
		{
			SeriesStructureTreeDataConverter oSeriesStructureTreeDataConverter = new SeriesStructureTreeDataConverter();
			oSeriesStructureTreeDataConverter.Init(oRoot);
			return oSeriesStructureTreeDataConverter;
		}

		public void Init(SeriesStructure oRoot)
		{
			m_oRootSeriesStructure = oRoot;
			// Clearing first keeps ids from a previously loaded tree from surviving into the new
			// one.
			m_oSeriesStructureDict.Clear();
			m_oTreeDataDict.Clear();

			// Entities must be registered before `Convert`, which then builds the nodes and
			// registers each of them.
			FillDict(oRoot);
			m_oRootData = Convert(oRoot, true);
		}

		/// <summary>
		/// Resets tree state by default.
		/// </summary>
		public void Refresh(SeriesStructure oSubTreeRoot)
		{
			Refresh(oSubTreeRoot, true);
		}

		public void ReplaceTree(SeriesStructure oSubTreeRoot, bool bResetTreeState)
		{
			if (bResetTreeState)
			{
				OnBeforeRefresh();
			}

			// Always a full `Init`, whether or not the given entity has a parent.
			Init(oSubTreeRoot);
			RefreshContentCounts();

			if (bResetTreeState)
			{
				OnAfterRefresh();
			}
		}

		public void Refresh(SeriesStructure oSubTreeRoot, bool bResetTreeState)
		{
			if (bResetTreeState)
			{
				OnBeforeRefresh();
			}

			// An entity without a parent is treated as the root and rebuilt in full. Otherwise its
			// subtree entities are dropped and re-registered, new nodes are built, and `Replace`
			// swaps them in by matching `Id`.
			if (oSubTreeRoot.Parent == null)
			{
				Init(oSubTreeRoot);
			}
			else
			{
				RemoveSubtree(oSubTreeRoot);
				FillDict(oSubTreeRoot);
				Replace(m_oRootData, Convert(oSubTreeRoot, true));
			}
			// The rebuilt nodes have null counts until the cached ones are applied.
			RefreshContentCounts();

			if (bResetTreeState)
			{
				OnAfterRefresh();
			}
		}

		public override void Replace(TreeData oParent, TreeData oNewSubTree)
		{
			int iChildIdx = 0;
			// A snapshot array is needed because `ReplaceChild` changes the collection being
			// looped over. After a swap the loop stops at that level, so the new subtree and later
			// siblings are not searched, while the enclosing levels continue.
			foreach (TreeData oChild in oParent.Children.ToArray())
			{
				if (oChild.Id == oNewSubTree.Id)
				{
					oParent.ReplaceChild(oChild, oNewSubTree);
					break;
				}
				Replace(oChild, oNewSubTree);
				iChildIdx++;
			}
		}

		/// <summary>
		/// Removes the entity and, recursively, its descendants from the entity dictionary. An id
		/// that is not registered ends the walk for that branch, so children below it are not
		/// visited.
		/// </summary>
		private void RemoveSubtree(SeriesStructure oSubTreeRoot)
		{
			SeriesStructure oDictItem;

			if (m_oSeriesStructureDict.TryGetValue(oSubTreeRoot.Id, out oDictItem) == false)
				return;

			m_oSeriesStructureDict.Remove(oSubTreeRoot.Id);
			foreach (SeriesStructure oChild in oSubTreeRoot.Children)
			{
				RemoveSubtree(oChild);
			}
		}

		/// <summary>
		/// Maps the node to an entity, either an updated registered one or a new one under its
		/// parent, registers it, then recurses into real children only.
		/// </summary>
		public override void FillDict(TreeData oTreeData)
		{
			SeriesStructure oSeriesStructure = Convert(oTreeData);
			// Gives a newly created entity the node's `Id`, so the dictionary key matches the
			// node.
			if (oSeriesStructure != null && oTreeData.Id != null)
				oSeriesStructure.Id = oTreeData.Id.Value;
			FillDict(oSeriesStructure);

			if (oTreeData.HaveToLoadDB == false)
			{
				foreach (TreeData oChild in oTreeData.Children)
				{
					FillDict(oChild);
				}
			}
		}

		/// <summary>
		/// The first entity registered for an id is kept. If its parent id is registered, the
		/// entity is re-parented onto that dictionary instance. Any child with the same id is first
		/// removed from that parent's `Children`, so it does not end up holding two entries for one
		/// id.
		/// </summary>
		private void FillDict(SeriesStructure oSeriesStructure)
		{
			if (oSeriesStructure != null)
			{
				if (m_oSeriesStructureDict.ContainsKey(oSeriesStructure.Id) == false)
					m_oSeriesStructureDict.Add(oSeriesStructure.Id, oSeriesStructure);
				SeriesStructure oDictionaryParent;
				if (oSeriesStructure.Parent != null &&
					m_oSeriesStructureDict.TryGetValue(oSeriesStructure.Parent.Id, out oDictionaryParent))
				{
					oSeriesStructure.Parent = null;
					RemoveByID(oDictionaryParent.Children, oSeriesStructure.Id);
					oSeriesStructure.Parent = oDictionaryParent;
				}

				// A snapshot array is used because the recursive re-parenting can change
				// `Children` while it is being enumerated.
				foreach (SeriesStructure oChild in oSeriesStructure.Children.ToArray())
				{
					FillDict(oChild);
				}
			}
		}

		/// <summary>
		/// Removes only the first child with the id. Returning at once avoids continuing to
		/// enumerate a collection that was just modified.
		/// </summary>
		public void RemoveByID(EntityCollection<SeriesStructure> oChildren, int iID)
		{
			foreach (SeriesStructure oChild in oChildren)
			{
				if (oChild.Id == iID)
				{
					oChildren.Remove(oChild);
					return;
				}
			}
		}

		/// <summary>
		/// Builds nodes depth-first in the entity's child order, copies the `EntityKey` and
		/// registers each node. A null entity gives null.
		/// </summary>
		public TreeData Convert(SeriesStructure oSeriesStructure, bool bIncludeChildren)
		{
			if (oSeriesStructure == null)
			{
				return null;
			}
			
			TreeData oTreeData = GetTreeData(oSeriesStructure);

			if (bIncludeChildren)
			{
				foreach (SeriesStructure oChild in oSeriesStructure.Children)
				{
					oTreeData.AddChild(Convert(oChild, true));
				}
			}

			if (oTreeData != null)
			{
				oTreeData.EntityKey = oSeriesStructure.EntityKey;
				if (oTreeData.Id != null)
				{
					// Removing first lets a re-conversion during `Refresh` replace the older node;
					// `Dictionary.Add` would throw on a duplicate key.
					m_oTreeDataDict.Remove(oTreeData.Id.Value);
					m_oTreeDataDict.Add(oTreeData.Id.Value, oTreeData);
				}
			}
			return oTreeData;
		}

		private TreeData GetTreeData(SeriesStructure oSeriesStructure)
		{
			
			TreeData oTreeData = new TreeData(oSeriesStructure);
			oTreeData.Id = oSeriesStructure.Id;
			if (oSeriesStructure.Parent != null)
			{
				// A root entity has no `Parent`, so its node keeps a null `ParentId`, which
				// `CompareTo` and `GetRootPath` treat as the root.
				oTreeData.ParentId = oSeriesStructure.Parent.Id;
			}
			oTreeData.Name = oSeriesStructure.Title;
			oTreeData.IsLeaf = oSeriesStructure.IsLeaf;
			oTreeData.Level = oSeriesStructure.Level;
			oTreeData.OrderNumber = oSeriesStructure.OrderNumber;
			oTreeData.HasChildren = oSeriesStructure.HasChildren;
			oTreeData.LoadedFromDB = true;
			oTreeData.EntityKey = oSeriesStructure.EntityKey;
			return oTreeData;
		}

		/// <summary>
		/// Reverse mapping. The parent entity is resolved and relinked first. A registered node
		/// updates its entity in place: `Parent`, `Title`, `Level`, `OrderNumber` and
		/// `HasChildren`, but not `IsLeaf`. An unregistered node with a registered parent gets a
		/// new entity from `CreateNew`. With no parent either, the result is null. E.g. `Id` 5
		/// unregistered with `ParentId` 2 registered gives `CreateNew(entity 2, Name, IsLeaf)`.
		/// </summary>
		public SeriesStructure Convert(TreeData oData)
		{
			SeriesStructure oSeriesStructure = null;
			if (oData != null)
			{
				SeriesStructure oParentSS = GetCompleteParentPath(oData);
				if (oData.Id != null && m_oSeriesStructureDict.ContainsKey(oData.Id.Value))
				{
					oSeriesStructure = m_oSeriesStructureDict[oData.Id.Value];
					oSeriesStructure.Parent = oParentSS;
					oSeriesStructure.Title = oData.Name;
					oSeriesStructure.Level = oData.Level;
					oSeriesStructure.OrderNumber = oData.OrderNumber;
					oSeriesStructure.HasChildren = oData.HasChildren;
				}
				else if (oParentSS != null)
				{
					oSeriesStructure = SeriesStructure.CreateNew(oParentSS, oData.Name, oData.IsLeaf);
				}
				if (oSeriesStructure != null)
				{
					// The node's key overwrites the entity's key in both cases, including newly
					// created entities.
					oSeriesStructure.EntityKey = oData.EntityKey;
				}
			}
			return oSeriesStructure;
		}

		private SeriesStructure GetCompleteParentPath(TreeData oData)
		{
			SeriesStructure oParentSeriesStructure = null;
			if (oData != null && oData.ParentId != null)
			{
				// On a miss `TryGetValue` leaves the parent null, and the overload below then
				// returns null.
				m_oSeriesStructureDict.TryGetValue(oData.ParentId.Value, out oParentSeriesStructure);
			}
			return GetCompleteParentPath(oParentSeriesStructure);
		}

		/// <summary>
		/// Walks upward while `Level` is above 1 and points each `Parent` at the registered
		/// instance. E.g. a level-3 parent is linked to the registered level-2 entity, which is
		/// linked to the level-1 entity, where the walk stops. An unregistered ancestor sets the
		/// pointer to null and ends the loop. The same entity that was passed in is returned.
		/// </summary>
		private SeriesStructure GetCompleteParentPath(SeriesStructure oParentSS)
		{
			if (oParentSS != null)
			{
				SeriesStructure oUnwindPointer = oParentSS;
				SeriesStructure oConsPointer = oParentSS;
				while (oUnwindPointer != null && oUnwindPointer.Level > 1)
				{
					if (m_oSeriesStructureDict.TryGetValue(oUnwindPointer.Parent.Id, out oUnwindPointer))
					{
						oConsPointer.Parent = oUnwindPointer;
						oConsPointer = oUnwindPointer;
					}
				}
			}
			return oParentSS;
		}

		public override TreeData GetByID(int iID)
		{
			// A dictionary lookup rather than `TreeData.GetById`'s tree walk; an unknown id gives
			// null.
			TreeData oByID;
			m_oTreeDataDict.TryGetValue(iID, out oByID);
			return oByID;
		}

		public SeriesStructure GetLevel(SeriesStructure oChild, int iLevel)
		{
			if (oChild != null && oChild.Level == iLevel)
			{
				return oChild;
			}
			SeriesStructure oRet = GetCompleteParentPath(oChild.Parent);

			// Stops at the first ancestor whose `Level` is at or below `iLevel`. E.g. from level 4
			// with `iLevel` 2 it goes 3, then 2 and returns that. If no ancestor has exactly that
			// level, a higher one comes back, or null.
			while (oRet != null && oRet.Level > iLevel)
			{
				oRet = oRet.Parent;
			}
			return oRet;
		}

		public void SetContentCounts(SeriesStructureContentCounts[] aCounts)
		{
			// New counts are combined with those already cached by
			// `SeriesStructureContentCounts.Merge`, then pushed to the nodes.
			m_aContentCounts = SeriesStructureContentCounts.Merge(m_aContentCounts, aCounts);
			RefreshContentCounts();
		}

		/// <summary>
		/// Applies only `ExerciseCount`. Counts whose id has no node are skipped, and nodes with no
		/// entry keep their current value.
		/// </summary>
		private void RefreshContentCounts()
		{
			if (m_aContentCounts != null)
			{
				TreeData oModify;
				foreach (SeriesStructureContentCounts oCount in m_aContentCounts)
				{
					if (m_oTreeDataDict.TryGetValue(oCount.SeriesStructureID, out oModify))
					{
						oModify.ExerciseCount = oCount.ExerciseCount;
					}
				}
			}
		}

		/// <summary>
		/// Clears the cache and nulls `ExerciseCount` on every registered node; the setter notifies
		/// only nodes that had a value.
		/// </summary>
		public void ResetContentCounts()
		{
			m_aContentCounts = null;
			foreach (TreeData oModify in m_oTreeDataDict.Values)
			{
				oModify.ExerciseCount = null;
			}
		}
	}
}
