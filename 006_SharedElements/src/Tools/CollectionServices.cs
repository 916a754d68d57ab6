using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using System.Windows;
using log4net;

namespace SharedElements.Tools
{
	/// <summary>
	/// This static class provides some services for handling collections
	/// </summary>
	public static class CollectionServices
	{
		#region fields
		static ILog log = LogManager.GetLogger(typeof(CollectionServices));
		#endregion

		#region Collections sort, randomize, union, intersection

		/// <summary>
		/// Stable insertion sort in place; an element moves left while its predecessor compares
		/// greater.
		/// </summary>
		public static void Sort<T, S>(T oCollection, IComparer<S> comparer) 
			where T : Collection<S>
		{
			for (int i = 1; i < oCollection.Count; i++)
			{
				S value = oCollection[i];
				int j = i;
				// Shifts larger predecessors one slot right until the insertion point for value is
				// found.
				for (; j > 0 && comparer.Compare(oCollection[j - 1], value) > 0; j--)
				{
					oCollection[j] = oCollection[j - 1];
				}
				oCollection[j] = value;
			}
		}

		#region IList

		/// <summary>
		/// Create a new Shuffled IList from an Existing List
		/// </summary>
		/// <param name="oList"></param>
		/// <returns></returns>
		public static IList RandomizeIList(IList oList)
		{
			return RandomizeIList(oList, int.MaxValue);
		}

		/// <summary>
		/// Create a new Shuffled IList from an Existing List
		/// </summary>
		/// <param name="oList">List to prepare. </param>
		/// <param name="iLimit">Maximum Items int new List.</param>
		/// <returns></returns>
		public static IList RandomizeIList(IList oList, int iLimit)
		{

			// The input list is copied and never modified; each pick removes from the copy, so no
			// item is drawn twice.
			IList oNewIList = new ArrayList();
			IList exisitingItems = new ArrayList(oList); //copy the old list
			// Stops at iLimit items or when the copy is empty; a limit of zero or less returns an
			// empty list.
			while (exisitingItems.Count > 0 && oNewIList.Count < iLimit)
			{
				int index = Randomizer.Instance.Next(exisitingItems.Count);
				oNewIList.Add(exisitingItems[index]);
				exisitingItems.RemoveAt(index);
			}

			return oNewIList;
		}
		#endregion

		#region List
		/// <summary>
		/// Create a new Shuffled List from an Existing List
		/// </summary>
		/// <param name="oList"></param>
		/// <returns></returns>
		public static List<T> RandomizeList<T>(List<T> oList)
		{
			return RandomizeList<T>(oList, int.MaxValue);
		}

		/// <summary>
		/// Create a new Shuffled List from an Existing List
		/// </summary>
		/// <param name="oList">List to prepare. </param>
		/// <param name="iLimit">Maximum Items int new List.</param>
		/// <returns></returns>
		public static List<T> RandomizeList<T>(List<T> oList, int iLimit)
		{
			List<T> newList = new List<T>();
			List<T> exisitingItems = new List<T>(oList); //copy the old list
			while (exisitingItems.Count > 0 && newList.Count < iLimit)
			{
				int index = Randomizer.Instance.Next(exisitingItems.Count);
				newList.Add(exisitingItems[index]);
				exisitingItems.RemoveAt(index);
			}
			return newList;
		}
		#endregion

		#region Collection
		/// <summary>
		/// Create a new Shuffled Collection from an Existing Collection
		/// </summary>
		/// <param name="oCollection"></param>
		/// <returns></returns>
		public static Collection<T> RandomizeCollection<T>(this Collection<T> oCollection)
		{
			// Always returns every item; unlike the list variants there is no limit.
			Collection<T> newCollection = new Collection<T>();
			Collection<T> exisitingItems = new Collection<T>(); //copy the old collection
			AddRange(exisitingItems, oCollection);
			while (exisitingItems.Count > 0)
			{
				int index = Randomizer.Instance.Next(exisitingItems.Count);
				newCollection.Add(exisitingItems[index]);
				exisitingItems.RemoveAt(index);
			}

			return newCollection;
		}

		#endregion

		#region Copy

		/// <summary>
		/// Copy IList to Typed List
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="oList"></param>
		/// <returns></returns>
		public static List<T> CopyIntoTypedList<T>(IList oList)
		{
			List<T> oNewList = new List<T>();
			for (int i = 0; i < oList.Count; i++)
			{
				// Throws InvalidCastException on the first element that is not a T.
				oNewList.Add((T)oList[i]);
			}

			return oNewList;
		}
		#endregion

