using Xunit;

namespace DoctorsOffice.Tests
{
    /// <summary>Tests that make windows run one at a time, under xvfb-run.</summary>
    [CollectionDefinition("UI", DisableParallelization = true)]
    public class UICollection { }
}
