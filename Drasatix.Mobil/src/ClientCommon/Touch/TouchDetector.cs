using System;

namespace Drasatix.Mobil.ClientCommon.Touch
{
    /// <summary>
    /// Follows one drag on a surface of the given size. DeltaChanged gives the total offset since
    /// Down, not the step since the last Move, so listeners add it to what they took at
    /// TouchStarted.
    /// </summary>
    public class TouchDetector
    {
        public event Action TouchStarted;
        public event Action<float, float> DeltaChanged;

        public int Width { get; private set; }
        public int Height { get; private set; }

        protected float StartX;
        protected float StartY;
        protected bool IsTouching;

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public void Down(float x, float y)
        {
            StartX = x;
            StartY = y;
            IsTouching = true;
            TouchStarted?.Invoke();
        }

        public void Move(float x, float y)
        {
            if (IsTouching)
            {
                DeltaChanged?.Invoke(x - StartX, y - StartY);
            }
        }

        public void Up(float x, float y)
        {
            IsTouching = false;
        }
    }
}
