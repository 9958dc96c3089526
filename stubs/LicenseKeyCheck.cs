// Stand-in for the vendor's licence key check, whose rules are the vendor's secret and can't be had here: it refuses every key.
public static class LicenseKeyCheck
{
    public static bool IsValid(string module, string key)
    {
        return false;
    }
}
