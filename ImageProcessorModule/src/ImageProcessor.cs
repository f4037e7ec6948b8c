/*
 * Loads a photo, finds a face on a copy at most 300 pixels wide, and builds a crop rectangle
 * around it from zoom, aspect ratio and offsets read from the application settings. Each render,
 * full size through ProcessedImage or at most 1000 pixels wide through PreviewImage, rebuilds the
 * shared sharpedImage field: sharpen, set the crop as its ROI, copy, apply gamma then
 * brightness/contrast tables, optionally resize, optionally round the corners. The caller disposes
 * the returned image. ProcessImage may show a dialog, depending on Mode and the detection result,
 * then overwrites the source file with the full render and restores its tags.
 */
using System;
using System.IO;
using System.Drawing;
using Emgu.CV;
using Emgu.CV.Structure;
using ImageProcessorModule.Properties;
using Matrix = Emgu.CV.Matrix<System.Byte>;
using System.Drawing.Drawing2D;

namespace ImageProcessorModule
{
    public class ImageProcessor : IDisposable
    {
        /// <summary>
        /// Full-resolution image; faceRectangle and CropRectangle are both in its coordinates.
        /// </summary>
        private Image<Bgr, byte> realImage;
        /// <summary>
        /// Either a downscaled copy or the very same object as realImage, which is why Dispose
        /// compares the two before disposing.
        /// </summary>
        private Image<Bgr, byte> previewImage;
        /// <summary>
        /// Working image recreated on every render; ApplyCrop stores the crop in its ROI, and
        /// GetProcessedImage copies from it.
        /// </summary>
        private Image<Bgr, byte> sharpedImage;

        private Rectangle faceRectangle = Rectangle.Empty;
        private readonly ExifTagsContainer tagsContainer = new ExifTagsContainer();

        private readonly string imageName;
        /// <summary>
        /// Each processor gets its own algorithm instance from the factory; detection, Title and
        /// ObjectName all go through it.
        /// </summary>
        private readonly IImageProcessingAlgorithm processingAlgorithm = ImageProcessingAlgoFactory.Create();

        private const int MaxImageWidth = 300;
        private const int MaxPreviewImageWidth = 1000;

        /// <summary>
        /// Written by GetCropRectangle when the crop had to be pushed back inside the image.
        /// </summary>
        private bool notFit;

        /// <summary>
        /// Static, so a handler added here reaches every instance until it is removed; ProcessImage
        /// hands the current handlers to the dialog.
        /// </summary>
        public static event EventHandler<ImageProcessorEventArgs> SetAsDefaultPressed;

        #region Constructors

        /// <summary>
        /// Only this constructor sets imageName, which ProcessImage later deletes and rewrites. The
        /// Bitmap is disposed once Initialize has copied it. The tags are read from the same file
        /// so they can be put back after it is overwritten.
        /// </summary>
        public ImageProcessor(string imageFileName)
        {
            CropRectangle = Rectangle.Empty;
            ProcessingResult = ImageProcessorResult.Save;
            Mode = ImageProcessorMode.Manual;
            imageName = imageFileName;
            using (var image = new Bitmap(imageFileName))
                Initialize(image);
            PreserveTags();
        }


        /// <summary>
        /// No file name is kept, so no tags are preserved and DefaultFaceRectangle stays empty.
        /// </summary>
        public ImageProcessor(Bitmap image)
        {
            CropRectangle = Rectangle.Empty;
            ProcessingResult = ImageProcessorResult.Save;
            Mode = ImageProcessorMode.Manual;
            Initialize(image);
        }


        public ImageProcessor(Bitmap image, Rectangle defaultFaceRectangle)
        {
            CropRectangle = Rectangle.Empty;
            ProcessingResult = ImageProcessorResult.Save;
            Mode = ImageProcessorMode.Manual;
            // Must be set before Initialize, which reads it as the fallback when detection finds
            // nothing.
            DefaultFaceRectangle = defaultFaceRectangle;
            Initialize(image);
        }

