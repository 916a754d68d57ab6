using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using SharedElements;
using SharedElements.Tools;
using Xunit;

namespace Lift.Tests
{
    public class SharedElementsTests
    {
        public class Row
        {
            public string Name { get; set; }
            public int Points { get; set; }
        }

        // A grid sorts its rows through the IBindingList of the binding source, and the sort
        // is applied again after the rows change.
        [Fact]
        public void SortableBindingSource_SortsBoundListAndReappliesSort()
        {
            List<Row> oRows = new List<Row> { new Row { Name = "b", Points = 2 }, new Row { Name = "c", Points = 3 }, new Row { Name = "a", Points = 1 } };
            SortableBindingSource oSource = new SortableBindingSource(new Container());
            oSource.DataSource = oRows;
            int iResets = 0;
            oSource.ListChanged += (s, e) => { if (e.ListChangedType == ListChangedType.Reset) iResets++; };

            IBindingList oBindingList = oSource;
            oBindingList.ApplySort(TypeDescriptor.GetProperties(typeof(Row))["Points"], ListSortDirection.Descending);
            Assert.Equal(new[] { "c", "b", "a" }, oRows.Select(r => r.Name));
            Assert.True(oBindingList.IsSorted);

            // While changes are ignored the re-sort raises nothing; switching back raises one reset.
            oRows[2].Points = 9;
            int iResetsBefore = iResets;
            oSource.IgnoreChanges = true;
            oSource.ApplyExistingSort();
            Assert.Equal(new[] { "a", "c", "b" }, oRows.Select(r => r.Name));
            Assert.Equal(iResetsBefore, iResets);
            oSource.IgnoreChanges = false;
            Assert.Equal(iResetsBefore + 1, iResets);
        }

        // Collection helpers shuffle without losing or doubling items, honour the limit,
        // build union and difference of two lists, and sort with any comparer (the ordinal one
        // returns character differences, not just 1).
        [Fact]
        public void CollectionServices_RandomizeUnionDifferenceAndSort()
        {
            IList oList = new ArrayList { 1, 2, 3, 4, 5, 6 };
            IList oShuffled = CollectionServices.RandomizeIList(oList);
            Assert.Equal(new object[] { 1, 2, 3, 4, 5, 6 }, oShuffled.Cast<object>().OrderBy(o => o));
            Assert.Equal(new object[] { 1, 2, 3, 4, 5, 6 }, oList.Cast<object>());
            Assert.Equal(2, CollectionServices.RandomizeIList(oList, 2).Count);

            IList oOther = new ArrayList { 5, 6, 7 };
            Assert.Equal(new object[] { 1, 2, 3, 4, 5, 6, 7 }, CollectionServices.Union(oList, oOther).Cast<object>());
            Assert.Equal(new object[] { 1, 2, 3, 4 }, CollectionServices.Intersection(oList, oOther).Cast<object>());

            Collection<string> oWords = new Collection<string> { "d", "a", "c", "b" };
            CollectionServices.Sort(oWords, StringComparer.Ordinal);
            Assert.Equal(new[] { "a", "b", "c", "d" }, oWords);
        }
    }
}
