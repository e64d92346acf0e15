/*
 * Lists native ad kinds; CustomTemplate, valued zero, is its only member.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0
    }
}
