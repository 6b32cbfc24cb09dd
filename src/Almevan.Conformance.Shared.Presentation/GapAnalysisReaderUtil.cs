/*
 * Picks a reader class from the Version attribute on a saved gap-analysis document's root element
 * and returns the model that reader builds. IsGapAnalysisFile moves the XmlReader onto the root
 * and checks its name, and the version is then read from that same node. Every reader created here
 * is hooked to a static forwarder, so handlers on the static GapAnalysisLoading_Error event get
 * non-fatal loading errors from whichever version reader ran, until
 * ClearGapAnalysisLoading_ErrorBindings removes them.
 */
using System;
using System.Xml;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    public class GapAnalysisReaderUtil
    {
        /// <summary>
        /// Name of the root-element attribute whose value picks the reader.
        /// </summary>
        private static string XML_ATTRIBUTE_VERSION = "Version";





        /// <summary>
        /// Static relay of each reader's event; handlers stay attached across loads until cleared.
        /// </summary>
        public static event EventHandler<EventArgs> GapAnalysisLoading_Error;





        /// <summary>
        /// Throws XmlElementNotFoundException when the root is not a GapAnalysisProject element;
        /// otherwise the chosen version reader consumes the rest of the root element.
        /// </summary>
        public static GapAnalysisModel ReadGapAnalysisSave(XmlReader reader, ResourceManager resourceManager)
        {
            IGapAnalysisReader gapAnalysisReader = null;

            if (!IsGapAnalysisFile(reader))
                throw new XmlElementNotFoundException(GapAnalysisReader_v2_2.LOCAL_NAME_GAP_ANALYSIS_PROJECT, reader);

            // Valid only because IsGapAnalysisFile left the reader on the root element; a missing
            // attribute gives null.
            var gapAnalysisVersion = reader[XML_ATTRIBUTE_VERSION];
            // A version that Version.Compare ranks above "3.4" becomes "vNext" and is read with
            // the 3.4 reader.
            if (Almevan.Shared.HL7.Version.Compare(gapAnalysisVersion, "3.4") > 0)
                gapAnalysisVersion = "vNext";

            switch (gapAnalysisVersion)
            {
                case "vNext":
                case "3.4":
                    gapAnalysisReader   = new GapAnalysisReader_v3_4(resourceManager);
                    break;

                case "3.0":
                case "2.10":
                    gapAnalysisReader   = new GapAnalysisReader_v3_0(resourceManager);
                    break;

                case "2.9":
                    gapAnalysisReader   = new GapAnalysisReader_v2_9(resourceManager);
                    break;

                case "2.8":
                    gapAnalysisReader   = new GapAnalysisReader_v2_8(resourceManager);
                    break;

                case "2.7":
                    gapAnalysisReader   = new GapAnalysisReader_v2_7(resourceManager);
                    break;

                case "2.4":
                    gapAnalysisReader   = new GapAnalysisReader_v2_4(resourceManager);
                    break;

                case "2.3":
                    gapAnalysisReader   = new GapAnalysisReader_v2_3(resourceManager);
                    break;

                case "2.2":
                    gapAnalysisReader   = new GapAnalysisReader_v2_2(resourceManager);
                    break;

                case "2.1":
                    gapAnalysisReader   = new GapAnalysisReader_v2_1(resourceManager);
                    break;

                // Unlisted versions such as "2.5" or "2.6", and a null version, fall through to
                // the 2.0 reader.
                default:
                case "2.0":
                    gapAnalysisReader   = new GapAnalysisReader_v2_0(resourceManager);
                    break;
            }

            gapAnalysisReader.GapAnalysisLoading_Error  += objectReader_GapAnalysisLoading_Error;
            
            return gapAnalysisReader.ReadGapAnalysisModel(reader);
        }

        /// <summary>
        /// MoveToContent skips the declaration, comments and whitespace, so the name test applies
        /// to the root element.
        /// </summary>
        public static bool IsGapAnalysisFile(XmlReader reader)
        {
            return reader.MoveToContent() == XmlNodeType.Element && reader.Name == GapAnalysisReader_v2_2.LOCAL_NAME_GAP_ANALYSIS_PROJECT;
        }

        /// <summary>
        /// Removes each handler from the static event, one delegate of the invocation list at a
        /// time.
        /// </summary>
        public static void ClearGapAnalysisLoading_ErrorBindings()
        {
            if (GapAnalysisLoading_Error != null)
            {
                Delegate[] dels = GapAnalysisLoading_Error.GetInvocationList();

                foreach (Delegate del in dels)
                {
                    GapAnalysisLoading_Error -= (EventHandler<EventArgs>) del;
                }
            }
        }

        private static void objectReader_GapAnalysisLoading_Error(object sender, EventArgs e)
        {
            if (GapAnalysisLoading_Error != null)
                GapAnalysisLoading_Error(sender, e);
        }
    }
}
