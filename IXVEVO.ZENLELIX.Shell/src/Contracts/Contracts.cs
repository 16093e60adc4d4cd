using System;
using System.ComponentModel.Composition;
using Caliburn.Micro;

namespace IXVEVO.ZENLELIX.Contracts
{
    /// <summary>
    /// The shell's root view model, the one the bootstrapper shows.
    /// </summary>
    public interface IShell
    {
    }

    /// <summary>
    /// An extension the shell hosts: a screen that the shell conducts.
    /// </summary>
    public interface IExtension : IScreen
    {
    }

    /// <summary>
    /// A screen of an extension.
    /// </summary>
    public interface IExtensionScreen : IScreen
    {
    }

    /// <summary>
    /// Where an extension is shown.
    /// </summary>
    public enum ExtensionType
    {
        Portrait
    }

    /// <summary>
    /// The MEF metadata of an extension, given by <see cref="UIShellExtensionAttribute"/>.
    /// </summary>
    public interface IExtensionMetadata
    {
        ExtensionType TypeofExtension { get; }

        bool IsEnabled { get; }

        int Priority { get; }

        int Order { get; }
    }

    /// <summary>
    /// Gives an extension's metadata: whether the shell activates it, and in which order (Priority,
    /// then Order).
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class UIShellExtensionAttribute : Attribute, IExtensionMetadata
    {
        public ExtensionType TypeofExtension { get; set; }

        public bool IsEnabled { get; set; }

        public int Priority { get; set; }

        public int Order { get; set; }
    }

    /// <summary>
    /// A view model that can be busy.
    /// </summary>
    public interface ICanBeBusy
    {
        bool IsBusy { get; set; }
    }

    /// <summary>
    /// A view model with work to do before the application closes.
    /// </summary>
    public interface IHaveShutdownTask
    {
        IResult GetShutdownTask();
    }
}
