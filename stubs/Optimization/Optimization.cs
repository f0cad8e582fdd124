// Stand-in for Microsoft.AspNet.Web.Optimization, which NuGet here does not serve: only the members
// that BundleConfig calls. It keeps the bundles and their files; nothing renders them.
using System.Collections.Generic;

namespace System.Web.Optimization
{
    public class Bundle
    {
        public string Path { get; private set; }
        public List<string> Files { get; private set; }

        public Bundle(string virtualPath)
        {
            Path = virtualPath;
            Files = new List<string>();
        }

        public Bundle Include(params string[] virtualPaths)
        {
            Files.AddRange(virtualPaths);
            return this;
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath)
        {
        }
    }

    public class BundleCollection : List<Bundle>
    {
    }

    public static class BundleTable
    {
        public static readonly BundleCollection Bundles = new BundleCollection();
    }
}
