/*
 * Loads and saves gap analysis filters as XML. During a load, the reader's unknown-version prompt
 * is relayed to this class's subscribers so they can cancel it; a cancelled or failed load returns
 * null.
 */
using System;
using System.ComponentModel;

using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation {
    public class GapAnalysisFiltersUtil {
        private static bool _loadCancelled;

        public static event EventHandler<CancelEventArgs> UnknownVersionReading;

        public static GapAnalysisFilters LoadGapAnalysisFilters(string pathSource) {
            try {
                // The relay is attached only for this call and detached in finally, so handlers do
                // not pile up across loads.
                GapAnalysisFiltersReaderUtil.UnknownVersionReading += GapAnalysisFiltersReaderUtil_UnknownVersionReading;
                GapAnalysisFilters result = XmlUtil.Deserialize<GapAnalysisFilters>(pathSource, null, true);
                return _loadCancelled ? null : result;
            } catch {
                return null;
            } finally {
                // Clears the flag so the next load starts uncancelled.
                _loadCancelled = false;
                GapAnalysisFiltersReaderUtil.UnknownVersionReading -= GapAnalysisFiltersReaderUtil_UnknownVersionReading;
            }
        }

        public static void SaveGapAnalysisFilters(string pathDestination, GapAnalysisFilters gapAnalysisFilters) {
            XmlUtil.Serialize<GapAnalysisFilters>(pathDestination, gapAnalysisFilters);
        }

        private static void GapAnalysisFiltersReaderUtil_UnknownVersionReading(object sender, CancelEventArgs e) {
            // Subscribers run first, so the Cancel value they leave is the one recorded.
            OnUnknownVersionReading(sender, e);
            _loadCancelled = e.Cancel;
        }

        private static void OnUnknownVersionReading(object sender, CancelEventArgs e) {
            UnknownVersionReading?.Invoke(sender, e);
        }
    }
}
