/*
 * Builds the inline Word drawing that shows an image already stored in the package, found through
 * its relationship id. The constructor sizes the image first with CalculateDimension, then nests
 * the inline, graphic data and picture elements, writing the same width and height into both the
 * extent and the shape transform. GetOpenXmlElement returns the built drawing, which stays null
 * after the parameterless constructor.
 */
using System;
using System.Drawing;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Drawing.Wordprocessing;
using DocumentFormat.OpenXml.Wordprocessing;
using Almevan.Shared.Util;
using Pic = DocumentFormat.OpenXml.Drawing.Pictures;

namespace Almevan.Report
{
    public class Picture
    {
        /// <summary>
        /// This is the widest allowed size in EMUs: 5943600 at 914400 EMUs per inch is 6.5 inches.
        /// Wider images are scaled down with their aspect ratio kept.
        /// </summary>
        private const int MAXIMUM_WIDTH = 5943600;

        private DocumentFormat.OpenXml.Wordprocessing.Drawing _content;

        public Picture()
        {
        }

        public Picture(ReportImage reportImage)
        {
            int width;
            int height;
            // The size is worked out before any element is built because both Extent and Extents
            // need it.
            CalculateDimension(reportImage, out width, out height);
            _content = new DocumentFormat.OpenXml.Wordprocessing.Drawing();
            var inline = new DocumentFormat.OpenXml.Drawing.Wordprocessing.Inline() { DistanceFromTop = (UInt32Value)0U, DistanceFromBottom = (UInt32Value)0U, DistanceFromLeft = (UInt32Value)0U, DistanceFromRight = (UInt32Value)0U };
            _content.Append(inline);
            inline.Append(new Extent { Cx = width, Cy = height });
            inline.Append(new EffectExtent { LeftEdge = 0L, TopEdge = 0L, RightEdge = 0L, BottomEdge = 0L });
            inline.Append(new DocProperties { Id = (UInt32Value)1U, Name = reportImage.Name, Description = reportImage.FileName });

            inline.Append(new DocumentFormat.OpenXml.Drawing.Wordprocessing.NonVisualGraphicFrameDrawingProperties(new GraphicFrameLocks() { NoChangeAspect = true }));
            // This URI marks the graphic data as a DrawingML picture, so it must match the
            // Pic.Picture child added below.
            var graphicData = new GraphicData() { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" };
            var graphic = new Graphic(graphicData);
            inline.Append(graphic);
            var picture1 = new Pic.Picture();
            graphicData.Append(picture1);
            picture1.Append(new Pic.NonVisualPictureProperties(new Pic.NonVisualDrawingProperties { Id = (UInt32Value)0U, Name = reportImage.FileName }, new Pic.NonVisualPictureDrawingProperties()));
            // Embed links the picture to its image part through RelationshipId, so that id must
            // name an image relationship in the same document part.
            picture1.Append(new Pic.BlipFill(new Blip { Embed = reportImage.RelationshipId, CompressionState = BlipCompressionValues.Print }, new Stretch(new FillRectangle())));
            picture1.Append(new Pic.ShapeProperties(new Transform2D(new Offset { X = 0L, Y = 0L }, new Extents { Cx = width, Cy = height }), new PresetGeometry(new AdjustValueList()) { Preset = ShapeTypeValues.Rectangle }));
        }

        public OpenXmlElement GetOpenXmlElement()
        {
            return _content;
        }

        private void CalculateDimension(ReportImage reportImage, out int width, out int height)
        {
            // These defaults of 1000000 EMUs each stay in place when there is no stream, the
            // stream is empty, or the image cannot be read.
            width = 1000000;
            height = 1000000;
            if (reportImage != null && reportImage.FileStream != null && reportImage.FileStream.Length > 0)
            {
                try
                {
                    // The stream is rewound because it may already have been read to its end.
                    reportImage.FileStream.Position = 0;
                    var image = Image.FromStream(reportImage.FileStream);
                    if (image != null)
                    {
                        // EMUs per pixel is 914400 divided by the DPI, truncated to an int. For
                        // example, at 96 DPI this gives 9525, so an 800 by 600 pixel image
                        // measures 7620000 by 5715000. Because that is wider than the maximum, the
                        // factor is 0.78, giving a size of 5943600 by 4457700.
                        var newWidth = image.Width * (int)(914400F / image.HorizontalResolution);
                        var newHeight = image.Height * (int)(914400F / image.VerticalResolution);
                        width = newWidth > MAXIMUM_WIDTH ? MAXIMUM_WIDTH : newWidth;
                        height = newHeight;
                        if (newWidth> MAXIMUM_WIDTH)
                        {
                            var reductionFactor = ((float)MAXIMUM_WIDTH)/((float)newWidth);
                            height = (int)(newHeight * reductionFactor);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged and the defaults are kept, so building the drawing still
                    // goes ahead.
                    ErrorUtil.LogError(ex);
                }
            }
        }
    }
}
