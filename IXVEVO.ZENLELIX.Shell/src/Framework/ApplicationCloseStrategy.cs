using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using IXVEVO.ZENLELIX.Contracts;
using IXVEVO.ZENLELIX.Shell;
using NLog;

namespace IXVEVO.ZENLELIX.Shell.Framework {
    /// <summary>
    /// Runs the shutdown tasks of each conductor's children in order, one extension after another,
    /// and reports a single combined result.
    /// </summary>
    public class ApplicationCloseStrategy : ICloseStrategy<IExtension> {
        private IEnumerator<IExtension> enumerator;
        private bool finalResult;
        private Action<bool, IEnumerable<IExtension>> callback;

        /// <summary>
        /// prepairs enumerator and callback for iteration, calls first evaluate
        /// Execute is called from Caliburn.Micro.ConductorBase.CloseOverride
        /// </summary>
        /// <param name="toClose">  </param>
        /// <param name="callback"> closeOverride callback, returns (true or false)</param>
        public void Execute(IEnumerable<IExtension> toClose, Action<bool, IEnumerable<IExtension>> callback) {
            // The state lives in fields, so one instance must not run two Execute calls at the
            // same time.
            enumerator = toClose.GetEnumerator();
            this.callback = callback;
            finalResult = true;
            Evaluate(finalResult);
        }

        /// <summary>
        /// Recursive method. On each call evaluate (result) method tests each child (extention)
        /// that implements IHaveShutdownTask interface. Iterates over enumerator of (toClose) list.
        /// Exits when child list is empty & when callback = false
        /// </summary>
        /// <param name="result"> callback to </param>
        private void Evaluate(bool result) {
            // Once any step reports false, finalResult stays false.
            finalResult = finalResult && result;

            // With an empty toClose this calls back (true) at once. The callback always gets an
            // empty list of children left to close.
            if (!enumerator.MoveNext() || !result) {
                //callback (true or false) to Caliburn.Micro.ConductorBase.CloseOverride
                //exit when empty or callback (false)
                callback(finalResult, new List<IExtension>());
                return;
            }
            //get single child (extention) Stack, Builder, ShellHome
            IExtension currentChild = enumerator.Current;

            //iterates over Stack, Builder, Shellhome
            IConductor conductor = currentChild as IConductor;
            if (conductor != null) {
                //test each child that implements IHaveShutdownTask interface at this level.
                //null tasks are skipped
                var shutDownTasks = conductor
                    .GetChildren()
                    .OfType<IHaveShutdownTask>()
                    .Select(x => x.GetShutdownTask()) //task
                    .Where(x => x != null);

                //run the shutdown tasks one after another
                var sequential = new SequentialResult(shutDownTasks.GetEnumerator());

                // callback Evaluate recursive method
                sequential.Completed += (s, e) => {
                    // Each finished conductor adds one level of recursion before the next
                    // extension is checked; a cancelled task ends the close with false.
                    Evaluate(!e.WasCancelled);
                };

                //execute result
                sequential.Execute(new ActionExecutionContext());

                return;
            }

            // Non-conductor extensions have no tasks to run, so they count as ready to close.
            Evaluate(true);
        }
    }

}
