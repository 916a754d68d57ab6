/*
 * Data-contract record holding an exercise count for each series structure, plus a merge that
 * combines two arrays keyed by SeriesStructureID. Source entries replace target entries that have
 * the same ID. Target entries with no match in the source come first, and all source entries
 * follow in their own order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Talsara.Converter;
using LiftServicesDB.EntityDataModel;

namespace LiftServicesDB.Util
{
	[DataContractAttribute]
	public class SeriesStructureContentCounts
	{
		int m_iSeriesStructureID;
		/// <summary>
		/// Null means no count has been set, which is distinct from a count of 0.
		/// </summary>
		int? m_iExerciseCount;

		public SeriesStructureContentCounts(int iSeriesStructureID)
		{
			m_iSeriesStructureID = iSeriesStructureID;
		}

		[DataMemberAttribute]
		public int SeriesStructureID
		{
			get { return m_iSeriesStructureID; }
			set { m_iSeriesStructureID = value; }
		}

		[DataMemberAttribute]
		public int? ExerciseCount
		{
			get { return m_iExerciseCount; }
			set { m_iExerciseCount = value; }
		}

		/// <summary>
		/// Example: target IDs 1, 2, 3 and source IDs 2, 4 give 1, 3 from the target and then 2, 4
		/// from the source. ToDictionary throws if the source holds the same ID twice, while
		/// duplicate IDs in the target are all kept.
		/// </summary>
		internal static SeriesStructureContentCounts[] Merge(
			SeriesStructureContentCounts[] aTarget,
			SeriesStructureContentCounts[] aSource)
		{
			// A null side returns the other array itself, not a copy, and if both are null the
			// result is null.
			if (aTarget == null)
			{ return aSource; }
			if (aSource == null)
			{ return aTarget; }

			Dictionary<int, SeriesStructureContentCounts> aSourceDict =
				aSource.ToDictionary(s => s.SeriesStructureID);

			List<SeriesStructureContentCounts> aResult = new List<SeriesStructureContentCounts>();
			foreach (SeriesStructureContentCounts oCounts in aTarget)
			{
				if (!aSourceDict.ContainsKey(oCounts.SeriesStructureID))
				{ aResult.Add(oCounts); }
			}
			foreach (SeriesStructureContentCounts oCounts in aSource)
			{ aResult.Add(oCounts); }
			return aResult.ToArray();
		}
	}
}
