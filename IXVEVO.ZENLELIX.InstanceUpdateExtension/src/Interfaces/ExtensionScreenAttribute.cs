using System;
using System.ComponentModel.Composition;

namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.Interfaces
{
    /// <summary>
    /// MEF metadata of a screen of this extension: whether it is a main screen or an overlay.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ExtensionScreenAttribute : Attribute, IScreenMetadata
    {
        public ScreenType TypeofExtension { get; set; }
    }
}