        private void Initialize(Bitmap image)
        {
            Gamma = 1f;

            // Copies the Bitmap into an Emgu image, so the caller may dispose the Bitmap
            // afterwards.
            realImage = new Image<Bgr, byte>(image);
            // A clone, so thumbImg can always be disposed at the end, whichever branch replaced
            // it.
            Image<Bgr, byte> thumbImg = realImage.Clone();

            bool preprocessed = false;

            // Получим превью изображения, чтобы ускорить обработку
            if (realImage.Width > MaxImageWidth)
            {
                // Рассчитаем ширину в процентах (для функции Resize),
                // на которую нужно уменьшить изображение до максимально возможной (300 пикселей)
                var prc = MaxImageWidth / (float)realImage.Width;

                // Уменьшим картинку
                thumbImg.Dispose();
                // Example: a 1200-pixel-wide image gives prc 0.25 and a 300-pixel-wide thumbnail;
                // the old clone is disposed first because this line replaces it.
                thumbImg = realImage.Resize(prc, Emgu.CV.CvEnum.INTER.CV_INTER_LINEAR);

                preprocessed = true;
            }

            // Example: a 2000-pixel-wide image gives prc 0.5 and a 1000-pixel-wide preview. At or
            // below 1000 pixels the preview is realImage itself, not a copy.
            if (realImage.Width > MaxPreviewImageWidth)
            {
                var prc = MaxPreviewImageWidth / (float)realImage.Width;
                previewImage = realImage.Resize(prc, Emgu.CV.CvEnum.INTER.CV_INTER_LINEAR);
            }
            else
            {
                previewImage = realImage;
            }

            // Попытаемся найти лицо
            faceRectangle = processingAlgorithm.GetObjectRectangle(thumbImg);
            if (faceRectangle.IsEmpty)
            {
                // Если лицо не найдено, поставим статус "не найдено"
                ProcessingResult = ImageProcessorResult.FaceNotFound;
                // Example for the centred fallback: on a 1000×800 image Inflate(-400, -320) leaves
                // a 200×160 box at (400,320), and the height is then set to the width, giving a
                // 200×200 square.
                if (DefaultFaceRectangle == Rectangle.Empty)
                {
                    // Если дефолтный прямоугольник лица отсутствует, будем считать, что лицо есть
                    faceRectangle = new Rectangle(0, 0, realImage.Width, realImage.Height);
                    faceRectangle.Inflate(-(int)(realImage.Width / 2.5f), -(int)(realImage.Height / 2.5f));
                    faceRectangle.Height = faceRectangle.Width;
                }
                else
                {
                    // Если дефолтный прямоугольник лица присутствует, присвоим face area ему
                    faceRectangle = DefaultFaceRectangle;
                }
            }
            else
            {
                // Detection ran on the thumbnail, so its rectangle is scaled back to full-size
                // coordinates; from 300×225 to 1200×900 everything is multiplied by 4.
                if (preprocessed)
                {
                    // Если обрабатывали превью, пересчитаем faceRectangle
                    faceRectangle = TranslateRectangle(thumbImg.Size, realImage.Size, faceRectangle);
                }
            }

            thumbImg.Dispose();

            // Must come before GetCropRectangle, which reads ApplyCropRectangle, Zoom, the ratios
            // and offsets loaded here.
            LoadSettings();

            // Also sets notFit, which the next check reads.
            CropRectangle = GetCropRectangle();

            // FaceNotFound takes precedence, so FrameNotFit is reported only when a face was
            // actually detected.
            if (NotFit && ProcessingResult != ImageProcessorResult.FaceNotFound)
                ProcessingResult = ImageProcessorResult.FrameNotFit;
        }

        #endregion

        #region Tags

        /// <summary>
        /// Reads the tags of the file at imageName into tagsContainer, for RestoreTags to put back
        /// after ProcessImage rewrites that file.
        /// </summary>
        private void PreserveTags()
        {
            tagsContainer.LoadTags(imageName);
        }

        private void RestoreTags()
        {
            tagsContainer.RestoreTags();
        }

        #endregion

        /// <summary>
        /// Read only during Initialize; assigning it later does not change faceRectangle.
        /// </summary>
        public Rectangle DefaultFaceRectangle { get; set; }

        // Освобождаем память из под изображений
        public void Dispose()
        {
            if (realImage != null)
            {
                realImage.Dispose();
            }

            if (sharpedImage != null)
            {
                sharpedImage.Dispose();
            }

            // previewImage can be the realImage object, which was already disposed above, so it is
            // skipped in that case.
            if (previewImage != null && previewImage != realImage)
            {
                previewImage.Dispose();
            }
        }

        /// <summary>
        /// Настройка контроллов
        /// </summary>

        #region Properties Provider

        #region Skip button

        public bool SkipButtonEnabled { get; set; }

        #endregion

