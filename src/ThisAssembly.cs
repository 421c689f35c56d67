/*
 * Constants recording source-control state: whether the tree was dirty, the branch, the commit,
 * the tag, and the version split into base and semantic parts. All values are const strings except
 * IsDirty. SemVer.Patch carries the same number as Commits, while BaseVersion keeps the base tag's
 * patch.
 */
using System;

class ThisAssembly
{
    public class Git
    {
        public const Boolean IsDirty = false;

        public const String IsDirtyString = "false";

        public const String Branch = "remotes/boltsource/release/rel2a";

        public const String Commit = "ffe01984";

        public const String Sha = "ffe019841cca0dd1d38bde3db653b461e7c2264b";

        public const String Commits = "68";

        public const String Tag = "v3.3.0-68-gffe01984";

        public const String BaseTag = "v3.3.0";

        public class BaseVersion
        {
            public const String Major = "3";

            public const String Minor = "3";

            public const String Patch = "0";
        }

        public class SemVer
        {
            public const String Major = "3";

            public const String Minor = "3";

            public const String Patch = "68";

            public const String Label = "";

            public const String DashLabel = "";

            public const String Source = "Tag";
        }
    }
}
