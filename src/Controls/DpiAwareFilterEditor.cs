// DpiAwareFilterEditor: a filter whose editor control must be rescaled when the DPI changes.
public interface DpiAwareFilterEditor
{
    /// <summary>Scales the filter's controls to the given DPI.</summary>
    void ScaleDpiDependentControls(int dpi);
}
