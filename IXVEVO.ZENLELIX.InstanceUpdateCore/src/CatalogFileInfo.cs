namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    public class CatalogFileInfo
    {
        public string FileLocation { get; set; }

        /// <summary>
        /// Unsigned, so a file size can never be negative.
        /// </summary>
        public ulong FileSize { get; set; }

        public string FileCheckSum { get; set; }
    }
}
