namespace IXVEVO.ZENLELIX.Contracts.Messages
{
    /// <summary>
    /// What an extension asks of the shell.
    /// </summary>
    public enum Activity
    {
        ChangeTitle,
        LaunchWebsite,
        VisitWebsite
    }

    /// <summary>
    /// The data that goes with an activity.
    /// </summary>
    public class ActivityData
    {
        public string WindowTitle { get; set; }

        public string Websiteurl { get; set; }

        public int Progress { get; set; }

        public string Version { get; set; }

        public double PackageSize { get; set; }
    }

    /// <summary>
    /// An extension's request to the shell.
    /// </summary>
    public class ActivityMessage
    {
        public Activity CurrentActivity { get; set; }

        public ActivityData CurrentActivityData { get; set; }
    }

    /// <summary>
    /// The states that extensions and the shell report.
    /// </summary>
    public enum State
    {
        ExtensionRunning,
        ExtensionCompleteNoError,
        ExtensionExit,
        Activating,
        ActivateFailed
    }

    /// <summary>
    /// An extension's state, reported to the shell.
    /// </summary>
    public class ExtensionStateMessage
    {
        public State CurrentState { get; set; }

        public string Sender { get; set; }

        public object ViewType { get; set; }

        public bool IsDisabled { get; set; }
    }

    /// <summary>
    /// The shell's state, reported to the extensions: whether a website it was asked to open
    /// opened (Activating) or not (ActivateFailed).
    /// </summary>
    public class ShellStateMessage
    {
        public State CurrentState { get; set; }
    }
}