        public Rectangle FaceRectangle
        {
            get { return faceRectangle; }
            // Setting the face recomputes the crop rectangle and notFit, but leaves
            // ProcessingResult as it was.
            set
            {
                faceRectangle = value;
                CropRectangle = GetCropRectangle();
            }
        }

        /// <summary>
        /// Always in realImage coordinates; ApplyCrop scales it down for the preview.
        /// </summary>
        public Rectangle CropRectangle { get; set; }

        public bool NotFit
        {
            get { return notFit; }
        }

        public ImageProcessorResult ProcessingResult { get; set; }

        public ImageProcessorMode Mode { get; set; }

        /// <summary>
        /// Every read runs the whole pipeline at full resolution and returns a new image that the
        /// caller must dispose.
        /// </summary>
        public Image<Bgr, byte> ProcessedImage
        {
            get
            {
                return GetProcessedImage(false);
            }
        }

        public Bitmap CloneProcessedImage()
        {
            using (var image = ProcessedImage)
            {
                if (image == null)
                    return null;
                Bitmap bitmap = image.Bitmap;
                // The Bitmap is cloned because the Emgu image it came from is disposed when the
                // using block ends.
                return bitmap == null ? null : (Bitmap)bitmap.Clone();
            }
        }

        /// <summary>
        /// Same pipeline as ProcessedImage but on previewImage, with the crop scaled to the preview
        /// size.
        /// </summary>
        public Image<Bgr, byte> PreviewImage
        {
            get
            {
                return GetProcessedImage(true);
            }
        }

        /// <summary>
        /// The processor's own instance, disposed in Dispose; callers must not dispose it.
        /// </summary>
        public Image<Bgr, byte> RealImage
        {
            get { return realImage; }
        }

        /// <summary>
        /// Added into the offset b of the brightness/contrast table.
        /// </summary>
        public int Brightness { get; set; }

        /// <summary>
        /// Percentage: positive values steepen the table, negative values flatten it; both
        /// Brightness and Contrast at 0 skip the table.
        /// </summary>
        public int Contrast { get; set; }

        /// <summary>
        /// Exponent 1/Gamma in the gamma table; exactly 1 skips it.
        /// </summary>
        public float Gamma { get; set; }

        /// <summary>
        /// Number of sharpening passes; 0 or less applies none.
        /// </summary>
        public int Sharpness { get; set; }

        /// <summary>
        /// GetCropRectangle makes the crop height face height × (200/Zoom − 1): 100 keeps it, 50
        /// triples it, and 200 brings it to zero.
        /// </summary>
        public int Zoom { get; set; }

        /// <summary>
        /// 50 keeps the crop centred on the face; each point above 50 moves it up by 1% of the crop
        /// height.
        /// </summary>
        public int VerticalOffset { get; set; }

        /// <summary>
        /// 50 keeps the crop centred; each point above 50 moves it right by 1% of the crop width.
        /// </summary>
        public int HorizontalOffset { get; set; }

        /// <summary>
        /// Together with HeightRatio, this sets the crop's width-to-height ratio.
        /// </summary>
        public decimal WidthRatio { get; set; }

        public decimal HeightRatio { get; set; }

        /// <summary>
        /// Only the value 1 draws rounded corners.
        /// </summary>
        public int FrameEffect { get; set; }

        /// <summary>
        /// Percentage of a quarter of the shorter image side, used as the corner radius.
        /// </summary>
        public uint RoundedCornerRad { get; set; }

        public Color RoundedCornerBackground { get; set; }

        /// <summary>
        /// When false, GetCropRectangle returns the whole image.
        /// </summary>
        public bool ApplyCropRectangle { get; set; }

        public bool ResizingEnabled { get; set; }

        public bool EnlargeEnabled { get; set; }

        /// <summary>
        /// Target size for ApplyResizing; an empty size is filled in by the first full-size render.
        /// </summary>
        public Size ResultSize { get; set; }

        #endregion

        #region Meta

        public string Title
        {
            get
            {
                return processingAlgorithm.Title;
            }
        }

        public string ObjectName
        {
            get
            {
                return processingAlgorithm.ObjectName;
            }
        }

        #endregion

        /// <summary>
        /// Сохранение/загрузка настроек
        /// </summary>

        #region Настройки программы

