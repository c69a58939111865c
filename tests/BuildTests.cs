public class BuildTests
{
    [Xunit.Fact]
    public void Builds() { }
}
