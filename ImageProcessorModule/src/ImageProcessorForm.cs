using System;
using System.Drawing;
using System.Windows.Forms;

namespace ImageProcessorModule
{
    /// <summary>
    /// The processing dialog: the picture with the face and crop frames (dragging over it marks
    /// the face anew), the processed preview, a control for each adjustable property of the
    /// processor, and OK, Skip and Cancel setting its ProcessingResult.
    /// </summary>
    public partial class ImageProcessorForm : Form
    {
        private readonly ImageProcessor processor;
        private readonly Bitmap sourceView;
        private readonly float viewScale;
        private bool loading;
        private Point? dragStart;
        private Rectangle dragRectangle;

        public event EventHandler<ImageProcessorEventArgs> SetAsDefaultPressed;

        public ImageProcessorForm(ImageProcessor processor)
        {
            this.processor = processor;
            InitializeComponent();
            Text = processor.Title;
            applyCropCheckBox.Text = "Crop around the " + processor.ObjectName;
            faceHintLabel.Text = "Drag over the picture to mark the " + processor.ObjectName + ".";

            // The picture is drawn once at the size of the view; the frames are drawn over it.
            Size real = processor.RealImage.Size;
            // One scale for both axes keeps the aspect ratio; e.g. 800x1200 into 400x560 gives
            // min(0.5, 0.467) = 0.467, a 373x560 view.
            viewScale = Math.Min(sourceBox.Width / (float)real.Width, sourceBox.Height / (float)real.Height);
            // Each side is at least 1, because a very thin picture could round to 0 and a
            // zero-sized Bitmap throws.
            sourceView = new Bitmap(Math.Max(1, (int)(real.Width * viewScale)), Math.Max(1, (int)(real.Height * viewScale)));
            using (var graphics = Graphics.FromImage(sourceView))
            using (var bitmap = processor.RealImage.Bitmap)
            {
                graphics.DrawImage(bitmap, 0, 0, sourceView.Width, sourceView.Height);
            }

            // Configuration only edits the settings, which OK saves there.
            if (processor.Mode == ImageProcessorMode.Configuration)
                setAsDefaultButton.Visible = false;
            LoadControls();
            // LoadControls suppresses ControlChanged, so the first preview is built here.
            RefreshPreview();
        }

        public bool SkipButtonEnabled
        {
            get { return skipButton.Enabled; }
            set { skipButton.Enabled = value; }
        }

        private void LoadControls()
        {
            // While set, ControlChanged returns at once; otherwise the first assignment would
            // write the not yet loaded controls back over the processor's settings.
            loading = true;
            applyCropCheckBox.Checked = processor.ApplyCropRectangle;
            zoomUpDown.Value = Clamp(zoomUpDown, processor.Zoom);
            verticalOffsetUpDown.Value = Clamp(verticalOffsetUpDown, processor.VerticalOffset);
            horizontalOffsetUpDown.Value = Clamp(horizontalOffsetUpDown, processor.HorizontalOffset);
            widthRatioUpDown.Value = Clamp(widthRatioUpDown, processor.WidthRatio);
            heightRatioUpDown.Value = Clamp(heightRatioUpDown, processor.HeightRatio);
            brightnessUpDown.Value = Clamp(brightnessUpDown, processor.Brightness);
            contrastUpDown.Value = Clamp(contrastUpDown, processor.Contrast);
            gammaUpDown.Value = Clamp(gammaUpDown, (decimal)processor.Gamma);
            sharpnessUpDown.Value = Clamp(sharpnessUpDown, processor.Sharpness);
            resizeCheckBox.Checked = processor.ResizingEnabled;
            enlargeCheckBox.Checked = processor.EnlargeEnabled;
            resultWidthUpDown.Value = Clamp(resultWidthUpDown, processor.ResultSize.Width);
            resultHeightUpDown.Value = Clamp(resultHeightUpDown, processor.ResultSize.Height);
            // Any FrameEffect other than 1 shows as None, and the next change writes 0 back.
            frameEffectComboBox.SelectedIndex = processor.FrameEffect == 1 ? 1 : 0;
            cornerRadiusUpDown.Value = Clamp(cornerRadiusUpDown, processor.RoundedCornerRad);
            cornerColorButton.BackColor = processor.RoundedCornerBackground;
            loading = false;
        }

        /// <summary>
        /// NumericUpDown.Value throws outside Minimum..Maximum, so stored values are pinned to the
        /// range instead (e.g. a zoom of 500 shows as 400).
        /// </summary>
        private static decimal Clamp(NumericUpDown control, decimal value)
        {
            return Math.Max(control.Minimum, Math.Min(control.Maximum, value));
        }

