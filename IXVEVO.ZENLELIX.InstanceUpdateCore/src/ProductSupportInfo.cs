using System;
using System.Collections.Generic;

namespace IXVEVO.ZENLELIX.InstanceUpdateCore
{
    /// <summary>
    /// What a catalog knows of the product it offers. PackageSize is null when there is nothing to
    /// download.
    /// </summary>
    public class ProductSupportInfo
    {
        public string Name { get; set; }

        public string InstanceId { get; set; }

        public DateTime Date { get; set; }

        public string Version { get; set; }

        public ulong? PackageSize { get; set; }

        public List<string> ModelNames { get; set; }

        public string WoobeLaunchUrl { get; set; }
    }
}