        public void SaveSettings()
        {
            // Writes exactly the set of values that LoadSettings reads back, then persists them
            // with Save.
            Settings.Default.ApplyCropSettings = this.ApplyCropRectangle;
            Settings.Default.ZoomV2 = this.Zoom;
            Settings.Default.VerticalOffsetV2 = this.VerticalOffset;
            Settings.Default.HorizontalOffsetV2 = this.HorizontalOffset;
            Settings.Default.WidthRatio = this.WidthRatio;
            Settings.Default.HeightRatio = this.HeightRatio;
            Settings.Default.Brightness = this.Brightness;
            Settings.Default.Contrast = this.Contrast;
            Settings.Default.Gamma = this.Gamma;
            Settings.Default.Sharpness = this.Sharpness;
            Settings.Default.ResultSize = this.ResultSize;
            Settings.Default.ResizingEnabled = this.ResizingEnabled;
            Settings.Default.EnlargeEnabled = this.EnlargeEnabled;
            Settings.Default.FrameEffect = this.FrameEffect;
            Settings.Default.RoundedCornerRad = this.RoundedCornerRad;
            Settings.Default.RoundedCornerBackground = this.RoundedCornerBackground;
            Settings.Default.Save();
        }

        public void ResetSettings()
        {
            // Reset restores the settings' defaults, Save persists them, and LoadSettings copies
            // them into the properties. CropRectangle keeps its old value until FaceRectangle is
            // set again.
            Settings.Default.Reset();
            Settings.Default.Save();
            LoadSettings();
        }

        private void LoadSettings()
        {
            ApplyCropRectangle = Settings.Default.ApplyCropSettings;
            Zoom = Settings.Default.ZoomV2;
            VerticalOffset = Settings.Default.VerticalOffsetV2;
            HorizontalOffset = Settings.Default.HorizontalOffsetV2;
            WidthRatio = Settings.Default.WidthRatio;
            HeightRatio = Settings.Default.HeightRatio;
            Brightness = Settings.Default.Brightness;
            Contrast = Settings.Default.Contrast;
            Gamma = Settings.Default.Gamma;
            Sharpness = Settings.Default.Sharpness;
            ResizingEnabled = Settings.Default.ResizingEnabled;
            EnlargeEnabled = Settings.Default.EnlargeEnabled;
            ResultSize = Settings.Default.ResultSize;
            FrameEffect = Settings.Default.FrameEffect;
            RoundedCornerRad = Settings.Default.RoundedCornerRad;
            RoundedCornerBackground = Settings.Default.RoundedCornerBackground;
        }

        #endregion

        /// <summary>
        /// Функции обработки изображения
        /// </summary>

        #region Обработка изображения

        #region Main

        private Image<Bgr, byte> GetProcessedImage(bool preview)
        {
            // Order matters. ApplySharpness makes a fresh working copy with the ROI cleared, and
            // ApplyCrop then sets the ROI. Copy takes only that ROI, so the tables, resizing and
            // corners work on the cropped area.
            ApplySharpness(preview);
            ApplyCrop(preview);
            byte[] lutForBrightnessAndContrast = GetLutForBrightnessAndContrast();
            byte[] lutForGamma = GetLutForGamma();
            Image<Bgr, byte> image = sharpedImage.Copy();
            using (Matrix lutGammaMat = new Matrix(lutForGamma))
            {
                // The gamma table is built on every call but applied only when Gamma differs from
                // 1, and it runs before brightness and contrast.
                if (Gamma != 1.0f)
                {
                    CvInvoke.cvLUT(image, image, lutGammaMat);
                }
            }
            using (Matrix lutMat = new Matrix(lutForBrightnessAndContrast))
            {
                if (Brightness != 0 || Contrast != 0)
                {
                    CvInvoke.cvLUT(image, image, lutMat);
                }
            }
            // May dispose image and return a different one, so the result must be reassigned.
            image = ApplyResizing(image, preview);
            // Draws onto the image in place; the result stays owned by the caller.
            DrawRoundCorner(image);
            return image;
        }

        private Image<Bgr, byte> ApplyResizing(Image<Bgr, byte> image, bool preview)
        {
            // On the first full-size render with no target, the target becomes the cropped image's
            // own size.
            if (this.ResultSize.IsEmpty && preview == false)
            {
                this.ResultSize = image.Size;
            }
            bool fill = Mars.Common.Tools.ResizingUtils.FillsIn(image.Size, this.ResultSize);
            // The image is returned untouched when there is no target, resizing is off, or FillsIn
            // reports true while enlarging is disabled.
            if (this.ResultSize.IsEmpty || !ResizingEnabled || (fill && EnlargeEnabled == false))
                return image;
            else
            {
                ImageResizer resizer = new ImageResizer();
                // The unresized image is not needed once the new one is made.
                using (image)
                    return resizer.Resize(image, ResultSize);
            }
        }

