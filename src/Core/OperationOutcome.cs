// The colour theme choice (AppSettings.Layout): light, dark, or dark as Windows 10+ allows.
internal enum OperationOutcome
{
    // light theme
    None = 0,
    // dark theme
    Found = 1,
    // follow Windows (dark theme on Windows 10 or later)
    Changed = 2
}
