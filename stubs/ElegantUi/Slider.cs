// Stand-in for part of the Elegant.Ui WinForms ribbon library (third-party, served by no registry):
// the slider and its parts, painted through a slider paint manager (by default the one of
// 013_ElegantUi/src), and the check-mark states the backstage paint managers there read.
using System;
using System.Drawing;
using System.Windows.Forms;
using Elegant.Ui.CommonFiles;

namespace Elegant.Ui.CommonFiles
{
    public enum CheckBoxState
    {
        Unchecked, UncheckedHovered, UncheckedDisabled, Checking, CheckingHovered,
        Checked, CheckedHovered, CheckedDisabled, Unchecking, UncheckingHovered,
        Indeterminated, IndeterminatedHovered, IndeterminatedDisabled, Determinating, DeterminatingHovered
    }

    public enum RadioButtonState
    {
        Unchecked, UncheckedHovered, UncheckedDisabled, Checking, CheckingHovered,
        Checked, CheckedHovered, CheckedDisabled, Unchecking, UncheckingHovered
    }

    /// <summary>What a slider asks of its paint manager: sizes of its parts and their painting.</summary>
    public abstract class SliderPaintManagerBase : ControlPaintManagerBase
    {
        public abstract void PaintButton(SliderButton button, PaintEventArgs e);
        public abstract Glyph GetButtonGlyph(SliderButton button);
        public abstract Size GetButtonSize(SliderButton button);
        public abstract Glyph GetTrackGlyph(SliderTrack track);
        public abstract Glyph GetThumbGlyph(SliderThumb thumb);
        public abstract Glyph GetTickGlyph(Slider slider);
        public abstract void PaintTrack(SliderTrack track, PaintEventArgs e);
        protected abstract int GetTrackThickness(SliderTrack track);
        public abstract void PaintThumb(SliderThumb thumb, PaintEventArgs e);
        public abstract Size GetThumbSize(SliderThumb thumb);
        public abstract int GetThumbOffset(SliderThumb thumb);
        public abstract void DrawTick(Slider slider, Rectangle bounds, PaintEventArgs e);
        public abstract int GetTrackWithButtonOverlappingSize(SliderButton button);
        public abstract Size GetTickSize(Slider slider);
    }
}

namespace Elegant.Ui
{
    /// <summary>
    /// A value between Minimum and Maximum chosen with a thumb on a track; the previous and next
    /// buttons at the ends step it by SmallChange. Ticks are drawn every TickFrequency.
    /// </summary>
    public class Slider : Control
    {
        private int minimum, maximum = 10, value;
        private Orientation orientation = Orientation.Horizontal;
        private TickStyle tickStyle = TickStyle.BottomRight;
        private SliderPaintManagerBase paintManager = new Common.Theme.System.SliderPaintManager();

        public Slider()
        {
            PreviousButton = new SliderButton(this, PreviousNextDirection.Previous);
            NextButton = new SliderButton(this, PreviousNextDirection.Next);
            Track = new SliderTrack(this);
            Thumb = new SliderThumb(this);
            Controls.AddRange(new System.Windows.Forms.Control[] { Thumb, PreviousButton, NextButton, Track });
        }

        public SliderButton PreviousButton { get; }
        public SliderButton NextButton { get; }
        public SliderTrack Track { get; }
        public SliderThumb Thumb { get; }
        public int SmallChange { get; set; } = 1;
        public int TickFrequency { get; set; } = 1;

        public event EventHandler ValueChanged;

        public SliderPaintManagerBase PaintManager { get { return paintManager; } set { paintManager = value; PerformLayout(); Invalidate(true); } }
        public Orientation Orientation { get { return orientation; } set { orientation = value; PerformLayout(); Invalidate(true); } }
        public TickStyle TickStyle { get { return tickStyle; } set { tickStyle = value; PerformLayout(); Invalidate(true); } }
        public int Minimum { get { return minimum; } set { minimum = value; Value = Math.Max(this.value, value); PerformLayout(); } }
        public int Maximum { get { return maximum; } set { maximum = value; Value = Math.Min(this.value, value); PerformLayout(); } }

