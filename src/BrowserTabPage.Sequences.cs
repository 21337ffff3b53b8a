/*
 * Builds lazy sequences from item sets and tree nodes: criteria display lines, lookup names for a
 * node, and execution steps. BuildExecutionSteps expands sets into rows and groups them by a pair
 * built from the options. It then emits batched catalog steps or one task per row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class BrowserTabPage : TabPage {
    private IEnumerable<string> GetCriteriaLines(ItemSet set)
    {
        // A set that is neither visible nor checked yields no lines.
        if (set.IsVisible)
            yield return ResourceStrings.GetString(57980) + FormatPathPrefix(set.Criteria.Label, set.Criteria.LabelEnabled);

        if (set.IsChecked)
            yield return ResourceStrings.GetString(57767) + FormatPathPrefix(set.Criteria.Target, set.Criteria.TargetEnabled);
    }

    private static IEnumerable<string> GetNodeNames(TreeNode2 item)
    {
        if (item == null) yield break;

        yield return item.FullPath;

        yield return item.Key;

        yield return item.Name;

        // The counterpart's names follow the node's own.
        if (item.Counterpart != null)
        {
            yield return item.Counterpart.FullPath;

            yield return item.Counterpart.Key;

            yield return item.Counterpart.Name;
        }
    }

    private static IEnumerable<string> GetCandidateNames(TreeNode2 a)
    {
        if (a == null) yield break;
        yield return a.FullPath;
        yield return a.Key;
    }

    private static IEnumerable<ExecutionStep> BuildExecutionSteps(List<ItemSet> entries, ConfigItem3 options)
    {
        // One context builds every pair from the same options.
        var context = new GroupingContext { Options = options };

        var items = entries.SelectMany(DelegateCache.Instance.ExpandRows);

        var comparisons = items.GroupBy(context.BuildPair);

        foreach (var comparison in comparisons)
        {
            if (comparison.Key.Second)
            {
                // Rows sharing a key, compared ordinally, form one group, and Batch receives whole
                // groups with a size of 1000.
                foreach (var batch in CommonExtensions.Batch(comparison.GroupBy(DelegateCache.Instance.GetRowKey, StringComparer.Ordinal), 1000))
                {
                    var title = comparison.Key.First;
                    var groups = batch.ToArray();

                    yield return new ExecutionStep
                    {
                        source = new StringCatalog(title, groups.Select(DelegateCache.Instance.ToAce).ToArray()) { session = options },
                        items = groups.SelectMany(DelegateCache.Instance.GroupRowsOf).ToList()
                    };
                }

                // Keeps paired rows off the per-row path below.
                continue;
            }

            foreach (var x in comparison)
            {
                // A row with a Value becomes an item task carrying the options; otherwise a
                // directory task is built from its Text.
                yield return new ExecutionStep
                {
                    source = x.Value != null ? (BaseRequest)new ItemTask(x.Value.Key, new Cookie(x.Value.RawValue)) { session = options } : new CreateDirectoryTask(x.Text),
                    items = new List<RecordItem> { x }
                };
            }
        }
    }
}
