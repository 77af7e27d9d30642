/// <summary>
/// The build number that goes with Application.version in logs and bug reports.
/// </summary>
public static class CurrentBundleVersion {
    public static int bundleVersionCode = 1;
}