        /// <summary>
        /// Copies the current pixels, fills the whole image with the background colour, clips to a
        /// rounded path and draws the copy back. Only the corner areas outside the path keep the
        /// background. Example: 400×300 with RoundedCornerRad 50 gives r = 75 and radius 37.
        /// </summary>
        private void DrawRoundCorner(Image<Bgr, byte> img)
        {
            if (FrameEffect != 1)
                return;
            int width = img.Bitmap.Width;
            int height = img.Bitmap.Height;
            // The copy is taken before the fill; drawing back the filled bitmap would leave only
            // background.
            Bitmap bitmap = new Bitmap(img.Bitmap);
            Graphics grf = Graphics.FromImage(img.Bitmap);

            float rCorner = (float)(RoundedCornerRad) / 100;
            float r = (img.Bitmap.Width) / 4f;
            if (img.Bitmap.Width > img.Bitmap.Height)
                r = (img.Bitmap.Height) / 4f;
            int radius = (int)(r * rCorner);
            using (bitmap)
            using (grf)
            using (var rect = CreateRoundRect(0, 0, width, height, radius))
            using (var brush = new SolidBrush(RoundedCornerBackground))
            using (var region = new Region(rect))
            {
                grf.FillRectangle(brush, 0, 0, width, height);
                grf.Clip = region;
                grf.DrawImage(bitmap, 0, 0);
            }
        }

        /// <summary>
        /// Builds a closed clockwise path starting at the top-left corner, joining quarter arcs of
        /// diameter 2×radius with straight edges. Example (0,0,400,300, radius 37): the arcs sit in
        /// 74×74 boxes at (0,0), (326,0), (326,226) and (0,226).
        /// </summary>
        public static GraphicsPath CreateRoundRect(int x, int y, int width, int height,
            int radius)
        {
            int RightPos = x + width;
            int BottomPos = y + height;
            int RightArcPos = RightPos - radius;
            int BottomArcPos = BottomPos - radius;
            int LeftArcPos = x + radius;
            int TopArcPos = y + radius;
            int ArchWidth = radius * 2;
            int RArchPos = RightPos - ArchWidth;
            int BArchPos = BottomPos - ArchWidth;

            GraphicsPath gp = new GraphicsPath();
            gp.StartFigure();
            gp.AddArc(x, y, ArchWidth, ArchWidth, 180f, 90f);
            gp.AddLine(LeftArcPos, y, RightArcPos, y);
            gp.AddArc(RArchPos, y, ArchWidth, ArchWidth, 270f, 90f);
            gp.AddLine(RightPos, TopArcPos, RightPos, BottomArcPos);
            gp.AddArc(RArchPos, BArchPos, ArchWidth, ArchWidth, 0, 90f);
            gp.AddLine(RightArcPos, BottomPos, LeftArcPos, BottomPos);
            gp.AddArc(x, BArchPos, ArchWidth, ArchWidth, 90f, 90f);
            gp.AddLine(x, BottomArcPos, x, TopArcPos);
            gp.CloseFigure();
            return gp;
        }

        #endregion

        #region Преобразование цветовой схемы

        // Создает lut-матрицу для гамма-коррекции
        private byte[] GetLutForGamma()
        {
            // Each entry is 255·(i/255)^(1/Gamma) + 0.5, truncated and capped at 255. Example with
            // Gamma 2: i = 64 gives 127.75 + 0.5, so 128; values above 1 brighten mid-tones.
            byte[] result = new byte[256];

            for (int i = 0; i < 256; i++)
            {
                result[i] = (byte)Math.Min(255,
                    (int)(255.0 * Math.Pow(i / 255.0f, 1.0f / Gamma) + 0.5)
                    );
            }

            return result;
        }

