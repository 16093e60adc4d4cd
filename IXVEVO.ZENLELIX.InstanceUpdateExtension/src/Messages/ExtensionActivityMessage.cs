using IXVEVO.ZENLELIX.Contracts.Messages;

namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.Messages
{
    /// <summary>
    /// A message between the update screens: what happened, and the data that goes with it.
    /// </summary>
    public class ExtensionActivityMessage
    {
        public ExtensionActivity CurrentExtensionActivity { get; set; }

        public ActivityData CurrentActivityData { get; set; }
    }
}
