// Stand-in for Caliburn.Micro 1.x (not served here): start-up, windows and views. Views are
// found by name and bound to their model by the names of their elements, for the three kinds of
// element this project's views use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Caliburn.Micro
{
    /// <summary>The assemblies that views and models are looked for in.</summary>
    public static class AssemblySource
    {
        public static readonly BindableCollection<Assembly> Instance = new BindableCollection<Assembly>();
    }

    public interface IWindowManager
    {
        void ShowWindow(object rootModel);
    }

    /// <summary>Finds a model's view and binds the two.</summary>
    public static class ViewBinder
    {
        /// <summary>
        /// Creates the view named after the model's type (ViewModel replaced by View) and binds it.
        /// </summary>
        public static FrameworkElement CreateView(object model)
        {
            var viewName = model.GetType().FullName.Replace("ViewModel", "View");
            var viewType = AssemblySource.Instance.Select(a => a.GetType(viewName)).First(t => t != null);
            var view = (FrameworkElement)Activator.CreateInstance(viewType);
            Bind(model, view);
            return view;
        }

        /// <summary>
        /// Makes the model the view's data context and joins each named element to the public
        /// member of the model that has its name: a Button calls the parameterless method, a
        /// TextBlock shows the property, a ContentControl shows the view of the model that the
        /// property holds. Once the view has loaded, the model is given it.
        /// </summary>
        public static void Bind(object model, FrameworkElement view)
        {
            view.DataContext = model;
            foreach (var member in model.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                var element = view.FindName(member.Name);
                var method = member as MethodInfo;
                var property = member as PropertyInfo;
                if (element is Button button)
                {
                    if (method != null && method.GetParameters().Length == 0)
                    {
                        button.Click += (s, e) => method.Invoke(model, null);
                    }
                }
                else if (element is TextBlock textBlock && property != null)
                {
                    textBlock.SetBinding(TextBlock.TextProperty, new Binding(property.Name));
                }
                else if (element is ContentControl contentControl && property != null)
                {
                    Follow(model, property, contentControl);
                }
            }
            view.Loaded += (s, e) => (model as IViewAware)?.AttachView(view);
        }

        /// <summary>
        /// Shows the view of the property's model in the control, and again on the UI thread
        /// whenever the property changes.
        /// </summary>
        static void Follow(object model, PropertyInfo property, ContentControl contentControl)
        {
            Action show = () =>
            {
                var item = property.GetValue(model);
                if (!ReferenceEquals((contentControl.Content as FrameworkElement)?.DataContext, item))
                {
                    contentControl.Content = item == null ? null : CreateView(item);
                }
            };
            show();
            var notifying = model as INotifyPropertyChanged;
            if (notifying != null)
            {
                notifying.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == property.Name)
                    {
                        Execute.OnUIThread(show);
                    }
                };
            }
        }
    }

    /// <summary>
    /// Shows a model in the window named after it, bound to it. The model is activated, told of
    /// its view once the window has loaded, and closed with the window.
    /// </summary>
    public class WindowManager : IWindowManager
    {
        public void ShowWindow(object rootModel)
        {
            var window = (Window)ViewBinder.CreateView(rootModel);
            var screen = rootModel as IScreen;
            window.Closed += (s, e) => screen?.Deactivate(true);
            screen?.Activate();
            window.Show();
        }
    }

    /// <summary>
    /// Starts the application on its Startup: selects the assemblies, configures, gets the root
    /// model of type TRootModel and shows it.
    /// </summary>
    public class Bootstrapper<TRootModel>
    {
        public Bootstrapper()
        {
            Application.Current.Startup += (s, e) =>
            {
                Execute.InitializeWithDispatcher();
                AssemblySource.Instance.Clear();
                foreach (var assembly in SelectAssemblies())
                {
                    AssemblySource.Instance.Add(assembly);
                }
                Configure();
                new WindowManager().ShowWindow(GetInstance(typeof(TRootModel), null));
            };
        }

        protected virtual IEnumerable<Assembly> SelectAssemblies()
        {
            return new[] { Assembly.GetEntryAssembly() };
        }

        protected virtual void Configure()
        {
        }

        protected virtual object GetInstance(Type serviceType, string key)
        {
            return Activator.CreateInstance(serviceType);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return new[] { Activator.CreateInstance(serviceType) };
        }

        protected virtual void BuildUp(object instance)
        {
        }
    }
}
