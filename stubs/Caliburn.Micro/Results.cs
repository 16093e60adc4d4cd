// Stand-in for Caliburn.Micro 1.x (not served here): results, run in sequence.
using System;
using System.Collections.Generic;

namespace Caliburn.Micro
{
    /// <summary>What a result runs in.</summary>
    public class ActionExecutionContext
    {
    }

    public class ResultCompletionEventArgs : EventArgs
    {
        public Exception Error { get; set; }

        public bool WasCancelled { get; set; }
    }

    /// <summary>A piece of work that reports when it has completed.</summary>
    public interface IResult
    {
        void Execute(ActionExecutionContext context);

        event EventHandler<ResultCompletionEventArgs> Completed;
    }

    /// <summary>
    /// Runs its results one after another; stops at the first one that fails or is cancelled and
    /// completes as that one did.
    /// </summary>
    public class SequentialResult : IResult
    {
        readonly IEnumerator<IResult> m_enumerator;
        ActionExecutionContext m_context;

        public SequentialResult(IEnumerator<IResult> enumerator)
        {
            m_enumerator = enumerator;
        }

        public event EventHandler<ResultCompletionEventArgs> Completed = delegate { };

        public void Execute(ActionExecutionContext context)
        {
            m_context = context;
            ChildCompleted(null, new ResultCompletionEventArgs());
        }

        void ChildCompleted(object sender, ResultCompletionEventArgs args)
        {
            var previous = sender as IResult;
            if (previous != null)
            {
                previous.Completed -= ChildCompleted;
            }
            if (args.Error != null || args.WasCancelled || !m_enumerator.MoveNext())
            {
                Completed(this, args);
                return;
            }
            var next = m_enumerator.Current;
            next.Completed += ChildCompleted;
            next.Execute(m_context);
        }
    }
}
