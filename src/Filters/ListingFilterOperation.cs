// ListingFilterOperation: the comparison a ListingFilter makes (name, date, storage class, size, time).
namespace cylelin.lib
{
    internal enum ListingFilterOperation
    {
        MatchesPattern = 0,
        DoesNotMatchPattern = 1,
        Equals = 2,
        DoesNotEqual = 3,
        Contains = 4,
        DoesNotContain = 5,
        OnDate = 6,
        OnOrBefore = 7,
        OnOrAfter = 8,
        Between = 9,
        CategoryEquals = 10,
        CategoryDoesNotEqual = 11,
        SizeEquals = 12,
        SizeAtLeast = 13,
        SizeAtMost = 14,
        SizeBetween = 15,
        StartsWith = 16,
        EndsWith = 17,
        TimeEquals = 18,
        TimeOnOrBefore = 19,
        TimeOnOrAfter = 20,
        TimeBetween = 21
    }
}
