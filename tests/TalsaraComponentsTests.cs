using Xunit;

namespace Lift.Tests
{
    public class TalsaraComponentsTests
    {
    }
}