        /* Создает lut-матрицу для корректировки яркости и контрастности
         * Формула функции:
         * y = k*x + b
         * 
         * Для 50% контрастности, коэффициенты будут такими:
         *  k = 255 / (255 – 127) = 1.992
         * Для -50% контрастности, коэффициенты будут такими:
         *  k = (256 - 128) / 255 = 0.5
         *  b = 64
         * 
         * Контраст - это просто дальнейшее преобразование нашей кривой, чтобы она затрагивала и оттенки серого
         */
        private byte[] GetLutForBrightnessAndContrast()
        {
            byte[] result = new byte[256];
            double k, b;
            // Высчитаем параметры корректировки равномерного градиента яркости
            // (0 соответствует чёрному, а 255 - белому)
            if (Contrast > 0)
            {
                // Вычислим размах затрагиваемого диапазона яркости в результирующем градиенте (значения 127-255)
                double range = 127.0f * Contrast / 100.0f;

                // Example with Contrast 50 and Brightness 0: range 63.5, k 1.992, b −126.5. Input
                // 128 maps to 128 and input 64 maps to 1, so the curve steepens around the middle.
                k = 255 / (255 - range * 2);
                b = k * (Brightness - range);
            }
            else
            {
                // Вычислим размах затрагиваемого диапазона яркости в результирующем градиенте (значения 0-128)
                double range = (-128.0f) * (Contrast / 100.0f);

                // Example with Contrast −50 and Brightness 0: range 64, k 0.502, b 64, so inputs
                // 0..255 map to 64..192. With Contrast 0, k is 256/255 and b is k·Brightness.
                k = (256 - range * 2) / 255;
                b = k * (Brightness) + range;
            }

            // Составим таблицу новых значений яркости для потенциальных значений яркости
            for (int i = 0; i < 256; i++)
            {
                //			y = k*x + b
                int new_val = (int)Math.Round(k * i + b);
                // Clamps to the byte range, since k·i + b can leave 0..255 for large contrast or
                // brightness.
                if (new_val < 0) new_val = 0;
                if (new_val > 255) new_val = 255;
                result[i] = (byte)new_val;
            }

            return result;
        }

        #endregion

        #region Crop

        // Обрезка изображения
        private void ApplyCrop(bool preview)
        {
            // An empty CropRectangle leaves the ROI unset, so the whole working image is used.
            if (CropRectangle != Rectangle.Empty)
            {
                Rectangle cropRect = CropRectangle;
                if (preview)
                {
                    // Scales the full-size crop to the preview, e.g. from 2000 to 1000 pixels wide
                    // every coordinate is halved.
                    cropRect = TranslateRectangle(realImage.Size, previewImage.Size, CropRectangle);
                }
                sharpedImage.ROI = cropRect;
            }
        }

        #endregion

        #region Sharp

        private void ApplySharpness(bool preview)
        {
            if (sharpedImage != null)
                sharpedImage.Dispose();

            // Disposing the previous copy first means only one working image exists at a time.
            sharpedImage = preview ? previewImage.Copy() : realImage.Copy();

            // The centre weight 1.48 minus eight neighbours of 0.06 sums to 1.0, so flat areas
            // keep their brightness while edges are boosted; each loop pass repeats the filter in
            // place.
            ConvolutionKernelF sharpenKernel = new ConvolutionKernelF(new float[,]
                                                                          {
                                                                              {-0.06f, -0.06f, -0.06f},
                                                                              {-0.06f, 1.48f, -0.06f},
                                                                              {-0.06f, -0.06f, -0.06f}
                                                                          }, new System.Drawing.Point(1, 1));

            for (int i = 0; i < Sharpness; i++)
            {
                CvInvoke.cvFilter2D(sharpedImage, sharpedImage, sharpenKernel.Ptr, sharpenKernel.Center);
            }
            // Clears the ROI so that ApplyCrop sets it relative to the whole image.
            sharpedImage.ROI = Rectangle.Empty;
        }

        #endregion

        #endregion

        #region Главный алгоритм

