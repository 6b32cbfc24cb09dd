/*
 * Carries what Picture needs for one image: names for the drawing properties, a stream read to
 * measure its size, and the relationship id used to embed it.
 */
using System.IO;

namespace Almevan.Report
{
    public class ReportImage
    {
        public ReportImage()
        {
        }

        public ReportImage(string name, string fileName, Stream fileStream, string relationshipId)
        {
            Name = name;
            FileName = fileName;
            FileStream = fileStream;
            RelationshipId = relationshipId;
        }

        public string Name { get; set; }

        public string FileName { get; set; }

        public Stream FileStream { get; set; }

        public string RelationshipId { get; set; }
    }
}
