// Stand-in for the vendor's ICollectionViewAdv, its view and PagedCollectionView (Syncfusion.Maui.Data): only the members this repository calls.
using System.Collections;
using Syncfusion.Maui.DataGrid;

namespace Syncfusion.Maui.Data
{
    /// <summary>What a grid shows of its items: records in display order, groups and summaries.</summary>
    public interface ICollectionViewAdv
    {
        /// <summary>Every record, in display order; grouped records follow their groups' order.</summary>
        IRecordsEntryList Records { get; }

        /// <summary>The top-level groups, or null when the view is not grouped.</summary>
        IReadOnlyList<Group>? Groups { get; }

        /// <summary>The root that holds the top-level groups, or null when the view is not grouped.</summary>
        Group? TopLevelGroup { get; }

        /// <summary>One description for each grouping level, outermost first.</summary>
        IReadOnlyList<PropertyGroupDescription> GroupDescriptions { get; }
    }

    public class PropertyGroupDescription
    {
        internal PropertyGroupDescription(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }

    /// <summary>
    /// The view of a grid's items: grouped by the grid's group column descriptions (groups in
    /// ascending key order), with the table, group and caption summaries the grid defines.
    /// </summary>
    public class CollectionViewAdv : ICollectionViewAdv
    {
        internal CollectionViewAdv(SfDataGrid grid, IEnumerable source)
        {
            Source = source;
            var records = source.Cast<object>().Select(item => new RecordEntry(item)).ToList();
            GroupDescriptions = grid.GroupColumnDescriptions.Select(description => new PropertyGroupDescription(description.ColumnName)).ToList();
            var displayed = new RecordsList();
            if (GroupDescriptions.Count > 0)
            {
                TopLevelGroup = new Group(null, 0, records.Count) { Groups = CreateGroups(grid, records, 1, displayed) };
            }
            else
            {
                displayed.AddRange(records);
            }

            displayed.TableSummaries.AddRange(grid.TableSummaryRows.Select(row => new SummaryRecordEntry(row, records)));
            Records = displayed;
        }

        public IRecordsEntryList Records { get; }

        public IReadOnlyList<Group>? Groups => TopLevelGroup?.Groups;

        public Group? TopLevelGroup { get; }

        public IReadOnlyList<PropertyGroupDescription> GroupDescriptions { get; }

        internal IEnumerable Source { get; }

        private List<Group> CreateGroups(SfDataGrid grid, List<RecordEntry> records, int level, RecordsList displayed)
        {
            string property = GroupDescriptions[level - 1].PropertyName;
            var groups = new List<Group>();
            foreach (var items in records.GroupBy(record => PropertyPath.GetValue(record.Data, property)).OrderBy(items => items.Key, Comparer<object?>.Default))
            {
                var members = items.ToList();
                var group = new Group(items.Key, level, members.Count)
                {
                    IsExpanded = grid.AutoExpandGroups,
                    Details = new GroupRecordEntry(grid.GroupSummaryRows.Select(row => new SummaryRecordEntry(row, members)).ToList()),
                    SummaryDetails = grid.CaptionSummaryRow == null ? null : new SummaryRecordEntry(grid.CaptionSummaryRow, members),
                };
                if (level < GroupDescriptions.Count)
                {
                    group.Groups = CreateGroups(grid, members, level + 1, displayed);
                }
                else
                {
                    var groupRecords = new RecordsList();
                    groupRecords.AddRange(members);
                    group.Records = groupRecords;
                    displayed.AddRange(members);
                }

                groups.Add(group);
            }

            return groups;
        }
    }

    /// <summary>A view over every item of a paged source. The grid does not page, so it never makes one.</summary>
    public class PagedCollectionView : CollectionViewAdv
    {
        internal PagedCollectionView(SfDataGrid grid, IEnumerable source)
            : base(grid, source)
        {
        }

        public bool UseOnDemandPaging { get; set; }

        /// <summary>Every item of the source, on every page.</summary>
        public IEnumerable GetInternalList()
        {
            return Source;
        }
    }
}
