using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestCollectionOrderer("Embroidery.Tests.LicenceTestsFirst", "Embroidery.Tests")]

namespace Embroidery.Tests
{
    /// <summary>
    /// Runs the licence client's tests before the others, then the rest in xunit's own order. Under Mono the WCF
    /// client's configuration is sometimes not found once other parts' tests have run in the same process.
    /// </summary>
    public class LicenceTestsFirst : ITestCollectionOrderer
    {
        private readonly DefaultTestCollectionOrderer defaultOrderer = new DefaultTestCollectionOrderer();

        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return defaultOrderer.OrderTestCollections(testCollections)
                .OrderBy(c => c.DisplayName.Contains(nameof(SecurityTests)) ? 0 : 1);
        }
    }
}
