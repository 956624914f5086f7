// Stand-in for the vendor's IRecordsEntryList, RecordsList, RecordEntry, Group and GroupRecordEntry (Syncfusion.Maui.Data): only the members this repository calls.
namespace Syncfusion.Maui.Data
{
    public interface IRecordsEntryList : IEnumerable<RecordEntry>
    {
        int Count { get; }

        RecordEntry this[int index] { get; }

        /// <summary>One entry for each table summary row of the grid, over every record.</summary>
        List<SummaryRecordEntry> TableSummaries { get; }
    }

    public class RecordsList : List<RecordEntry>, IRecordsEntryList
    {
        public List<SummaryRecordEntry> TableSummaries { get; } = new List<SummaryRecordEntry>();
    }

    /// <summary>A record: one item of the grid's source.</summary>
    public class RecordEntry
    {
        internal RecordEntry(object data)
        {
            Data = data;
        }

        public object Data { get; }
    }

    /// <summary>The records that share a key at one grouping level.</summary>
    public class Group
    {
        internal Group(object? key, int level, int itemsCount)
        {
            Key = key;
            Level = level;
            ItemsCount = itemsCount;
        }

        public object? Key { get; }

        /// <summary>1 for the outermost groups; 0 for the root.</summary>
        public int Level { get; }

        /// <summary>Number of records in the group, at any depth.</summary>
        public int ItemsCount { get; }

        /// <summary>Whether this entry is a group.</summary>
        public bool IsGroups => true;

        /// <summary>Whether the group holds records rather than groups.</summary>
        public bool IsBottomLevel => Groups == null;

        public bool IsExpanded { get; set; }

        public List<Group>? Groups { get; internal set; }

        /// <summary>The records of a bottom-level group.</summary>
        public IRecordsEntryList? Records { get; internal set; }

        /// <summary>The group's summaries, one for each group summary row of the grid.</summary>
        public GroupRecordEntry? Details { get; internal set; }

        /// <summary>The caption summary, when the grid has a caption summary row.</summary>
        public SummaryRecordEntry? SummaryDetails { get; internal set; }

        /// <summary>Fills {ColumnName}, {Key} and {ItemsCount} of the format for the group.</summary>
        public string GetGroupCaptionText(Group group, string format, string? columnName)
        {
            return format.Replace("{ColumnName}", columnName)
                .Replace("{Key}", Convert.ToString(group.Key))
                .Replace("{ItemsCount}", group.ItemsCount.ToString());
        }
    }

    public class GroupRecordEntry
    {
        internal GroupRecordEntry(List<SummaryRecordEntry> summaries)
        {
            Summaries = summaries;
        }

        public List<SummaryRecordEntry> Summaries { get; }
    }

    public static class EnumerableExtensions
    {
        public static int IndexOf<T>(this IEnumerable<T> source, T item)
        {
            int index = 0;
            foreach (T element in source)
            {
                if (EqualityComparer<T>.Default.Equals(element, item))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T element in source)
            {
                action(element);
            }
        }
    }

    /// <summary>Reads a dotted property path of an object.</summary>
    internal static class PropertyPath
    {
        internal static object? GetValue(object? data, string path)
        {
            foreach (string name in path.Split('.'))
            {
                data = data?.GetType().GetProperty(name)?.GetValue(data);
            }

            return data;
        }
    }
}
