using System;
using System.Windows.Media.Imaging;

namespace CalneVo
{
    public static partial class ImageBehavior
    {
        /// <summary>
        /// Reads a GIF frame's delay, disposal and placement from its metadata. A value the frame
        /// does not give keeps its default: 100 ms, unspecified disposal, the frame's own size at
        /// the top-left corner.
        /// </summary>
        private static GifFrameInfo GetFrameParameters(BitmapFrame frame)
        {
            var frameInfo = new GifFrameInfo
            {
                Delay = TimeSpan.FromMilliseconds(100),
                Disposal = FrameDisposal.Unspecified,
                Width = frame.PixelWidth,
                Height = frame.PixelHeight,
                Left = 0,
                Top = 0,
            };
            var metadata = frame.Metadata as BitmapMetadata;
            if (metadata != null)
            {
                // The graphic control extension counts the delay in hundredths of a second.
                var delay = metadata.GetQueryOrNull<ushort>("/grctlext/Delay");
                if (delay.HasValue)
                    frameInfo.Delay = TimeSpan.FromMilliseconds(10 * delay.Value);
                var disposal = metadata.GetQueryOrNull<byte>("/grctlext/Disposal");
                if (disposal.HasValue)
                    frameInfo.Disposal = (FrameDisposal)disposal.Value;
                var width = metadata.GetQueryOrNull<ushort>("/imgdesc/Width");
                if (width.HasValue)
                    frameInfo.Width = width.Value;
                var height = metadata.GetQueryOrNull<ushort>("/imgdesc/Height");
                if (height.HasValue)
                    frameInfo.Height = height.Value;
                var left = metadata.GetQueryOrNull<ushort>("/imgdesc/Left");
                if (left.HasValue)
                    frameInfo.Left = left.Value;
                var top = metadata.GetQueryOrNull<ushort>("/imgdesc/Top");
                if (top.HasValue)
                    frameInfo.Top = top.Value;
            }
            return frameInfo;
        }
    }
}
