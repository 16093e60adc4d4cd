// Stand-in for Caliburn.Micro 1.x (not served here): screens and conductors, written from what
// this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace Caliburn.Micro
{
    /// <summary>Raises PropertyChanged for a property named as text or by a lambda.</summary>
    public class PropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public virtual void NotifyOfPropertyChange(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public void NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            NotifyOfPropertyChange(((MemberExpression)property.Body).Member.Name);
        }
    }

    /// <summary>A collection that views can bind to.</summary>
    public class BindableCollection<T> : ObservableCollection<T>
    {
    }

    /// <summary>A screen: named, activated and deactivated by its conductor, and given its view.</summary>
    public interface IScreen : INotifyPropertyChanged
    {
        string DisplayName { get; set; }

        bool IsActive { get; }

        void Activate();

        void Deactivate(bool close);
    }

    /// <summary>A model that is told when its view is attached.</summary>
    public interface IViewAware
    {
        void AttachView(object view);
    }

    public class Screen : PropertyChangedBase, IScreen, IViewAware
    {
        string m_displayName;

        public Screen()
        {
            m_displayName = GetType().FullName;
        }

        public string DisplayName
        {
            get { return m_displayName; }
            set
            {
                m_displayName = value;
                NotifyOfPropertyChange("DisplayName");
            }
        }

        public bool IsActive { get; private set; }

        /// <summary>The views attached to this model.</summary>
        public IList<object> Views { get; } = new List<object>();

        public void Activate()
        {
            if (IsActive)
            {
                return;
            }
            IsActive = true;
            OnActivate();
        }

        public void Deactivate(bool close)
        {
            if (!IsActive)
            {
                return;
            }
            IsActive = false;
            OnDeactivate(close);
        }

        /// <summary>Attaches the view; the view counts as loaded once attached.</summary>
        public void AttachView(object view)
        {
            Views.Add(view);
            OnViewLoaded(view);
        }

        /// <summary>Asks whether the screen may close; the screen itself always may.</summary>
        public virtual void CanClose(Action<bool> callback)
        {
            callback(true);
        }

        /// <summary>Closes the screen when CanClose allows it: deactivates it, then its views.</summary>
        public void TryClose()
        {
            CanClose(canClose =>
            {
                if (!canClose)
                {
                    return;
                }
                Deactivate(true);
                foreach (var view in Views.ToList())
                {
                    var close = view.GetType().GetMethod("Close", Type.EmptyTypes);
                    if (close != null)
                    {
                        close.Invoke(view, null);
                    }
                }
            });
        }

        protected virtual void OnActivate()
        {
        }

        protected virtual void OnDeactivate(bool close)
        {
        }

        protected virtual void OnViewLoaded(object view)
        {
        }
    }

    /// <summary>Something that has children.</summary>
    public interface IParent
    {
        IEnumerable GetChildren();
    }

    /// <summary>Something that activates items.</summary>
    public interface IConductor : IParent
    {
        void ActivateItem(object item);
    }

    /// <summary>Decides whether items may close; calls back with the answer and the items to close.</summary>
    public interface ICloseStrategy<T>
    {
        void Execute(IEnumerable<T> toClose, Action<bool, IEnumerable<T>> callback);
    }

    /// <summary>Lets every item close.</summary>
    public class DefaultCloseStrategy<T> : ICloseStrategy<T>
    {
        public void Execute(IEnumerable<T> toClose, Action<bool, IEnumerable<T>> callback)
        {
            callback(true, toClose);
        }
    }

    public partial class Conductor<T> where T : class
    {
        public partial class Collection
        {
            /// <summary>
            /// Conducts a collection of items of which one at a time is active: activating an item
            /// adds it to Items and deactivates the one active before.
            /// </summary>
            public class OneActive : Screen, IConductor
            {
                public BindableCollection<T> Items { get; } = new BindableCollection<T>();

                public T ActiveItem { get; private set; }

                public ICloseStrategy<T> CloseStrategy { get; set; } = new DefaultCloseStrategy<T>();

                public IEnumerable GetChildren()
                {
                    return Items;
                }

                void IConductor.ActivateItem(object item)
                {
                    ActivateItem((T)item);
                }

                public void ActivateItem(T item)
                {
                    if (item == null)
                    {
                        return;
                    }
                    if (!Items.Contains(item))
                    {
                        Items.Add(item);
                    }
                    if (ActiveItem != null && !ReferenceEquals(ActiveItem, item))
                    {
                        (ActiveItem as IScreen)?.Deactivate(false);
                    }
                    if (IsActive)
                    {
                        (item as IScreen)?.Activate();
                    }
                    ActiveItem = item;
                    NotifyOfPropertyChange("ActiveItem");
                }

                /// <summary>The close strategy decides over all items.</summary>
                public override void CanClose(Action<bool> callback)
                {
                    CloseStrategy.Execute(Items.ToList(), (canClose, closable) => callback(canClose));
                }

                protected override void OnActivate()
                {
                    (ActiveItem as IScreen)?.Activate();
                }

                protected override void OnDeactivate(bool close)
                {
                    foreach (var item in Items.OfType<IScreen>().ToList())
                    {
                        item.Deactivate(close);
                    }
                    if (close)
                    {
                        Items.Clear();
                        ActiveItem = null;
                    }
                }
            }
        }
    }
}