		#region union and intersection

		// Generate the union of lists A and B
		public static IList Union(IList oListA, IList oListB)
		{
			// Items of A come first in their order, then new items of B; duplicates within either
			// list are also dropped, using Contains equality.
			IList oUnion = new ArrayList();

			foreach (object oValue in oListA)
            {
                if (!oUnion.Contains(oValue))
                {
                    oUnion.Add(oValue);
                }
            }
			foreach (object oValue in oListB)
            {
                if (!oUnion.Contains(oValue))
                {
                    oUnion.Add(oValue);
                }
            }

			return oUnion;
		}

		// Generate the intersection of lists A and B - i.e. all elements in A which are not in B
		public static IList Intersection(IList oListA, IList oListB)
		{
			// Despite the name this is the difference A minus B; duplicates in A are kept.
			IList oIntersection = new ArrayList();

			foreach (object oValue in oListA)
			{
				if (!oListB.Contains(oValue))
				{
					oIntersection.Add(oValue);
				}
			}

			return oIntersection;
		}
		#endregion
		#endregion

		#region Extensions for IEnumerable and objects

		public static string CreateFormattedString(string[] aSourceArray, string strDelimiter, bool bWithLineFeed)
		{
			string sRetString = "";

			for (int i = 0; i < aSourceArray.Length; i++)
			{
				string sString = aSourceArray[i];

				// Every element is followed by a space pair or line feed, including the last, so
				// "a","b" with ";" and no line feed gives "a;  b  ".
				sRetString += sString;

				if (i < aSourceArray.Length - 1)
				{
					sRetString += strDelimiter;
				}

				if (bWithLineFeed)
				{
					sRetString += "\n";
				}
				else
				{
					sRetString += "  ";
				}
			}

			return sRetString;
		}
		#endregion

		#region Extensionmethods for List

		public static void AddRange<T>(this List<T> collection, IEnumerable<T> values)
		{
			foreach (T value in values)
			{
				collection.Add(value);
			}
		}

		public static void AddRange<T>(this Collection<T> collection, IEnumerable<T> values)
		{
			foreach (T value in values)
			{
				collection.Add(value);
			}
		}

		public static T Find<T>(this List<T> collection, Predicate<T> predicate)
		{
			foreach (T t in collection)
			{
				if (predicate(t))
					return t;
			}

			return default(T);
		}

		public static List<T> FindAll<T>(this List<T> collection, Predicate<T> predicate)
		{
			List<T> list = new List<T>();

			foreach (T t in collection)
			{
				if (predicate(t))
					list.Add(t);
			}

			return list;
		}

		public static int FindIndex<T>(this List<T> collection, Predicate<T> predicate)
		{
			return FindIndex(collection, 0, predicate);
		}

		public static int FindIndex<T>(this List<T> collection, int startIndex, Predicate<T> predicate)
		{
			return FindIndex(collection, startIndex, collection.Count, predicate);
		}

		public static int FindIndex<T>(this List<T> collection, int startIndex, int count, Predicate<T> predicate)
		{
			// count acts as an exclusive end index, not a number of items from startIndex.
			for (int i = startIndex; i < count; i++)
			{
				if (predicate(collection[i]))
					return i;
			}

			return -1;
		}

		public static T FindLast<T>(this List<T> collection, Predicate<T> predicate)
		{
			for (int i = collection.Count - 1; i >= 0; i--)
			{
				if (predicate(collection[i]))
					return collection[i];
			}

			return default(T);
		}

		public static int FindLastIndex<T>(this List<T> collection, Predicate<T> predicate)
		{
			return FindLastIndex(collection, collection.Count - 1, predicate);
		}

		public static int FindLastIndex<T>(this List<T> collection, int startIndex, Predicate<T> predicate)
		{
			// Searches from startIndex back to index 0; checked throws OverflowException if
			// startIndex is int.MaxValue.
			return FindLastIndex(collection, startIndex, checked(startIndex + 1), predicate);
		}


		public static int FindLastIndex<T>(this List<T> collection, int startIndex, int count, Predicate<T> predicate)
		{
			// Walks backwards over count items ending at startIndex.
			for (int i = startIndex; i > (startIndex - count); i--)
			{
				if (predicate(collection[i]))
					return i;
			}

			return -1;
		}

		public static void ForEach<T>(this List<T> collection, Action<T> action)
		{
			foreach (T t in collection)
			{
				action(t);
			}
		}

