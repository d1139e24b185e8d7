// Stand-in for the MetroFramework UI kit (not served by a package registry here):
// animations that really move (Location), resize (Size) or recolour (a Color property of)
// a control, step by step on a WinForms timer. As in the kit, "duration" is the number of
// steps; a step is 10 ms. A control without a window handle (nothing on screen) is set to the
// end value at once.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace MetroFramework.Animation
{
    public enum TransitionType
    {
        Linear,
        EaseInQuad,
        EaseOutQuad,
        EaseInOutQuad,
        EaseInCubic,
        EaseOutCubic,
        EaseInOutCubic,
        EaseInQuart,
        EaseInExpo,
        EaseOutExpo
    }

    public delegate void AnimationAction(Control control);
    public delegate bool AnimationFinishedDelegate(Control control);

    public abstract class AnimationBase
    {
        /// <summary>Milliseconds between two steps.</summary>
        public const int StepInterval = 10;

        private Timer _timer;
        private Control _control;
        private int _step;
        private int _steps;
        private TransitionType _transition;

        public event EventHandler AnimationCompleted;

        public bool IsRunning => _timer != null;
        public bool IsCompleted { get; private set; }

        /// <summary>Stops the animation where it is; AnimationCompleted is not raised.</summary>
        public void Cancel() => StopTimer();

        /// <summary>Eases t (0..1) along the transition.</summary>
        public static double Ease(TransitionType type, double t)
        {
            if (t <= 0) return 0;
            if (t >= 1) return 1;
            switch (type)
            {
                case TransitionType.EaseInQuad: return t * t;
                case TransitionType.EaseOutQuad: return t * (2 - t);
                case TransitionType.EaseInOutQuad: return t < 0.5 ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case TransitionType.EaseInCubic: return t * t * t;
                case TransitionType.EaseOutCubic: { double u = t - 1; return u * u * u + 1; }
                case TransitionType.EaseInOutCubic: return t < 0.5 ? 4 * t * t * t : (t - 1) * (2 * t - 2) * (2 * t - 2) + 1;
                case TransitionType.EaseInQuart: return t * t * t * t;
                case TransitionType.EaseInExpo: return Math.Pow(2, 10 * (t - 1));
                case TransitionType.EaseOutExpo: return 1 - Math.Pow(2, -10 * t);
                default: return t;
            }
        }

        protected static int Lerp(int from, int to, double k) => (int)Math.Round(from + (to - from) * k);

        /// <summary>Runs the animation: Apply(k) with k rising from 0 to 1 over <paramref name="duration"/> steps.</summary>
        protected void Run(Control control, TransitionType transition, int duration)
        {
            if (control == null) throw new ArgumentNullException(nameof(control));
            StopTimer();
            IsCompleted = false;
            _control = control;
            _transition = transition;
            _steps = Math.Max(1, duration);
            _step = 0;

            if (!control.IsHandleCreated || control.IsDisposed)
            {
                Finish();
                return;
            }
            _timer = new Timer { Interval = StepInterval };
            _timer.Tick += OnTick;
            _timer.Start();
        }

        private void OnTick(object sender, EventArgs e)
        {
            if (_control == null || _control.IsDisposed)
            {
                StopTimer();
                return;
            }
            _step++;
            if (_step >= _steps)
            {
                StopTimer();
                Finish();
                return;
            }
            Apply(_control, Ease(_transition, (double)_step / _steps));
        }

        private void Finish()
        {
            if (_control != null && !_control.IsDisposed) Apply(_control, 1.0);
            IsCompleted = true;
            AnimationCompleted?.Invoke(this, EventArgs.Empty);
        }

        private void StopTimer()
        {
            if (_timer == null) return;
            _timer.Stop();
            _timer.Tick -= OnTick;
            _timer.Dispose();
            _timer = null;
        }

        /// <summary>Sets the control to the value at progress k (0 = start, 1 = target).</summary>
        protected abstract void Apply(Control control, double k);
    }

    /// <summary>Moves a control to a location.</summary>
    public class MoveAnimation : AnimationBase
    {
        private Point _from, _to;

        public void Start(Control control, Point targetPoint, TransitionType transitionType, int duration)
        {
            if (control == null) throw new ArgumentNullException(nameof(control));
            _from = control.Location;
            _to = targetPoint;
            Run(control, transitionType, duration);
        }

        protected override void Apply(Control control, double k)
            => control.Location = new Point(Lerp(_from.X, _to.X, k), Lerp(_from.Y, _to.Y, k));
    }

    /// <summary>Resizes a control to a size (e.g. a panel folding open to its full height or shut to 0).</summary>
    public class ExpandAnimation : AnimationBase
    {
        private Size _from, _to;

        public void Start(Control control, Size targetSize, TransitionType transitionType, int duration)
        {
            if (control == null) throw new ArgumentNullException(nameof(control));
            _from = control.Size;
            _to = targetSize;
            Run(control, transitionType, duration);
        }

        protected override void Apply(Control control, double k)
            => control.Size = new Size(Lerp(_from.Width, _to.Width, k), Lerp(_from.Height, _to.Height, k));
    }

    /// <summary>Blends a Color property of a control (e.g. "ForeColor", "BackColor") to a colour.</summary>
    public class ColorBlendAnimation : AnimationBase
    {
        private PropertyInfo _property;
        private Color _from, _to;

        public void Start(Control control, string property, Color targetColor, int duration)
        {
            if (control == null) throw new ArgumentNullException(nameof(control));
            _property = null;
            foreach (PropertyInfo p in control.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.Name == property && p.PropertyType == typeof(Color)) { _property = p; break; } // most derived first
            if (_property == null || _property.PropertyType != typeof(Color) || !_property.CanWrite)
                throw new ArgumentException("'" + property + "' is no writable Color property of " + control.GetType().Name, nameof(property));
            _from = (Color)_property.GetValue(control, null);
            _to = targetColor;
            Run(control, TransitionType.Linear, duration);
        }

        protected override void Apply(Control control, double k)
        {
            Color c = k >= 1 ? _to : Color.FromArgb(Lerp(_from.A, _to.A, k), Lerp(_from.R, _to.R, k), Lerp(_from.G, _to.G, k), Lerp(_from.B, _to.B, k));
            _property.SetValue(control, c, null);
        }
    }
}
