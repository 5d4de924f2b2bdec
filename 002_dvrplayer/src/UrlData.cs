namespace AppStoreProject
{
    /// <summary>
    /// A thumbnail reply waiting to be applied to the slot with this onlyID.
    /// </summary>
    public class UrlData
    {
        public int onlyID;
        public string imagePath;

        public UrlData(int onlyId, string iconPath)
        {
            onlyID = onlyId;
            imagePath = iconPath;
        }
    }
}
