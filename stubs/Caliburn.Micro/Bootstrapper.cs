// Stand-in for Caliburn.Micro 1.x (not served here): start-up and windows. A plain WPF part:
// views are found by name and get their model as data context, with no binding conventions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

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

    /// <summary>
    /// Shows a model in the window named after it (ViewModel replaced by View), with the model as
    /// its data context. The model is activated, told of its view once the window has loaded, and
    /// closed with the window.
    /// </summary>
    public class WindowManager : IWindowManager
    {
        public void ShowWindow(object rootModel)
        {
            var viewName = rootModel.GetType().FullName.Replace("ViewModel", "View");
            var viewType = AssemblySource.Instance.Select(a => a.GetType(viewName)).First(t => t != null);
            var window = (Window)Activator.CreateInstance(viewType);
            window.DataContext = rootModel;
            var screen = rootModel as IScreen;
            window.Loaded += (s, e) => (rootModel as IViewAware)?.AttachView(window);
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