        public int Value
        {
            get { return value; }
            set
            {
                value = Math.Max(minimum, Math.Min(maximum, value));
                if (this.value == value)
                    return;
                this.value = value;
                PerformLayout();
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        private bool Horizontal { get { return orientation == Orientation.Horizontal; } }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return Horizontal ? new Size(160, 30) : new Size(30, 160);
        }

        /// <summary>The track's length in pixels that the thumb's centre can travel.</summary>
        private int Travel { get { return Math.Max(1, (Horizontal ? Track.Width : Track.Height) - ThumbLength); } }
        private int ThumbLength { get { Size s = paintManager.GetThumbSize(Thumb); return Horizontal ? s.Width : s.Height; } }

        /// <summary>Offset of value along the track, from the track's start.</summary>
        private int Offset(int v)
        {
            return maximum == minimum ? 0 : (int)((long)(v - minimum) * Travel / (maximum - minimum));
        }

        internal void MoveThumbTo(int position)
        {
            if (maximum > minimum)
                Value = minimum + (int)Math.Round((double)(position - ThumbLength / 2) * (maximum - minimum) / Travel);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            Size b1 = paintManager.GetButtonSize(PreviousButton), b2 = paintManager.GetButtonSize(NextButton);
            Size thumb = paintManager.GetThumbSize(Thumb);
            if (Horizontal)
            {
                PreviousButton.SetBounds(0, (Height - b1.Height) / 2, b1.Width, b1.Height);
                NextButton.SetBounds(Width - b2.Width, (Height - b2.Height) / 2, b2.Width, b2.Height);
                int left = b1.Width - paintManager.GetTrackWithButtonOverlappingSize(PreviousButton);
                int right = Width - b2.Width + paintManager.GetTrackWithButtonOverlappingSize(NextButton);
                Track.SetBounds(left, (Height - thumb.Height) / 2, Math.Max(0, right - left), thumb.Height);
                Thumb.SetBounds(Track.Left + Offset(value), Track.Top + paintManager.GetThumbOffset(Thumb), thumb.Width, thumb.Height);
            }
            else
            {
                PreviousButton.SetBounds((Width - b1.Width) / 2, Height - b1.Height, b1.Width, b1.Height);
                NextButton.SetBounds((Width - b2.Width) / 2, 0, b2.Width, b2.Height);
                int top = b2.Height - paintManager.GetTrackWithButtonOverlappingSize(NextButton);
                int bottom = Height - b1.Height + paintManager.GetTrackWithButtonOverlappingSize(PreviousButton);
                Track.SetBounds((Width - thumb.Width) / 2, top, thumb.Width, Math.Max(0, bottom - top));
                Thumb.SetBounds(Track.Left + paintManager.GetThumbOffset(Thumb), Track.Bottom - thumb.Height - Offset(value), thumb.Width, thumb.Height);
            }
            Invalidate();
        }

        /// <summary>Ticks beside the track, on the sides TickStyle names.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (tickStyle == TickStyle.None || TickFrequency <= 0)
                return;
            Size tick = paintManager.GetTickSize(this);
            int half = ThumbLength / 2;
            for (int v = minimum; v <= maximum; v += TickFrequency)
            {
                int at = Offset(v) + half;
                if (Horizontal)
                {
                    if (tickStyle != TickStyle.BottomRight)
                        paintManager.DrawTick(this, new Rectangle(Track.Left + at, Track.Top - tick.Height - 1, tick.Width, tick.Height), e);
                    if (tickStyle != TickStyle.TopLeft)
                        paintManager.DrawTick(this, new Rectangle(Track.Left + at, Track.Bottom + 1, tick.Width, tick.Height), e);
                }
                else
                {
                    if (tickStyle != TickStyle.BottomRight)
                        paintManager.DrawTick(this, new Rectangle(Track.Left - tick.Width - 1, Track.Bottom - at, tick.Width, tick.Height), e);
                    if (tickStyle != TickStyle.TopLeft)
                        paintManager.DrawTick(this, new Rectangle(Track.Right + 1, Track.Bottom - at, tick.Width, tick.Height), e);
                }
            }
        }
    }

    /// <summary>A part of a slider; it paints through the slider's paint manager.</summary>
    public abstract class SliderPart : Control
    {
        protected SliderPart(Slider slider) { Slider = slider; }
        public Slider Slider { get; }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            using (Brush b = new SolidBrush(Slider.BackColor))
                e.Graphics.FillRectangle(b, ClientRectangle);
        }
    }

    public class SliderButton : SliderPart
    {
        internal SliderButton(Slider slider, PreviousNextDirection direction) : base(slider) { Direction = direction; }
        public PreviousNextDirection Direction { get; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Slider.Value += Direction == PreviousNextDirection.Next ? Slider.SmallChange : -Slider.SmallChange;
        }

        protected override void OnPaint(PaintEventArgs e) { Slider.PaintManager.PaintButton(this, e); }
    }

    public class SliderTrack : SliderPart
    {
        internal SliderTrack(Slider slider) : base(slider) { }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Slider.MoveThumbTo(Slider.Orientation == Orientation.Horizontal ? e.X : Height - e.Y);
        }

        protected override void OnPaint(PaintEventArgs e) { Slider.PaintManager.PaintTrack(this, e); }
    }

    public class SliderThumb : SliderPart
    {
        internal SliderThumb(Slider slider) : base(slider) { }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (MousePressing)
            {
                Point p = Slider.Track.PointToClient(PointToScreen(e.Location));
                Slider.MoveThumbTo(Slider.Orientation == Orientation.Horizontal ? p.X : Slider.Track.Height - p.Y);
            }
        }

        protected override void OnPaint(PaintEventArgs e) { Slider.PaintManager.PaintThumb(this, e); }
    }
}
