namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Explicit values keep each integer fixed even if members are reordered.
    /// </summary>
    public enum Gender
    {
        // Summary:
        //     Gender is unknown.
        Unknown = 0,
        //
        // Summary:
        //     Male gender.
        Male = 1,
        //
        // Summary:
        //     Female gender.
        Female = 2,
    }
}