        private Rectangle GetCropRectangle()
        {
            if (!ApplyCropRectangle)
            {
                // Without cropping the crop is the whole image, and notFit keeps its previous
                // value.
                return new Rectangle(new Point(0,0), realImage.Size);
            }

            // Копируем размер фотографии, которую будем кропать
            Size imageSize = realImage.Size;

            // Копируем обнаруженный прямоугольник, вокруг которого будем кропать
            RectangleF proportionedFace = faceRectangle;

            // Определяем оригинальный центр прямоугольника лица
            float faceCenterX = proportionedFace.X + proportionedFace.Width / 2.0f;
            // The centre is taken before any resizing; the Inflate calls below are symmetric, so
            // the rectangle stays centred on it.
            float faceCenterY = proportionedFace.Y + proportionedFace.Height / 2.0f;

            // считаем, что лицо по высоте заполняет только часть кроп-области,
            // ведь мы хотим, чтобы вокруг лица была какая-то площадь
            proportionedFace.Inflate(0, -(proportionedFace.Height - ((proportionedFace.Height * 100.0F) / Zoom)));

            // Определяем соотношение ширина-к-высоте, которая задана в скриптах
            float baseWidth = (float)WidthRatio;
            // Example setup for the steps below: a 100×100 face at (450,350) in a 1200×900 image,
            // Zoom 50, ratio 3:4 and both offsets 50. The face centre is (500,400).
            float baseHeight = (float)HeightRatio;
            float wideRadio = baseWidth / baseHeight;

            // Вписываем прямоугольник, созданный с понтами, в область лица в соотношении, которое задано в скриптах
            // Для этого сначала высчитаем новую ширину той области, которую мы обрисовали с понтами.
            proportionedFace.Inflate(-(proportionedFace.Width - (proportionedFace.Height * wideRadio)) / 2, 0);

            // Далее сделаем проверки на переполнение области картинки

            // Если получившаяся область шире самой картинки, сама по ней подгоняем
            float newWidth, newHeight;
            // Each of the two checks shrinks the rectangle to the image's width or height while
            // keeping wideRadio. The 225×300 example passes both unchanged.
            if (proportionedFace.Width > imageSize.Width)
            {
                // Подгоняем ширину под ширину картинки
                newWidth = imageSize.Width;
                // И высоту подгоняем под ширину
                newHeight = newWidth / wideRadio;
                // И немного смещаем вверх-вниз
                proportionedFace.Inflate((newWidth - proportionedFace.Width) / 2,
                (newHeight - proportionedFace.Height) / 2);
            }
            // то же самое произойдет, если обрисованный на морде прямоугольник будет слишком высоким
            if (proportionedFace.Height > imageSize.Height)
            {
                // Подгоняем ширину под ширину картинки
                newHeight = imageSize.Height;
                newWidth = newHeight * wideRadio;
                // И немного смещаем вверх-вниз
                proportionedFace.Inflate((newWidth - proportionedFace.Width) / 2,
                (newHeight - proportionedFace.Height) / 2);
            }


            // любуемся результатом

            // Вычисляем, насколько нам нужно сдвинуть область, вокруг которой мы хотим кропать изображение
            float offsetX = proportionedFace.Width / 100.0F * ((100 - HorizontalOffset) - 50);
            // A value of 50 gives no offset. Example: a width of 225 with HorizontalOffset 60
            // gives offsetX −22.5.
            float offsetY = proportionedFace.Height / 100.0F * (VerticalOffset - 50);

            // Вычисляем положение центра нового вписанного в область лица прямоугольника области кропа
            float newCenterX = offsetX + faceCenterX;
            float newCenterY = offsetY + faceCenterY;

            // Выполняем сдвиг этого относительного центра так, чтобы он встал в подобающее ему место
            proportionedFace.Offset(proportionedFace.Left + proportionedFace.Width / 2 - newCenterX, proportionedFace.Top + proportionedFace.Height / 2 - newCenterY);

            // если же получился прямоугольник сильно за границами изображения, смещаем его обратно

            notFit = false;
            // Провоерим, если одна из сторон за переделами допустимого
            if (proportionedFace.Left < 0 || proportionedFace.Top < 0 ||
                proportionedFace.Right >= imageSize.Width ||
                proportionedFace.Bottom >= imageSize.Height)
            {
                // Ставим маркер, что лицо видно не полностью
                notFit = true;
            }

            // The crop is shifted back inside horizontally and then vertically. If it is still
            // past the left or top edge after the shift, it is intersected with the image bounds,
            // which trims it and may change its ratio.
            if (proportionedFace.Left < 0)
            {
                proportionedFace.Offset(-proportionedFace.Left, 0);
            }
            if (proportionedFace.Right >= imageSize.Width)
            {
                proportionedFace.Offset(imageSize.Width - proportionedFace.Right, 0);
            }
            if (proportionedFace.Left < 0)
            {
                // Теперь наш учет, чтобы лицо ооочень-ооочень сильно не сливалось с краем картинки
                // Сделаем пересечение с идентичным по размерам прямоугольником, только с координатами 0,0
                proportionedFace.Intersect(new RectangleF(0, 0, imageSize.Width, imageSize.Height));

            }

            if (proportionedFace.Top < 0)
            {
                proportionedFace.Offset(0, -proportionedFace.Top);
            }
            if (proportionedFace.Bottom >= imageSize.Height)
            {
                proportionedFace.Offset(0, imageSize.Height - proportionedFace.Bottom);
            }

            if (proportionedFace.Top < 0)
            {
                // Теперь наш учет, чтобы лицо ооочень-ооочень сильно не сливалось с краем картинки
                // Сделаем пересечение с идентичным по размерам прямоугольником, только с координатами 0,0
                proportionedFace.Intersect(new RectangleF(0, 0, imageSize.Width, imageSize.Height));
            }

            // Rounded to whole pixels, in realImage coordinates.
            return Rectangle.Round(proportionedFace);
        }

