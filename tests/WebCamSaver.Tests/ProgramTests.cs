/*
 * Checks the program's handler for unhandled UI-thread exceptions. It calls the private static
 * Application_ThreadException by reflection with a made-up exception and expects an ErrorDialog
 * showing that exception's message.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace WebCamSaver.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void TheExceptionHandlerShowsTheMessage()
        {
            string shown = null;
            // This is registered before the call because the handler shows the dialog modally and
            // does not return until it closes.
            var closed = Ui.When(f => f is ErrorDialog, f =>
            {
                shown = Ui.Find<Label>(f, "labelMessage").Text;
                Ui.Click(f, "buttonOK");
            });
            typeof(NewUserSettings).Assembly.GetType("WebCamSaver.Program")
                .GetMethod("Application_ThreadException", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { null, new System.Threading.ThreadExceptionEventArgs(new InvalidOperationException("The cam list is broken")) });
            // Fails if the dialog never showed.
            closed();
            Assert.Equal("The cam list is broken", shown);
        }
    }
}