		public static int RemoveAll<T>(this List<T> collection, Predicate<T> match)
		{
			int i = 0;
			for (int j = 0; j < collection.Count; j++)
			{
				if (match(collection[j]))
				{
					// Remove deletes the first equal element, which is the one at j or an earlier
					// equal one already tested; j-- revisits the slot that shifted into place.
					collection.Remove(collection[j]);
					i++;
					j--;
				}
			}
			return i;
		}

		public static bool TrueForAll<T>(this List<T> collection, Predicate<T> match)
		{
			foreach (T t in collection)
			{
				if (!match(t))
					return false;
			}

			return true;
		}

		#endregion

		#region Extension List for Datagrids

		public static List<T> GetTypedList<T>(this IEnumerable<object> oCollection)
		{
			List<T> oNewCollection = new List<T>();
			foreach (object oItem in oCollection)
			{
				// Items of other types, and nulls, are silently skipped.
				if (oItem is T)
				{
					oNewCollection.Add((T)oItem);
				}
			}

			return oNewCollection;
		}

		public static List<T> GetTypedList<T>(this IEnumerable oCollection)
		{
			List<T> oNewCollection = new List<T>();
			foreach (object oItem in oCollection)
			{
				if (oItem is T)
				{
					oNewCollection.Add((T)oItem);
				}
			}

			return oNewCollection;
		}
		#endregion

		#region compare tranlations of analysis questions
		/// <summary>
		/// This methode compares a string containing tranlations delimited by commas or semicolons with a given list of correct translation answers.
		/// </summary>
		/// <param name="strUserAnswer">The users answer that shoul be checkd. Translations have to be delimited by "," or ";". Translations are always written in lower letters.</param>
		/// <param name="oCorrectAnswers">A list wich holds all translation solutions</param>
		/// <returns>true if the translation in the users answer is a correct solution, false if it isn't</returns>
		public static bool compareTranslation(string strUserAnswer, List<string> oCorrectAnswers)
		{
			// Upper-cases and strips blanks around commas so "a , b" and "A,B" compare equal.
			strUserAnswer = unifyString(strUserAnswer);
			// An answer of only commas or blanks is rejected.
			if (strUserAnswer.Replace(",", "").Length == 0)
			{
				return false;
			}

			// One bit per character; the answer passes this stage only if every character, commas
			// included, is covered by some whole solution found between commas.
			BitArray oIsSetCompleteArray = new BitArray(strUserAnswer.Length, false);
			// Maps each start offset to the solutions that match there as a complete comma-bounded
			// item.
			ListDictionary oStartPositionToGraphHash = new ListDictionary(); // key: int-StartPosition (each part of answer string, that is a correct translation, starts somewere); value: IList of GraphMember

			// iterate through all translations marked as correct translations
			for (int i = 0; i < oCorrectAnswers.Count; i++)
			{
				string strSolutionString = unifyString(oCorrectAnswers[i]);
				GraphMember oGraphMember = null;
				// Finds every occurrence, including overlapping ones, by resuming one character
				// after each hit.
				for (int iFoundIndex = 0; iFoundIndex > -1; )
				{
					iFoundIndex = strUserAnswer.IndexOf(strSolutionString, iFoundIndex);
					if (iFoundIndex > -1)
					{
						if (oGraphMember == null)
						{
							oGraphMember = new GraphMember(strSolutionString);
						}
						oGraphMember.addPosition(iFoundIndex);

						// A match only counts if it starts the answer or follows a comma and ends
						// at the answer end or before a comma, so "CAT" inside "CATS" is ignored.
						if (iFoundIndex == 0 || string.Equals(strUserAnswer.Substring(iFoundIndex - 1, 1), ",", System.StringComparison.Ordinal))
						{
							if (iFoundIndex + strSolutionString.Length == strUserAnswer.Length || string.Equals(strUserAnswer.Substring(oGraphMember.getEndPosition(iFoundIndex), 1), ",", System.StringComparison.Ordinal))
							{
								// The end bound includes the following comma; setBitArry clips it
								// to the array length.
								setBitArry(oIsSetCompleteArray, iFoundIndex, iFoundIndex + strSolutionString.Length + 1);

								List<GraphMember> oGraphMemberList = oStartPositionToGraphHash[iFoundIndex] as List<GraphMember>;
								if (oGraphMemberList == null)
								{
									oGraphMemberList = new List<GraphMember>();
								}
								oGraphMemberList.Add(oGraphMember);
								oStartPositionToGraphHash[iFoundIndex] = oGraphMemberList;
							}
						}
						// move to next position from where IndexOf() is to start searching in next iteration, if there still is a next
						iFoundIndex++;
					}
				}
			}

			// Cheap rejection before the search: some character belongs to no accepted solution.
			if (!isSetComplete(oIsSetCompleteArray))
			{
				return false;
			}

			// Then proves the answer can be split left to right into a chain of solutions, each
			// starting right after the previous comma.
			return compareTranslationRecursive(strUserAnswer, oStartPositionToGraphHash, 0, "");
		}