        #endregion

        #region Приватный тулбокс

        /// <summary>
        /// Перевод координат с одного размера картинки на другой
        /// </summary>
        /// <param name="srcSize"></param>
        /// <param name="destSize"></param>
        /// <param name="rectangle"></param>
        /// <returns></returns>
        public static Rectangle TranslateRectangle(Size srcSize, Size destSize, Rectangle rectangle)
        {
            // Scales position and size separately per axis and rounds. Example from 300×225 to
            // 1200×900: (50,40,30,30) becomes (200,160,120,120).
            RectangleF result = rectangle;
            float wRelation = (float)destSize.Width / srcSize.Width;
            float hRelation = (float)destSize.Height / srcSize.Height;
            result.Width = result.Width * wRelation;
            result.Height = result.Height * hRelation;
            result.X = result.X * wRelation;
            result.Y = result.Y * hRelation;
            return Rectangle.Round(result);
        }

        /// <summary>
        /// Основной метод обработки
        /// </summary>
        public virtual void ProcessImage()
        {
            // Открываем окно с результатом обработки
            if (Mode == ImageProcessorMode.Manual || Mode == ImageProcessorMode.Configuration ||
               (ProcessingResult == ImageProcessorResult.FaceNotFound && Mode == ImageProcessorMode.SemiAuto) ||
               (ProcessingResult == ImageProcessorResult.FrameNotFit && Mode == ImageProcessorMode.SemiAuto))
            {
                // The dialog opens for Manual and Configuration, and in SemiAuto only when
                // detection failed or the frame did not fit; any other case saves straight away.
                using (var form = new ImageProcessorForm(this) { SkipButtonEnabled = this.SkipButtonEnabled })
                {
                    if (SetAsDefaultPressed != null)
                        form.SetAsDefaultPressed += SetAsDefaultPressed;
                    // Blocks until the dialog closes.
                    form.ShowDialog();
                }

                // Configuration mode ends here without writing any file, which is how Configure
                // works without a file name.
                if (Mode == ImageProcessorMode.Configuration)
                    return;
            }

            // Needs imageName, which only the file-name constructor sets; the old file is removed
            // before the full-resolution render is saved to the same path.
            File.Delete(imageName);
            using (var processed = ProcessedImage)
            using (var origBmp = new Bitmap(processed.Bitmap))
            {
                // Saved from a separate Bitmap copy, so the Emgu image can be disposed when the
                // using block ends.
                origBmp.Save(imageName);
            }
            // Must follow the save, since it puts the preserved tags back onto the newly written
            // file.
            RestoreTags();
        }

        #endregion

        /// <summary>
        /// Builds a processor from the file and applies the mode and skip-button flag before
        /// processing. It returns the detection or fit result, and the processor is disposed before
        /// the caller gets the value.
        /// </summary>
        public static ImageProcessorResult InstantProcessImage(string fileName, ImageProcessorMode processorMode, bool enableSkipButton)
        {
            using (var processor = new ImageProcessor(fileName))
            {
                processor.Mode = processorMode;
                processor.SkipButtonEnabled = enableSkipButton;
                EventHandler<ImageProcessorEventArgs> saveSettings = (s, e) =>
                                      {
                                          // Saves the settings of the processor that the event
                                          // arguments carry.
                                          e.ImageProcessor.SaveSettings();
                                      };
                // Added for this call only, so each press saves once.
                SetAsDefaultPressed += saveSettings;
                try
                {
                    processor.ProcessImage();
                }
                finally
                {
                    // Removed in finally, so the handler does not pile up on the static event even
                    // if ProcessImage throws.
                    SetAsDefaultPressed -= saveSettings;
                }
                return processor.ProcessingResult;
            }
        }

        public static void Configure()
        {
            // Uses the algorithm's test image, so no file name exists. Configuration mode makes
            // ProcessImage return after the dialog, and the test image is disposed after the
            // processor.
            using (var testImage = ImageProcessingAlgoFactory.Create().TestImage)
            using (var processor = new ImageProcessor(testImage))
            {
                processor.Mode = ImageProcessorMode.Configuration;
                processor.ProcessImage();
            }
        }
    }
}
