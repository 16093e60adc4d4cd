/*
 * Lets a XAML input binding, such as a key gesture, fire Interactivity trigger actions: the
 * binding is given the trigger itself as its command, and executing that command invokes the
 * attached actions.
 */
using System;
using System.Windows.Input;
using System.Windows;
using System.Windows.Interactivity;

namespace IXVEVO.ZENLELIX.Shell.Framework {
    public class InputBindingTrigger : TriggerBase<FrameworkElement>, ICommand {

            public static readonly DependencyProperty InputBindingProperty = DependencyProperty.Register("InputBinding",
                                                                                  typeof(InputBinding),
                                                                                  typeof(InputBindingTrigger),
                                                                                  new UIPropertyMetadata(null));

            public InputBinding InputBinding
            {
               get { return (InputBinding)GetValue(InputBindingProperty); }
               set { SetValue(InputBindingProperty, value); }
            }

            /// <summary>
            /// The binding is registered only here, so InputBinding must be set before the trigger
            /// attaches; a null binding leaves the element without any gesture.
            /// </summary>
            protected override void OnAttached()
            {
               if (InputBinding != null)
               {
                  InputBinding.Command = this;
                  AssociatedObject.InputBindings.Add(InputBinding);
               }

               base.OnAttached();
            }

            #region ICommand Members

            public bool CanExecute(Object parameter)
            {
               return true;
            }

            public event EventHandler CanExecuteChanged = delegate { };

            /// <summary>
            /// The parameter is whatever the input binding passes when it executes its command,
            /// handed on to every attached action.
            /// </summary>
            public void Execute(Object parameter)
            {
               InvokeActions(parameter);
            }

            #endregion ICommand Members

      }
}
