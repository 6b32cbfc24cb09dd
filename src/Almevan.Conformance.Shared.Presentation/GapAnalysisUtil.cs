/*
 * Loads and saves a gap analysis model as XML, and checks whether a file is a gap analysis by
 * reading it with GapAnalysisReaderUtil; load and check failures give null or false instead of
 * throwing.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;

using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation {
    public class GapAnalysisUtil {
        private static bool _loadCancelled;

        public static event EventHandler<CancelEventArgs> UnknownVersionReading;

        public static GapAnalysisModel LoadGapAnalysis(string pathSource) {
            try {
                GapAnalysisModel result = XmlUtil.Deserialize<GapAnalysisModel>(pathSource, null, true);
                // Returns null when the cancel flag is set, even if the model was read correctly.
                return _loadCancelled ? null : result;
            } catch {
                // Any exception during reading becomes null.
                return null;
            } finally {
                _loadCancelled = false;
            }
        }

        public static void SaveGapAnalysis(string pathDestination, GapAnalysisModel gapAnalysis) {
            XmlUtil.Serialize<GapAnalysisModel>(pathDestination, gapAnalysis);
        }

        public static bool IsGapAnalysisFile(string filename) {
            bool result = false;
            try {
                var readStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                var readerSettings = new XmlReaderSettings();
                // CloseInput makes disposing the reader also close the FileStream, since the
                // stream has no using block of its own.
                readerSettings.CloseInput = true;

                using (var reader = XmlReader.Create(readStream, readerSettings)) {
                    result = GapAnalysisReaderUtil.IsGapAnalysisFile(reader);
                }
            } catch (Exception ex) {
                ErrorUtil.LogError(ex);
            }
            return result;
        }

        private static void GapAnalysisReaderUtil_UnknownVersionReading(object sender, CancelEventArgs e) {
            OnUnknownVersionReading(sender, e);
            _loadCancelled = e.Cancel;
        }

        private static void OnUnknownVersionReading(object sender, CancelEventArgs e) {
            UnknownVersionReading?.Invoke(sender, e);
        }
    }
}
