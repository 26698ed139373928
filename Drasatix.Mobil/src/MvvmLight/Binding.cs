using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using Android.Text;
using Android.Widget;
using GalaSoft.MvvmLight.Threading;

namespace GalaSoft.MvvmLight.Helpers
{
    internal interface IBinding
    {
        /// <summary>Stops following the source and the target. Called on the UI thread.</summary>
        void Detach();
    }

    /// <summary>
    /// Follows INotifyPropertyChanged on every object along the source chain (a change of a link
    /// re-subscribes the links after it) and writes the converted value to the target on the UI
    /// thread. TwoWay also follows the target where it is an EditText's Text (TextChanged) or a
    /// CompoundButton's Checked (CheckedChange).
    /// </summary>
    internal sealed class Binding<TS, TT> : IBinding
    {
        private readonly MemberChain Source;
        private readonly MemberChain Target;
        private readonly BindingMode Mode;
        private readonly Func<TS, TT> Converter;
        private readonly Func<TT, TS> ConverterBack;
        private readonly TS FallbackValue;
        private readonly List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>> SourceHandlers = new List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>>();
        private Action DetachTarget;
        private bool Detached;
        // UI thread only: set while this binding writes one side, so the echo from the other side is ignored.
        private bool Updating;

        public Binding(Expression<Func<TS>> source, Expression<Func<TT>> target, BindingMode mode, Func<TT, TS> converterBack, Func<TS, TT> converter, TS fallbackValue)
        {
            Source = new MemberChain(source);
            Target = new MemberChain(target);
            Mode = mode;
            Converter = converter;
            ConverterBack = converterBack;
            FallbackValue = fallbackValue;

            TS value;
            lock (SourceHandlers)
            {
                SubscribeSource();
                value = ReadSource();
            }
            UpdateTarget(value);

            if (mode == BindingMode.TwoWay)
            {
                SubscribeTarget();
            }
        }

        public void Detach()
        {
            lock (SourceHandlers)
            {
                Detached = true;
                UnsubscribeSource();
            }
            DetachTarget?.Invoke();
            DetachTarget = null;
        }

        private void SubscribeSource()
        {
            var owners = Source.Owners();
            for (int i = 0; i < owners.Count; i++)
            {
                if (owners[i] is INotifyPropertyChanged notifier)
                {
                    string name = Source.Members[i].Name;
                    bool relink = i < Source.Members.Length - 1;
                    PropertyChangedEventHandler handler = (s, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
                        {
                            SourceChanged(relink);
                        }
                    };
                    notifier.PropertyChanged += handler;
                    SourceHandlers.Add(new KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>(notifier, handler));
                }
            }
        }

        private void UnsubscribeSource()
        {
            foreach (var pair in SourceHandlers)
            {
                pair.Key.PropertyChanged -= pair.Value;
            }
            SourceHandlers.Clear();
        }

        /// <summary>
        /// Runs on the thread that raised PropertyChanged. The value is read there, so every
        /// change reaches the view in order even when the view model changes it again at once.
        /// </summary>
        private void SourceChanged(bool relink)
        {
            TS value;
            lock (SourceHandlers)
            {
                if (Detached)
                {
                    return;
                }
                if (relink)
                {
                    UnsubscribeSource();
                    SubscribeSource();
                }
                value = ReadSource();
            }
            DispatcherHelper.CheckBeginInvokeOnUI(() => UpdateTarget(value));
        }

        private TS ReadSource()
        {
            return Source.TryGetValue(out object value) ? (TS)value : FallbackValue;
        }

        private void UpdateTarget(TS value)
        {
            if (Detached || Updating)
            {
                return;
            }

            TT converted = Converter != null ? Converter(value) : (TT)(object)value;
            if (Mode == BindingMode.TwoWay && Target.TryGetValue(out object current) && Equals(current, converted))
            {
                return;
            }

            Updating = true;
            try
            {
                Target.SetValue(converted);
            }
            finally
            {
                Updating = false;
            }
        }

        private void SubscribeTarget()
        {
            object owner = Target.LastOwner();
            string name = Target.LastName;
            if (owner is EditText edit && name == nameof(EditText.Text))
            {
                EventHandler<TextChangedEventArgs> handler = (s, e) => TargetChanged();
                edit.TextChanged += handler;
                DetachTarget = () => edit.TextChanged -= handler;
            }
            else if (owner is CompoundButton button && name == nameof(CompoundButton.Checked))
            {
                EventHandler<CompoundButton.CheckedChangeEventArgs> handler = (s, e) => TargetChanged();
                button.CheckedChange += handler;
                DetachTarget = () => button.CheckedChange -= handler;
            }
        }

        /// <summary>UI thread: the view changed, so the (converted back) value goes to the source.</summary>
        private void TargetChanged()
        {
            if (Detached || Updating || !Target.TryGetValue(out object value))
            {
                return;
            }

            TS back = ConverterBack != null ? ConverterBack((TT)value) : (TS)value;

            Updating = true;
            try
            {
                Source.SetValue(back);
            }
            finally
            {
                Updating = false;
            }
        }
    }
}
