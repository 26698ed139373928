// Stands in for Android.Views touch input (MotionEvent, ScaleGestureDetector, ViewConfiguration), SurfaceView, the VelocityTracker and interpolator types, and the input method manager.
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        PointerDown = 5,
        PointerUp = 6,
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        readonly int[] ids;
        readonly float[] xs;
        readonly float[] ys;
        readonly float offsetX;
        readonly float offsetY;

        /// <summary>A touch on a view: pointers as (id, x, y) in the view's coordinates; the view's screen position gives the raw ones.</summary>
        internal MotionEvent(MotionEventActions action, int actionIndex, View view, params Tuple<int, float, float>[] pointers)
        {
            ActionMasked = action;
            ActionIndex = actionIndex;
            ids = pointers.Select(p => p.Item1).ToArray();
            xs = pointers.Select(p => p.Item2).ToArray();
            ys = pointers.Select(p => p.Item3).ToArray();
            offsetX = view.ScreenX;
            offsetY = view.ScreenY;
        }

        public MotionEventActions ActionMasked { get; }

        public int ActionIndex { get; }

        /// <summary>The masked action with the pointer index in the second byte, as the framework packs it.</summary>
        public MotionEventActions Action
        {
            get { return (MotionEventActions)((int)ActionMasked | (ActionIndex << 8)); }
        }

        public int PointerCount
        {
            get { return ids.Length; }
        }

        public float RawX
        {
            get { return xs[0] + offsetX; }
        }

        public float RawY
        {
            get { return ys[0] + offsetY; }
        }

        public float GetX()
        {
            return xs[0];
        }

        public float GetY()
        {
            return ys[0];
        }

        public float GetX(int pointerIndex)
        {
            return xs[pointerIndex];
        }

        public float GetY(int pointerIndex)
        {
            return ys[pointerIndex];
        }

        public int GetPointerId(int pointerIndex)
        {
            return ids[pointerIndex];
        }

        public int FindPointerIndex(int pointerId)
        {
            return Array.IndexOf(ids, pointerId);
        }
    }

    /// <summary>Only the type of a field of the swipe library; the Java side does no fling.</summary>
    public sealed class VelocityTracker : Java.Lang.Object
    {
    }

    /// <summary>Touch thresholds of the device, in pixels for its density.</summary>
    public sealed class ViewConfiguration : Java.Lang.Object
    {
        ViewConfiguration()
        {
        }

        public static ViewConfiguration Get(Context context)
        {
            return new ViewConfiguration();
        }

        public int ScaledTouchSlop
        {
            get { return (int)(8 * ActivityThread.Density); }
        }

        public int ScaledMinimumFlingVelocity
        {
            get { return (int)(50 * ActivityThread.Density); }
        }

        public int ScaledMaximumFlingVelocity
        {
            get { return (int)(8000 * ActivityThread.Density); }
        }
    }

    public class ScaleGestureDetector : Java.Lang.Object
    {
        readonly IOnScaleGestureListener listener;
        float previousSpan;
        bool scaling;

        public ScaleGestureDetector(Context context, IOnScaleGestureListener listener)
        {
            this.listener = listener;
        }

        public float ScaleFactor { get; private set; } = 1;

        public interface IOnScaleGestureListener : IJavaObject
        {
            bool OnScale(ScaleGestureDetector detector);

            bool OnScaleBegin(ScaleGestureDetector detector);

            void OnScaleEnd(ScaleGestureDetector detector);
        }

        /// <summary>Two pointers make a scale gesture; its factor is the change of their distance since the last event.</summary>
        public bool OnTouchEvent(MotionEvent e)
        {
            bool ending = e.ActionMasked == MotionEventActions.PointerUp || e.ActionMasked == MotionEventActions.Up || e.ActionMasked == MotionEventActions.Cancel;
            if (scaling && (ending || e.PointerCount < 2))
            {
                scaling = false;
                listener.OnScaleEnd(this);
                return true;
            }
            if (e.PointerCount < 2 || ending)
            {
                return false;
            }
            float span = (float)Math.Sqrt(Math.Pow(e.GetX(1) - e.GetX(0), 2) + Math.Pow(e.GetY(1) - e.GetY(0), 2));
            if (!scaling)
            {
                previousSpan = span;
                ScaleFactor = 1;
                scaling = listener.OnScaleBegin(this);
                return true;
            }
            ScaleFactor = previousSpan > 0 ? span / previousSpan : 1;
            if (listener.OnScale(this))
            {
                previousSpan = span;
            }
            return true;
        }
    }

    public class SurfaceView : View
    {
        public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            WillNotDraw = true;
        }
    }
}

namespace Android.Views.Animations
{
    public interface IInterpolator : Android.Runtime.IJavaObject
    {
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags
    {
        None = 0,
    }

    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>Hides the soft keyboard of a window; true when it was showing.</summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            bool shown = ActivityThread.KeyboardShown && windowToken != null;
            if (shown)
            {
                ActivityThread.KeyboardShown = false;
            }
            return shown;
        }
    }
}
