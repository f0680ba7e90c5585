using OgrenciYurduTakipMasaustu.Services;
using Xunit;

namespace OgrenciYurduTakipMasaustu.Tests
{
    public class ConnectivityServiceTests
    {
        [Fact]
        public async Task CheckAsync_UnreachablePortal_IsOffline()
        {
            // portal.example is a reserved name that never resolves, so the window would show its
            // offline layer.
            Assert.False(await new ConnectivityService().CheckAsync());
        }
    }
}
