using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows.Input;
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using GalaSoft.MvvmLight.Helpers;

namespace GalaSoft.MvvmLight.Views
{
    /// <summary>
    /// Keeps the bindings of one activity or fragment; they are detached when the activity (the
    /// fragment's activity) is destroyed, so a view model that outlives it stops writing to it.
    /// </summary>
    public class MVVMLightAndroidSupportView
    {
        private readonly List<IBinding> Bindings = new List<IBinding>();

        public MVVMLightAndroidSupportView(Activity activity)
        {
            AppCompatActivityBase.Track(activity, this);
        }

        public MVVMLightAndroidSupportView(Android.Support.V4.App.Fragment fragment)
        {
            AppCompatActivityBase.Track(fragment.Activity, this);
        }

        /// <summary>
        /// Writes source (converted) to target now and whenever the source chain changes, on the UI
        /// thread; TwoWay also writes the target's changes back (through converterBack when given).
        /// fallbackValue stands for the source while a link of its chain is null.
        /// </summary>
        public void Bind<TS, TT>(Expression<Func<TS>> source, Expression<Func<TT>> target, BindingMode mode = BindingMode.OneWay, Func<TT, TS> converterBack = null, Func<TS, TT> converter = null, TS fallbackValue = default(TS))
        {
            Bindings.Add(new Binding<TS, TT>(source, target, mode, converterBack, converter, fallbackValue));
        }

        /// <summary>
        /// Fills the RecyclerView with a rowLayout row per item, bound by bindRow, following the
        /// collection's changes; rowClick gets (previous position, previous row, position, row).
        /// </summary>
        public void BindList<T>(RecyclerView recyclerView, ObservableCollection<T> collection, Action<CachingViewHolder, T, int> bindRow, int rowLayout, Action<int, View, int, View> rowClick = null)
        {
            var adapter = new ObservableRecyclerAdapter<T>(collection, bindRow, rowLayout, rowClick);
            recyclerView.SetAdapter(adapter);
            Bindings.Add(adapter);
        }

        /// <summary>A click on the view executes the command when it can execute.</summary>
        public void BindClick(View view, ICommand command)
        {
            view.Click += (s, e) =>
            {
                if (command.CanExecute(null))
                {
                    command.Execute(null);
                }
            };
        }

        internal void Detach()
        {
            foreach (var binding in Bindings)
            {
                binding.Detach();
            }
            Bindings.Clear();
        }
    }
}
