/*
 * Checks how diagram manager messages render as text: a leading word and three numbers in
 * parentheses, then the parameters, a parent message with a child, and an exception whose Message
 * equals the message text.
 */
using torneTec.SystemDesk.Components.DiagramManager.Exceptions;
using torneTec.SystemDesk.Components.DiagramManager.Messages;
using Xunit;

namespace DiagramManager.Tests
{
    public class MessagesTests
    {
        [Fact]
        public void MessageGivesItsIdentityAndParametersAsText()
        {
            var message = new InvalidBoundarySizeMessage(10, 20, 300, 400);

            Assert.Equal("Error(101,400,31): 10, 20, 300, 400", message.GetMessageText());
        }

        [Fact]
        public void ExportMessageCollectsTheOutcomeOfTheExport()
        {
            var message = DiagramManagerMessages.ExportDiagramMessage("a.png");
            message.AddChild(DiagramManagerMessages.UnspecifiedErrorMessage("disk full"));

            // The child appears on its own line after a newline, indented by two spaces under the
            // parent.
            Assert.Equal("Info(94,200,4005): a.png\n  Error(94,200,4000): disk full", message.ToString());
        }

        [Fact]
        public void ExceptionForRemoteCallerCarriesItsMessage()
        {
            var message = new TextTooLongMessage(12);

            var exception = new TextTooLongException(message);

            Assert.Equal(message.ToString(), exception.Message);
            // Also pins the exact text, so a change to the message format fails both asserts.
            Assert.Equal("Error(101,400,64): 12", exception.Message);
        }
    }
}
