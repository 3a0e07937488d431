/*
 * Attached WPF behavior that plays an animated GIF in an Image. Setting AnimatedSource stops any
 * running Source animation and queues StartAnimation on the dispatcher. For a GIF with more than
 * one frame, StartAnimation composes each frame onto a full-size canvas with GetFrame, applying
 * the previous frame's disposal mode, and plays the results as discrete key frames that repeat
 * forever. Any other source is assigned to Source unchanged.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace CalneVo
{
    using ImageSource = System.Windows.Media.ImageSource;

    public static partial class ImageBehavior
    {
        /// <summary>
        /// The default value is null, and each change runs AnimatedSourceChanged, which is what
        /// starts or stops playback.
        /// </summary>
        public static readonly DependencyProperty AnimatedSourceProperty = DependencyProperty.RegisterAttached(
            "AnimatedSource",
            typeof(ImageSource),
            typeof(ImageBehavior),
            new UIPropertyMetadata(null, AnimatedSourceChanged));

        [AttachedPropertyBrowsableForType(typeof(Image))]
        public static ImageSource GetAnimatedSource(Image obj)
        {
            return (ImageSource)obj.GetValue(AnimatedSourceProperty);
        }

        public static void SetAnimatedSource(Image obj, ImageSource value)
        {
            obj.SetValue(AnimatedSourceProperty, value);
        }

        private static void AnimatedSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Targets that are not an Image are ignored.
            var Anim_Control_Img = sender as Image;
            if (Anim_Control_Img == null)
                return;

            var oldValue = e.OldValue as ImageSource;
            var newValue = e.NewValue as ImageSource;

            if (oldValue != null)
            {
                // Passing null removes the running animation from Source, so the old GIF stops
                // overriding it before the new one is scheduled.
                Anim_Control_Img.BeginAnimation(Image.SourceProperty, null);
            }

            if (newValue != null)
            {
                // начинаем анимацию не сразу, дожидаемся, когда отработают все другие операции (например, сразу после OnApplyTemplate)
                Anim_Control_Img.Dispatcher.BeginInvoke(new Action<Image>(StartAnimation), Anim_Control_Img);
            }
        }

        private static void StartAnimation(Image Anim_Control_Img)
        {
            // Reads the property when the queued call runs rather than using the changed value, so
            // the latest value set is the one played.
            var animatedSource = GetAnimatedSource(Anim_Control_Img) as BitmapSource;
            if (animatedSource != null)
            {
                var gifDecoder = DecodeBitmap(animatedSource) as GifBitmapDecoder;
                // A single-frame GIF, a decoder for another format, or no decoder at all falls
                // through to showing the source as a still image.
                if (gifDecoder != null && gifDecoder.Frames.Count > 1)
                {
                    var animation = new ObjectAnimationUsingKeyFrames();

                    var totalDuration = TimeSpan.Zero;
                    BitmapSource previousBitmap = null;
                    GifFrameInfo previousFrameParams = null;

                    foreach (var rawFrame in gifDecoder.Frames)
                    {
                        var frameParam = GetFrameParameters(rawFrame);
                        var newFrame = GetFrame(animatedSource, rawFrame, frameParam, previousBitmap, previousFrameParams);

                        // Each frame starts at the sum of the earlier delays: delays of 100, 100
                        // and 200 ms give key times 0, 100 and 200 ms and a total duration of 400
                        // ms.
                        var msPerFrame = new DiscreteObjectKeyFrame(newFrame, totalDuration);
                        animation.KeyFrames.Add(msPerFrame);

                        totalDuration += frameParam.Delay;

                        // The composed frame is kept, not the raw part, because the next frame is
                        // drawn on top of it.
                        previousBitmap = newFrame;
                        previousFrameParams = frameParam;
                    }

                    animation.Duration = totalDuration;
                    animation.RepeatBehavior = RepeatBehavior.Forever;

                    // Setting Source to the first composed frame gives the Image a base value to
                    // show when the animation is later removed.
                    if (animation.KeyFrames.Count > 0)
                        Anim_Control_Img.Source = (ImageSource)animation.KeyFrames[0].Value;
                    else
                        Anim_Control_Img.Source = gifDecoder.Frames[0];

                    Anim_Control_Img.BeginAnimation(Image.SourceProperty, animation);
                }
                else
                {
                    Anim_Control_Img.Source = animatedSource;
                }
            }
            else
            {
                Anim_Control_Img.Source = animatedSource;
            }
        }

        private static BitmapDecoder DecodeBitmap(BitmapSource bitmapSource)
        {
            BitmapDecoder decoder = null;

            // A BitmapFrame already carries the decoder that produced it, so no second decode is
            // needed.
            if (bitmapSource is BitmapFrame frame)
            {
                decoder = frame.Decoder;
            }

            if (decoder == null)
            {
                if (bitmapSource is BitmapImage bitmap)
                {
                    if (bitmap.StreamSource != null)
                    {
                        // The stream may already have been read while the image loaded, so it is
                        // rewound before a new decoder reads it from the start.
                        bitmap.StreamSource.Position = 0;

                        decoder = BitmapDecoder.Create(bitmap.StreamSource, bitmap.CreateOptions, bitmap.CacheOption);
                    }
                    else if (bitmap.UriSource != null)
                    {
                        var baseUri = bitmap.BaseUri;
                        var sourceUri = bitmap.UriSource;

                        // A relative UriSource is resolved against BaseUri; without a BaseUri, the
                        // relative URI is passed as it is.
                        if (baseUri != null && !sourceUri.IsAbsoluteUri)
                        {
                            sourceUri = new Uri(baseUri, sourceUri);
                        }

                        decoder = BitmapDecoder.Create(sourceUri, bitmap.CreateOptions, bitmap.CacheOption);
                    }
                }
            }

            return decoder;
        }

        private static BitmapSource GetFrame(BitmapSource fullImage, BitmapSource imagePart, GifFrameInfo frameInfo, BitmapSource srcBitmap, GifFrameInfo previousFrameParams)
        {
            var visual = new DrawingVisual();

            using (var dc = visual.RenderOpen())
            {
                // With None or Unspecified the previous composed frame is kept underneath. With
                // RestoreBackground it is kept except for the area the previous frame covered.
                // RestorePrevious starts the frame from a transparent canvas.
                if (previousFrameParams != null && srcBitmap != null)
                {
                    var rect = new Rect(0, 0, fullImage.PixelWidth, fullImage.PixelHeight);
                    if (previousFrameParams.Disposal == FrameDisposal.None ||
                        previousFrameParams.Disposal == FrameDisposal.Unspecified)
                    {
                        dc.DrawImage(srcBitmap, rect);
                    }
                    else if (previousFrameParams.Disposal == FrameDisposal.RestoreBackground)
                    {
                        // The Exclude clip leaves a hole where the previous frame was, so that
                        // area stays transparent in the new frame.
                        dc.PushClip(new CombinedGeometry(GeometryCombineMode.Exclude, new RectangleGeometry(rect), new RectangleGeometry(previousFrameParams.OffsetRect)));
                        dc.DrawImage(srcBitmap, rect);
                        dc.Pop();
                    }
                }

                // The current raw frame is only a patch, placed at its offset rectangle over
                // whatever was drawn beneath it.
                dc.DrawImage(imagePart, frameInfo.OffsetRect);
            }

            // Renders at the full image's pixel size and DPI in premultiplied BGRA, so every
            // composed frame has the same size and keeps transparency.
            var croppedBitmap = new RenderTargetBitmap(fullImage.PixelWidth, fullImage.PixelHeight, fullImage.DpiX, fullImage.DpiY, PixelFormats.Pbgra32);
            croppedBitmap.Render(visual);

            return croppedBitmap;
        }

        private sealed class GifFrameInfo
        {
            public TimeSpan Delay { get; set; }
            public FrameDisposal Disposal { get; set; }
            public double Width { get; set; }
            public double Height { get; set; }
            public double Left { get; set; }
            public double Top { get; set; }

            /// <summary>
            /// Built from Left, Top, Width and Height in the full image's coordinates; it is used
            /// both to place a frame and to clear its area.
            /// </summary>
            public Rect OffsetRect => new Rect(Left, Top, Width, Height);
        }

        private enum FrameDisposal
        {
            Unspecified,
            None,
            RestoreBackground,
            RestorePrevious,
        }

        /// <summary>
        /// Extension that returns null when the metadata lacks the query or the value is null.
        /// Otherwise the value is unboxed to T, which throws InvalidCastException if its stored
        /// type is not exactly T.
        /// </summary>
        private static T? GetQueryOrNull<T>(this BitmapMetadata metadata, string query) where T : struct
        {
            if (metadata.ContainsQuery(query))
            {
                var value = metadata.GetQuery(query);
                if (value != null)
                    return (T)value;
            }

            return null;
        }
    }
}
