/*
 * Builds a TreeData node tree that mirrors a tree of Category entities, keeps it in step with that
 * tree, and converts nodes back into Category objects. Two dictionaries keyed by Id hold the known
 * Category and TreeData objects. FillDict fills the first and Convert(Category) fills the second,
 * and later lookups (IsReadOnly, Convert(TreeData), GetByID, the content counts) go through them.
 * Refresh either rebuilds everything or splices one rebuilt subtree into the existing tree, then
 * reapplies the stored content counts that SetContentCounts merges in and ResetContentCounts
 * clears.
 */
using System;
using System.Collections.Generic;
using LiftServicesDB.EntityDataModel;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace LiftServicesDB.Util
{
	public class CategoryTreeDataConverter : AbstractTreeDataConverter
	{
		/// <summary>
		/// The constructor is private, so this is the way to get an instance, and Init runs at
		/// once; HideEmptyLicenceTreeNodes, set afterwards, is therefore false while the first tree
		/// is built and only counts for later Init or Refresh calls.
		/// </summary>
		public static CategoryTreeDataConverter GetInstance(Category oRoot)
		{
			CategoryTreeDataConverter oInstance = new CategoryTreeDataConverter();
			oInstance.Init(oRoot);
			return oInstance;
		}

		private Category m_oRootCategory = null;
		private TreeData m_oRootData = null;

		/// <summary>
		/// The Category dictionary keeps the first object seen for an Id, while the TreeData
		/// dictionary always keeps the latest node built for it.
		/// </summary>
		private Dictionary<int, Category> m_oCategoryDict = new Dictionary<int, Category>();
		private Dictionary<int, TreeData> m_oTreeDataDict = new Dictionary<int, TreeData>();

		private CategoryTreeDataConverter() { }

		public override TreeData TreeDataRoot
		{
			get
			{
				return m_oRootData;
			}
		}

		public delegate bool IsReadOnlyDelegate(Category oCat);

		public IsReadOnlyDelegate IsReadOnlyObserver
		{
			get;
			set;
		}

		/// <summary>
		/// Both dictionaries are cleared first because FillDict only adds Ids not yet present, so
		/// stale entries would otherwise win over the new root's categories; stored content counts
		/// are not reapplied here, Refresh does that.
		/// </summary>
		public void Init(Category oRoot)
		{
			m_oRootCategory = oRoot;

			m_oCategoryDict.Clear();
			m_oTreeDataDict.Clear();
			FillDict(oRoot);

			m_oRootData = Convert(oRoot, true);
		}

		/// <summary>
		/// The base rule applies when no observer is set, the node is null or Convert yields no
		/// Category; note that the Convert call also writes the node's Name, IsLeaf, Level,
		/// OrderNumber and HasChildren into the cached Category.
		/// </summary>
		public override bool IsReadOnly(TreeData oTreeData)
		{
			if ((oTreeData != null) && (IsReadOnlyObserver != null))
			{
				Category oCategory = Convert(oTreeData);
				if (oCategory != null)
				{
					return IsReadOnlyObserver(oCategory);
				}
			}
			return base.IsReadOnly(oTreeData);
		}

		public void Refresh(Category oSubTreeRoot)
		{
			Refresh(oSubTreeRoot, true);
		}

		/// <summary>
		/// A root without Parent rebuilds everything through Init. Otherwise the subtree's Ids are
		/// dropped from the Category dictionary and re-added from the new objects, and the
		/// converted subtree replaces the node with the same Id under the root. Counts are
		/// reapplied because new nodes start without them, and bResetTreeState only decides whether
		/// the before and after hooks run.
		/// </summary>
		public void Refresh(Category oSubTreeRoot, bool bResetTreeState)
		{
			if (bResetTreeState)
			{
				OnBeforeRefresh();
			}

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

			RefreshContentCounts();

			if (bResetTreeState)
			{
				OnAfterRefresh();
			}
		}

		/// <summary>
		/// Depth-first search for a child whose Id equals the new subtree's; the match is swapped
		/// in and the loop over that level stops, earlier siblings having already been searched.
		/// Children are copied with ToArray because ReplaceChild changes the collection, and with
		/// no matching Id nothing changes.
		/// </summary>
		public override void Replace(TreeData oParent, TreeData oNewSubTree)
		{
			int i = 0;
			foreach (TreeData oCurrent in oParent.Children.ToArray())
			{
				if (oCurrent.Id == oNewSubTree.Id)
				{
					oParent.ReplaceChild(oCurrent, oNewSubTree);
					break;
				}

				// rekursiv
				Replace(oCurrent, oNewSubTree);

				++i;
			}
		}

		/// <summary>
		/// Descent stops at the first Id not in the dictionary; it walks the Children of the object
		/// passed in, which in Refresh is the new Category rather than the cached one.
		/// </summary>
		private void RemoveSubtree(Category oSubTreeRoot)
		{
			Category oCategory;
			if (!m_oCategoryDict.TryGetValue(oSubTreeRoot.Id, out oCategory)) return;
			m_oCategoryDict.Remove(oSubTreeRoot.Id);

			foreach (Category oChild in oSubTreeRoot.Children)
			{
				RemoveSubtree(oChild);
			}
		}

		/// <summary>
		/// Convert may create a new Category that does not carry the node's Id yet, so the Id is
		/// copied before the Category is registered; children of a node marked HaveToLoadDB are not
		/// walked.
		/// </summary>
		public override void FillDict(TreeData oTreeData)
		{
			Category oCat = Convert(oTreeData);
			if (oCat != null && oTreeData.Id != null)
				oCat.Id = oTreeData.Id.Value;
			FillDict(oCat);

			if (!oTreeData.HaveToLoadDB)
			{
				// Alle Child-TreeDatas auch behandeln...
				foreach (TreeData oChild in oTreeData.Children)
				{
					FillDict(oChild);
				}
			}
		}

		/// <summary>
		/// With HideEmptyLicenceTreeNodes set, a category whose LicencePacketExerciseCount is zero
		/// is skipped together with its whole subtree.
		/// </summary>
		private void FillDict(Category oCat)
		{
			if (HideEmptyLicenceTreeNodes && oCat != null && oCat.LicencePacketExerciseCount == 0)
				return;

			if (oCat != null)
			{
				// diese Kategorie merken...
				if (!m_oCategoryDict.ContainsKey(oCat.Id))
				{
					m_oCategoryDict.Add(oCat.Id, oCat);
				}

				Category oParent;
				// When the parent's Id is cached, the entity is detached, any child with the same
				// Id is removed from the cached parent's Children, and the entity is attached to
				// that cached parent, so the parent ends up holding this object instead of another
				// instance with that Id.
				if (oCat.Parent != null && m_oCategoryDict.TryGetValue(oCat.Parent.Id, out oParent))
				{
					oCat.Parent = null;
					RemoveByID(oParent.Children, oCat.Id);
					oCat.Parent = oParent;
				}

				// Alle Child-Categories auch behandeln...
				foreach (Category oChild in oCat.Children.ToArray())
				{
					// The loop runs over a copy because this recursive call can detach and
					// reattach children, which changes oCat.Children.
					FillDict(oChild);
				}
			}
		}

		/// <summary>
		/// Only the first match is removed, and returning at once keeps the foreach from continuing
		/// over the collection it just changed.
		/// </summary>
		public void RemoveByID(EntityCollection<Category> oChildren, int iID)
		{
			foreach (Category oChild in oChildren)
			{
				if (oChild.Id == iID)
				{
					oChildren.Remove(oChild);
					return;
				}
			}
		}

		private CategoryContentCounts[] m_aContentCounts = null;

		public void SetContentCounts(CategoryContentCounts[] aCounts)
		{
			// evt. vorhandene Daten nicht überschreiben...
			m_aContentCounts = CategoryContentCounts.Merge(m_aContentCounts, aCounts);
			// The merged array is applied to the current tree straight away and reapplied by
			// RefreshContentCounts after each Refresh.
			RefreshContentCounts();
		}

		/// <summary>
		/// Counts for Ids without a TreeData node, for example hidden categories, are skipped, and
		/// null counts are copied onto the node as null.
		/// </summary>
		private void RefreshContentCounts()
		{
			if (m_aContentCounts != null)
			{
				foreach (CategoryContentCounts oCounts in m_aContentCounts)
				{
					TreeData oTreeData;
					if (m_oTreeDataDict.TryGetValue(oCounts.CategoryID, out oTreeData))
					{
						oTreeData.ExerciseCount = oCounts.ExerciseCount;
						oTreeData.DocumentCount = oCounts.DocumentCount;
					}
				}
			}
		}

		/// <summary>
		/// Clears both counts on every registered node, and drops the stored array so that later
		/// refreshes do not bring the counts back.
		/// </summary>
		public void ResetContentCounts()
		{
			m_aContentCounts = null;
			foreach (TreeData oTreeData in m_oTreeDataDict.Values)
			{
				oTreeData.ExerciseCount = null;
				oTreeData.DocumentCount = null;
			}
		}

		/// <summary>
		/// Children with a zero count are skipped when HideEmptyLicenceTreeNodes is set, but the
		/// category passed in is never filtered. Remove before Add lets a rebuilt node replace the
		/// old entry for its Id instead of throwing on a duplicate key.
		/// </summary>
		public TreeData Convert(Category oCat, bool bIncludeChildren)
		{
			if (oCat == null)
				return null;

			TreeData oData = GetTreeData(oCat);
			if (bIncludeChildren)
			{
				foreach (Category oChild in oCat.Children)
				{
					if(!HideEmptyLicenceTreeNodes || oChild.LicencePacketExerciseCount > 0)
						oData.AddChild(Convert(oChild, true));
				}
			}

			// neuen TreeData im Dictionary merken...
			if (oData != null)
			{
				oData.EntityKey = oCat.EntityKey;
				if (oData.Id != null)
				{
					m_oTreeDataDict.Remove(oData.Id.Value); // Vorhandenes auf alle Fälle überschreiben...
					m_oTreeDataDict.Add(oData.Id.Value, oData);
				}
			}

			return oData;
		}

		/// <summary>
		/// ParentId stays null for a category without Parent, and every node built here is marked
		/// LoadedFromDB.
		/// </summary>
		private TreeData GetTreeData(Category oCat)
		{
			if (oCat == null)
				return null;

			TreeData oData = new TreeData(oCat);
			oData.Id = oCat.Id;
			if (oCat.Parent != null)
			{
				oData.ParentId = oCat.Parent.Id;
			}
			oData.Name = oCat.Name;
			oData.IsLeaf = oCat.IsLeaf;
			oData.Level = oCat.Level;
			oData.OrderNumber = oCat.OrderNumber;
			oData.HasChildren = oCat.HasChildren;

			oData.LoadedFromDB = true;
			oData.EntityKey = oCat.EntityKey;
			return oData;
		}

		/// <summary>
		/// A cached Category for the node's Id is reused, gets the node's fields written back and
		/// is linked to the parent if it has none. Otherwise a new Category is created under the
		/// resolved parent. Without a parent an unknown or null Id yields null, and a new Category
		/// does not get the node's Id here; FillDict(TreeData) sets it.
		/// </summary>
		public Category Convert(TreeData oData)
		{
			Category oCat = null;
			if (oData != null)
			{
				Category oParent = GetCompleteParentPath(oData);

				if (oData.Id != null)
				{
					if (m_oCategoryDict.ContainsKey(oData.Id.Value))
					{
						oCat = m_oCategoryDict[oData.Id.Value];
						if (oCat.Parent == null)
						{
							oCat.Parent = oParent;
						}

						oCat.Name = oData.Name;
						oCat.IsLeaf = oData.IsLeaf;
						oCat.Level = oData.Level;
						oCat.OrderNumber = oData.OrderNumber;
						oCat.HasChildren = oData.HasChildren;
					}
					else
					{
						// Dann nicht im Dictionary, d.h. neu...
						if (oParent != null)
						{
							oCat = Category.CreateNew(oParent, oData.Name, oData.IsLeaf);
						}
					}
				}
				else
				{
					if (oParent != null)
					{
						oCat = Category.CreateNew(oParent, oData.Name, oData.IsLeaf);
					}
				}
			}

			if (oCat != null)
			{
				oCat.EntityKey = oData.EntityKey;
			}

			return oCat;
		}

		/// <summary>
		/// Walks up from the parent while Level is above 1, linking each cached ancestor to its
		/// cached parent; for example a Level 3 parent gets its Level 2 parent, that one its Level
		/// 1 parent, and the walk stops. An ancestor Id missing from the cache leaves oCurrent null
		/// and ends the walk.
		/// </summary>
		private Category GetCompleteParentPath(TreeData oData)
		{
			Category oParent = null;
			if ((oData != null) && (oData.ParentId != null))
			{
				m_oCategoryDict.TryGetValue(oData.ParentId.Value, out oParent);
			}
			if (oParent != null)
			{
				Category oCurrent = oParent;
				Category oHelp = oParent;
				while ((oCurrent != null) && (oCurrent.Level > 1))
				{
					if (m_oCategoryDict.TryGetValue(oCurrent.Parent.Id, out oCurrent))
					{
						oHelp.Parent = oCurrent;
						oHelp = oCurrent;
					}
				}
			}
			return oParent;
		}

		public bool HideEmptyLicenceTreeNodes
		{
			get;
			set;
		}

		/// <summary>
		/// Returns null for an Id with no registered node.
		/// </summary>
		public override TreeData GetByID(int iID)
		{
			TreeData oData;
			m_oTreeDataDict.TryGetValue(iID, out oData);
			return oData;
		}
	}

	/// <summary>
	/// Counts for one category, marked for DataContract serialization; null means no count is
	/// known.
	/// </summary>
	[DataContract]
	public class CategoryContentCounts
	{
		private int m_iCategoryID;
		private int? m_iExerciseCount = null;
		private int? m_iDocumentCount = null;

		public CategoryContentCounts(int iCategoryID)
		{
			m_iCategoryID = iCategoryID;
		}

		[DataMember]
		public int CategoryID
		{
			get
			{
				return m_iCategoryID;
			}
			set
			{
				m_iCategoryID = value;
			}
		}

		[DataMember]
		public int? ExerciseCount
		{
			get
			{
				return m_iExerciseCount;
			}
			set
			{
				m_iExerciseCount = value;
			}
		}

		[DataMember]
		public int? DocumentCount
		{
			get
			{
				return m_iDocumentCount;
			}
			set
			{
				m_iDocumentCount = value;
			}
		}

		/// <summary>
		/// A null argument makes the method return the other array itself, not a copy, and the
		/// result is rebuilt only when both arrays are given.
		/// </summary>
		internal static CategoryContentCounts[] Merge(CategoryContentCounts[] aTarget, CategoryContentCounts[] aSource)
		{
			if (aTarget == null)
				return aSource;
			if (aSource == null)
				return aTarget;

			// aSource hat Priorität, d.h. die Einträge aus aSource werden in den Resultatarray übernommen (es sei denn,
			// aSource enthält gar keine Items.

			Dictionary<int, CategoryContentCounts> oDict = aSource.ToDictionary(c => c.CategoryID);
			// Target entries absent from the source come first, then every source entry: target
			// Ids {1, 2} and source Ids {2, 3} give [1, 2 from source, 3]. A duplicate CategoryID
			// in the source makes ToDictionary throw.
			List<CategoryContentCounts> oResult = new List<CategoryContentCounts>();
			foreach (CategoryContentCounts oCounts in aTarget)
			{
				if (!oDict.ContainsKey(oCounts.CategoryID))
				{
					oResult.Add(oCounts);
				}
			}
			foreach (CategoryContentCounts oCounts in aSource)
			{
				oResult.Add(oCounts);
			}
			return oResult.ToArray();
		}
	}
}
