// NodeKind: the kind of a node of the compare/sync trees and the folder box rows.
internal enum NodeKind
{
    /// <summary>Not yet compared.</summary>
    None,
    /// <summary>Only in the source (left) tree.</summary>
    Source,
    /// <summary>Only in the target (right) tree.</summary>
    Target,
    c,
    d,
    e,
    obj_Up_Acc,
    obj_up_acc,
    obj_user,
    obj_group,
    obj_shome,
}
