/*
 * Steps an IAnimatedObject through its frames, with frame i mapped linearly from StartPosition to
 * EndPosition. The track bar's value is the current frame: dragging the slider, each timer tick
 * and PlayPause all go through ShowFrame. ShowFrame moves the slider, updates the position label
 * and passes the frame to the object. The timer's Enabled flag is the playing state, and
 * UpdateReadouts re-syncs the slider range, the labels and the external toolbar button's text
 * after each state change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.UI.Popups;

namespace ZennoRia.Modules.Visualizations
{
	/// <summary>
	/// Plays an animated object frame by frame (the toolbar's Animations drop-down): a position
	/// slider, the position and speed readouts, and play/pause, which the toolbar's split button
	/// also drives.
	/// </summary>
	public class AnimationControl : UserControl
	{
		private IContainer components = null;
		public SuperTooltip superTooltip1;
		private TrackBar trkPosition;
		private Label lblPosition;
		private Label lblSpeed;
		private Button cmdPlayPause;
		private Timer timerFrame;
		private ToolStripSplitButton _externalPlayPause;
		private IAnimatedObject _animatedObject;

		public AnimationControl()
		{
			InitializeComponent();
			UpdateReadouts();
		}

		private void InitializeComponent()
		{
			components = new Container();
			superTooltip1 = new SuperTooltip(components);
			trkPosition = new TrackBar();
			lblPosition = new Label();
			lblSpeed = new Label();
			cmdPlayPause = new Button();
			timerFrame = new Timer(components);
			((ISupportInitialize)trkPosition).BeginInit();
			SuspendLayout();

			cmdPlayPause.Text = "Play";
			cmdPlayPause.Location = new Point(4, 4);
			cmdPlayPause.Size = new Size(75, 24);
			cmdPlayPause.Click += (o, e) => PlayPause();

			trkPosition.Location = new Point(4, 34);
			trkPosition.Size = new Size(190, 45);
			trkPosition.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			trkPosition.TickStyle = TickStyle.None;
			trkPosition.Scroll += (o, e) => ShowFrame(trkPosition.Value);

			lblPosition.Location = new Point(4, 80);
			lblPosition.AutoSize = true;
			lblSpeed.Location = new Point(4, 100);
			lblSpeed.AutoSize = true;

			timerFrame.Tick += timerFrame_Tick;

			Controls.Add(cmdPlayPause);
			Controls.Add(trkPosition);
			Controls.Add(lblPosition);
			Controls.Add(lblSpeed);
			Name = "AnimationControl";
			Size = new Size(200, 130);
			((ISupportInitialize)trkPosition).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// The object the control plays; setting it stops playing and goes to its first frame.
		/// </summary>
		public IAnimatedObject AnimatedObject
		{
			get { return _animatedObject; }
			set
			{
				// Stopping the timer first means no tick steps the new object until play is
				// pressed again.
				timerFrame.Enabled = false;
				_animatedObject = value;
				UpdateReadouts();
				if (_animatedObject != null)
					ShowFrame(0);
			}
		}

		public bool Playing
		{
			get { return timerFrame.Enabled; }
		}

		/// <summary>
		/// The toolbar button that mirrors this control's play/pause state.
		/// </summary>
		public void SetExternalPlayPauseButton(ToolStripSplitButton button)
		{
			_externalPlayPause = button;
			UpdateReadouts();
		}

		public void PlayPause()
		{
			// With fewer than two frames there is nothing to animate, so playing is forced off
			// instead of toggled.
			if (_animatedObject == null || _animatedObject.NumFrames < 2)
			{
				timerFrame.Enabled = false;
				UpdateReadouts();
				return;
			}
			// The interval is recomputed on each toggle, so a change to the object's speed takes
			// effect the next time play starts.
			timerFrame.Interval = FrameInterval();
			timerFrame.Enabled = !timerFrame.Enabled;
			UpdateReadouts();
			ShowFrame(trkPosition.Value);
		}

		/// <summary>
		/// Milliseconds per frame so that the position moves at the object's speed (position units
		/// per second).
		/// </summary>
		private int FrameInterval()
		{
			// Example: with start 0, end 10, 11 frames and speed 5 units/s, the step is 1 and the
			// interval is 1/5*1000 = 200 ms. A zero or negative speed, or a zero span, falls back
			// to 100 ms, and the result is never below 1 ms.
			double step = Math.Abs(_animatedObject.EndPosition - _animatedObject.StartPosition) / (_animatedObject.NumFrames - 1);
			if (_animatedObject.Speed <= 0 || step <= 0)
				return 100;
			return Math.Max(1, (int)Math.Round(step / _animatedObject.Speed * 1000d));
		}

		private double PositionOf(int frameIndex)
		{
			if (_animatedObject.NumFrames < 2)
				return _animatedObject.StartPosition;
			// The position is linear between the ends; with start 0, end 10 and 11 frames, frame 3
			// is at 3. A single frame stays at StartPosition, which avoids dividing by zero.
			return _animatedObject.StartPosition + (_animatedObject.EndPosition - _animatedObject.StartPosition) * frameIndex / (_animatedObject.NumFrames - 1);
		}

		private void ShowFrame(int frameIndex)
		{
			if (_animatedObject == null)
				return;
			double position = PositionOf(frameIndex);
			trkPosition.Value = frameIndex;
			lblPosition.Text = string.Format("{0:0.00} {1}", position, _animatedObject.PositionUnits);
			_animatedObject.UpdatePosition(frameIndex, position, Playing);
		}

		private void timerFrame_Tick(object sender, EventArgs e)
		{
			// Playing loops from the last frame back to the first.
			int next = trkPosition.Value + 1;
			if (next > trkPosition.Maximum)
				next = 0;
			ShowFrame(next);
		}

		private void UpdateReadouts()
		{
			bool hasObject = _animatedObject != null && _animatedObject.NumFrames > 0;
			trkPosition.Enabled = hasObject;
			trkPosition.Minimum = 0;
			// With no object or no frames, the range collapses to 0..0 and the slider is disabled.
			trkPosition.Maximum = hasObject ? _animatedObject.NumFrames - 1 : 0;
			cmdPlayPause.Enabled = hasObject;
			cmdPlayPause.Text = Playing ? "Pause" : "Play";
			lblPosition.Text = hasObject ? string.Format("{0:0.00} {1}", PositionOf(trkPosition.Value), _animatedObject.PositionUnits) : "No animation";
			lblSpeed.Text = hasObject ? string.Format("{0:0.00} {1}", _animatedObject.Speed, _animatedObject.SpeedUnits) : "";
			if (_externalPlayPause != null)
				_externalPlayPause.Text = cmdPlayPause.Text;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