        private void ControlChanged(object sender, EventArgs e)
        {
            if (loading)
                return;
            processor.ApplyCropRectangle = applyCropCheckBox.Checked;
            processor.Zoom = (int)zoomUpDown.Value;
            processor.VerticalOffset = (int)verticalOffsetUpDown.Value;
            processor.HorizontalOffset = (int)horizontalOffsetUpDown.Value;
            processor.WidthRatio = widthRatioUpDown.Value;
            processor.HeightRatio = heightRatioUpDown.Value;
            processor.Brightness = (int)brightnessUpDown.Value;
            processor.Contrast = (int)contrastUpDown.Value;
            processor.Gamma = (float)gammaUpDown.Value;
            processor.Sharpness = (int)sharpnessUpDown.Value;
            processor.ResizingEnabled = resizeCheckBox.Checked;
            processor.EnlargeEnabled = enlargeCheckBox.Checked;
            processor.ResultSize = new Size((int)resultWidthUpDown.Value, (int)resultHeightUpDown.Value);
            processor.FrameEffect = frameEffectComboBox.SelectedIndex;
            processor.RoundedCornerRad = (uint)cornerRadiusUpDown.Value;
            processor.RoundedCornerBackground = cornerColorButton.BackColor;
            RefreshPreview();
        }

        /// <summary>Builds the crop frame again from the face and the settings, then the preview.</summary>
        private void RefreshPreview()
        {
            // Assigning the face to itself makes the processor build the crop frame again from the
            // current settings, so the frame, preview and NotFit follow the controls.
            processor.FaceRectangle = processor.FaceRectangle;
            // The old preview is disposed only after the box holds the new one, so the box never
            // paints a disposed bitmap.
            var old = resultBox.Image;
            resultBox.Image = processor.PreviewImage.Bitmap;
            if (old != null)
                old.Dispose();
            statusLabel.Text = processor.NotFit ? "The frame does not fit in the picture." : string.Empty;
            sourceBox.Invalidate();
        }

        private Rectangle ToView(Rectangle rectangle)
        {
            return Rectangle.Round(new RectangleF(rectangle.X * viewScale, rectangle.Y * viewScale,
                rectangle.Width * viewScale, rectangle.Height * viewScale));
        }

        private Point ToImage(Point point)
        {
            // Truncates, so image points can be up to one view pixel's worth (1/viewScale) short.
            return new Point((int)(point.X / viewScale), (int)(point.Y / viewScale));
        }

        private void SourceBoxPaint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(sourceView, 0, 0);
            using (var facePen = new Pen(Color.Yellow, 2))
            using (var cropPen = new Pen(Color.LimeGreen, 2))
            {
                // While dragging, the yellow frame follows the drag and the crop frame, which
                // belongs to the old face, is hidden.
                e.Graphics.DrawRectangle(facePen, ToView(dragStart.HasValue ? dragRectangle : processor.FaceRectangle));
                if (!dragStart.HasValue)
                    e.Graphics.DrawRectangle(cropPen, ToView(processor.CropRectangle));
            }
        }

        private void SourceBoxMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            dragStart = ToImage(e.Location);
            // A click without movement leaves an empty rectangle, which mouse-up then ignores.
            dragRectangle = new Rectangle(dragStart.Value, Size.Empty);
        }

        private void SourceBoxMouseMove(object sender, MouseEventArgs e)
        {
            if (!dragStart.HasValue)
                return;
            Point end = ToImage(e.Location);
            Point start = dragStart.Value;
            dragRectangle = Rectangle.FromLTRB(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y), Math.Max(start.X, end.X), Math.Max(start.Y, end.Y));
            // Dragging past the picture is cut to the image; with no overlap the rectangle becomes
            // empty.
            dragRectangle.Intersect(new Rectangle(Point.Empty, processor.RealImage.Size));
            sourceBox.Invalidate();
        }

        private void SourceBoxMouseUp(object sender, MouseEventArgs e)
        {
            if (!dragStart.HasValue)
                return;
            dragStart = null;
            // Drags of 2 image pixels or less keep the old face; the refresh still runs to drop
            // the drag frame.
            if (dragRectangle.Width > 2 && dragRectangle.Height > 2)
                processor.FaceRectangle = dragRectangle;
            RefreshPreview();
        }

        private void CornerColorButtonClick(object sender, EventArgs e)
        {
            using (var dialog = new ColorDialog { Color = cornerColorButton.BackColor })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    cornerColorButton.BackColor = dialog.Color;
                    // Setting BackColor raises no ControlChanged, so it is called here.
                    ControlChanged(sender, e);
                }
            }
        }

        private void SetAsDefaultButtonClick(object sender, EventArgs e)
        {
            // Copied so a handler removed after the null test is not called as null.
            var handler = SetAsDefaultPressed;
            if (handler != null)
                handler(this, new ImageProcessorEventArgs(processor));
        }

        private void ResetButtonClick(object sender, EventArgs e)
        {
            processor.ResetSettings();
            LoadControls();
            // LoadControls runs with change handling suppressed, so the preview is rebuilt here.
            RefreshPreview();
        }

        private void FormClosedHandler(object sender, FormClosedEventArgs e)
        {
            switch (DialogResult)
            {
                case DialogResult.OK:
                    processor.ProcessingResult = ImageProcessorResult.Save;
                    // Only Configuration saves settings on OK.
                    if (processor.Mode == ImageProcessorMode.Configuration)
                        processor.SaveSettings();
                    break;
                case DialogResult.Ignore:
                    processor.ProcessingResult = ImageProcessorResult.Skip;
                    break;
                // Cancel, Escape and closing from the title bar all count as canceled.
                default:
                    processor.ProcessingResult = ImageProcessorResult.Canceled;
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                // The form owns the view bitmap and the last preview.
                sourceView.Dispose();
                if (resultBox.Image != null)
                    resultBox.Image.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
