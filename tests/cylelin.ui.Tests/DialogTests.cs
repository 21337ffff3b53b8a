using System.Reflection;
using System.Windows.Forms;
using Xunit;

// A dialog built on the base forms and controls, as the sync tab's rename uses it.
public class DialogTests
{
    static DialogTests() { TestHost.Init(); }

    [Fact]
    public void InputDialogRefusesAnEmptyTextAndClosesWithTheTextTyped()
    {
        var dialog = new InputDialog4 { Text = "Rename", InputText = "", HintText = "" };
        var ok = (Button)typeof(InputDialog4).GetField("okButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
        bool stayedOpenWhenEmpty = false;
        dialog.Shown += (s, e) =>
        {
            ok.PerformClick();
            stayedOpenWhenEmpty = dialog.Visible;
            dialog.InputBox.Text = "renamed";
            ok.PerformClick();
        };

        Assert.Equal(DialogResult.OK, dialog.ShowDialog());
        Assert.True(stayedOpenWhenEmpty);
        Assert.Equal("renamed", dialog.InputText);
    }
}