		private static bool compareTranslationRecursive(string strAnswer, ListDictionary oGraphHash, int iNextPosition, string strActualAnswer)
		{
			// No solution begins at this offset, so this path is a dead end.
			List<GraphMember> oGraphMemberList = oGraphHash[iNextPosition] as List<GraphMember>;
			if (oGraphMemberList == null || oGraphMemberList.Count == 0)
			{
				return false;
			}
			bool bIsCorrect = false;
			for (int i = 0; i < oGraphMemberList.Count; i++)
			{
				GraphMember oGraphMember = oGraphMemberList[i];
				// isUsed blocks the same member from re-entering its own chain during one descent.
				if (!oGraphMember.isUsed)
				{
					oGraphMember.isUsed = true;

					if (oGraphMember.getEndPosition(iNextPosition) == strAnswer.Length)
					{
						// Rebuilds the joined chain and compares it to the answer as a consistency
						// check; a mismatch is only logged.
						string str = iNextPosition == 0 ? oGraphMember.SolutionString : $"{strActualAnswer},{oGraphMember.SolutionString}";
						if (!str.Equals(strAnswer))
						{
							log.Error("Fehler im Algorithmus zur Übersetzungsüberprüfung.");
						}
						else
						{
							bIsCorrect = true;
							break;
						}
					}

					if (iNextPosition == 0)
					{
						// Continues after the comma that follows this solution.
						bIsCorrect = compareTranslationRecursive(strAnswer, oGraphHash, oGraphMember.getEndPosition(iNextPosition) + 1, oGraphMember.SolutionString);
					}
					else
					{
						bIsCorrect = compareTranslationRecursive(strAnswer, oGraphHash, oGraphMember.getEndPosition(iNextPosition) + 1, $"{strActualAnswer},{oGraphMember.SolutionString}");
					}

					if (bIsCorrect)
					{
						break;
					}
					// if GraphMemberHash at new position is empty, the actual graphmember cannot be a part of the solution
					List<GraphMember> oList = oGraphHash[oGraphMember.getEndPosition(iNextPosition) + 1] as List<GraphMember>;
					if (oList == null || oList.Count == 0)
					{
						// A member followed by no candidate is pruned from this offset so later
						// attempts skip it; i-- keeps the loop on the next entry.
						oGraphMember.removePosition(iNextPosition);
						oGraphMemberList.Remove(oGraphMember);
						i--;
					}
					// every used member that did not lead to an solution is released again
					oGraphMember.isUsed = false;
				}
			}
			return bIsCorrect;
		}
		#endregion

		#region util methodes for comparation
		/// <summary>
		/// Both passes loop until no change so runs of blanks around a comma collapse fully, e.g.
		/// "A  ,  B" becomes "A,B".
		/// </summary>
		private static string unifyString(string parameterString)
		{
			string retString = parameterString.Trim().ToUpper(CultureInfo.InvariantCulture);
			int iLengthOfChangedString;
			do
			{
				iLengthOfChangedString = retString.Length;
				retString = retString.Replace(", ", ",");
			}
			while (iLengthOfChangedString != retString.Length);

			do
			{
				iLengthOfChangedString = retString.Length;
				retString = retString.Replace(" ,", ",");
			}
			while (iLengthOfChangedString != retString.Length);
			return retString;
		}

		private static void setBitArry(BitArray oBitArray, int iStartPos, int iEndPos)
		{
			for (int i = iStartPos; i <= iEndPos && i < oBitArray.Length; i++)
			{
				oBitArray.Set(i, true);
			}
		}

		/// <summary>
		/// Empty array counts as complete.
		/// </summary>
		private static bool isSetComplete(BitArray oBitArray)
		{
			foreach (bool bool1 in oBitArray)
			{
				if (!bool1)
				{
					return false;
				}
			}
			return true;
		}

		#endregion
	}
}
