/*
 * Decides whether one VersionLevel includes another: AnyVersion includes all, Minor all but
 * AnyVersion, Build only Build and Revision, Revision only itself, and any other level nothing.
 * For example Minor.IsIncluded(Build) is true, while Build.IsIncluded(Minor) is false.
 */
namespace Almevan.Shared {

    public static class VersionLevelUtil {

        public static bool IsIncluded(this VersionLevel current, VersionLevel other) {
            if (current == VersionLevel.AnyVersion) {
                return true;
            }

            if (current == VersionLevel.Revision) {
                return other == VersionLevel.Revision;
            }

            if (current == VersionLevel.Minor && other != VersionLevel.AnyVersion) {
                return true;
            }

            if (current == VersionLevel.Build && (other == VersionLevel.Build || other == VersionLevel.Revision)) {
                return true;
            }

            return false;
        }
    }
}
