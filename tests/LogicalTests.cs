using Xunit;

namespace Tests
{
    public class LogicalTests
    {
        [Fact]
        public void Gates()
        {
            using (var h = new BlockHost())
            {
                Assert.Equal(false, h.Call("Logical", "LogicGates", "NOT", "true")[0]);
            }
        }
    }
}
