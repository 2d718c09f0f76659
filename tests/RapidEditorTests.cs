using DRAVEVIO.Robotics.Process.RAPID;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>010 Process.RAPID: the RAPID editor control and its syntax mode shipped beside the add-in.</summary>
    public class RapidEditorTests
    {
        [Fact]
        public void RapidEditor_TakesTheShippedRapidMode()
        {
            using (RapidEditor editor = new RapidEditor())
            {
                editor.InitEditStrategy();

                Assert.Equal("RAPID", editor.Highlighting);
                Assert.Equal("RAPID", editor.Document.HighlightingStrategy.Name);
                Assert.Contains(".mod", editor.Document.HighlightingStrategy.Extensions);
            }
        }
    }
}
