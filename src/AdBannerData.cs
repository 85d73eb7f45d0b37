/// <summary>
/// Holds one ad banner's identifiers, store link, icon and image addresses, featured flag and
/// message.
/// </summary>
public struct AdBannerData
{
    public string BundleID;
    public string Name;

    public string MarketLink;
    public string IconURL;
    public string ImageURL;
    public int AdID;

    public bool IsFeatured;
    public string Message;
}
