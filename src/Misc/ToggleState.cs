// ToggleState: the origin protocol policy of a CloudFront custom origin (SizedResource.Mode): Off = http-only, On = match-viewer.
public enum ToggleState
{
    Off = 0,
    On = 1
}
