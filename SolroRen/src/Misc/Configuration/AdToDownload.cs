namespace SolroRen.Misc.Configuration
{
    /// <summary>
    /// A file name and a weight; AddAdsToDownload always sets the weight to 1.0.
    /// </summary>
    internal class AdToDownload
    {
        public string file;
        public float probability;
    }
}
