using DRAVEVIO.Robotics.Process.RAPID;
using Xunit;

namespace DRAVEVIO.Robotics.Tests
{
    /// <summary>010 Process.RAPID: the RAPID editor control and its syntax mode shipped beside the add-in.</summary>
    public class RapidEditorTests
    {
        [Fact]
        public void RapidEditor_EditsRapidTextWithTheShippedRapidMode()
        {
            using (RapidEditor editor = new RapidEditor())
            {
                int changes = 0;
                editor.TextChanged += (sender, e) => changes++;
                editor.InitEditStrategy();

                Assert.Equal("RAPID", editor.Highlighting);
                Assert.Equal("RAPID", editor.Document.HighlightingStrategy.Name);
                Assert.Contains(".mod", editor.Document.HighlightingStrategy.Extensions);

                editor.Text = "SetDO doProcess, 1;";
                Assert.Equal("SetDO doProcess, 1;", editor.Document.TextContent);
                Assert.Equal(1, changes);
                editor.Clear();
                Assert.Equal("", editor.Text);
            }
        }
    }
}
