// Stands in for the Java classes com.teldazo.smrv.listener.* and the binding's two generated implementor classes, written from the binding's names only.
using Java.Interop;

namespace JavaSide.Smrv
{
    /// <summary>beginMenuOpened/Closed, endMenuOpened/Closed (SwipeMenuLayout).</summary>
    [JavaClass("com/teldazo/smrv/listener/SwipeSwitchListener")]
    internal interface ISwipeSwitchListener
    {
    }

    /// <summary>beginMenuSwipeFraction, endMenuSwipeFraction (SwipeMenuLayout, float 0..1).</summary>
    [JavaClass("com/teldazo/smrv/listener/SwipeFractionListener")]
    internal interface ISwipeFractionListener
    {
    }

    /// <summary>A switch listener that ignores everything; subclasses override what they need.</summary>
    [JavaClass("com/teldazo/smrv/listener/SimpleSwipeSwitchListener")]
    internal class SimpleSwipeSwitchListener : JavaObject, ISwipeSwitchListener
    {
        public virtual void BeginMenuOpened(object swipeMenuLayout)
        {
        }

        public virtual void BeginMenuClosed(object swipeMenuLayout)
        {
        }

        public virtual void EndMenuOpened(object swipeMenuLayout)
        {
        }

        public virtual void EndMenuClosed(object swipeMenuLayout)
        {
        }
    }

    /// <summary>A fraction listener that ignores everything; subclasses override what they need.</summary>
    [JavaClass("com/teldazo/smrv/listener/SimpleSwipeFractionListener")]
    internal class SimpleSwipeFractionListener : JavaObject, ISwipeFractionListener
    {
        public virtual void BeginMenuSwipeFraction(object swipeMenuLayout, float fraction)
        {
        }

        public virtual void EndMenuSwipeFraction(object swipeMenuLayout, float fraction)
        {
        }
    }

    /// <summary>
    /// The Java class made for the binding's event implementor. It has no Java code of its own: every
    /// listener call goes to the managed implementor through the connectors the interface registers.
    /// </summary>
    [JavaClass("mono/com/teldazo/smrv/listener/SwipeSwitchListenerImplementor")]
    internal sealed class SwipeSwitchListenerImplementor : JavaObject, ISwipeSwitchListener
    {
    }

    /// <summary>As SwipeSwitchListenerImplementor, for the fraction events.</summary>
    [JavaClass("mono/com/teldazo/smrv/listener/SwipeFractionListenerImplementor")]
    internal sealed class SwipeFractionListenerImplementor : JavaObject, ISwipeFractionListener
    {
    }
}
