/*
 * Drives the programming tool's windows and dialogs through their handlers and reads the results
 * from the child widgets stored at fixed offsets in each block. Dialog meta-calls are checked by
 * the id they hand back. As with Qt's qt_metacall, the id comes back reduced by the number of the
 * dialog's own methods, so a negative result means the dialog ran the call itself.
 */
extern alias W;
using System.Linq;
using Xunit;
using Core = W::Module1;
using QString = W::QString;
using Widget = W::Widget;
using Call = W::QMetaObject.Call;

public unsafe class WindowTests
{
    /// <summary>
    /// Reads the 32-bit address stored at owner + offset, the slots that the New factories fill.
    /// </summary>
    static Widget At(void* owner, int offset)
    {
        return Widget.Of((void*)*(int*)((nint)owner + offset));
    }

    static QString Text(string value)
    {
        QString text;
        Core.SetString(&text, value);
        return text;
    }

    [Theory]
    [InlineData(2, 5, 4, 0)]
    [InlineData(2, 1, 5, 3)]
    [InlineData(2, 0, 5, 6)]
    [InlineData(5, 4, 10, 0)]
    public void RestoreSelectionMapsProductAndOperation(int product, int operation, int first, int second)
    {
        MidaTec* window = Module1.NewMidaTec();
        // Presetting 3 lets the rows that expect 0 or 6 show that RestoreSelection rewrote the
        // second child.
        At(window, 196 + 28).Current = 3;
        Module1.RestoreSelection(window, product, operation);
        Assert.Equal((first, second), (At(window, 196 + 16).Current, At(window, 196 + 28).Current));
    }

    [Fact]
    public void OptionHandlersShowTheirWidgetsAndCloseReleasesTheEvent()
    {
        MidaTec* window = Module1.NewMidaTec();
        Module1.OnFirstOptionChanged(window, 0);
        Module1.OnThirdOptionChanged(window, 0);
        // With index 0 on the first and third handlers, the children at 108, 88 and 92 end up
        // hidden; indexes 2 and 1 show them again.
        Assert.Equal((false, false, false), (At(window, 196 + 108).Visible, At(window, 196 + 88).Visible, At(window, 196 + 92).Visible));
        Module1.OnFirstOptionChanged(window, 2);
        Module1.OnThirdOptionChanged(window, 1);
        Assert.Equal((true, true, true), (At(window, 196 + 108).Visible, At(window, 196 + 88).Visible, At(window, 196 + 92).Visible));
        Module1.OnSecondOptionChanged(window, 1);

        var closing = (QCloseEvent*)Core.Allocate(12);
        Module1.MainWindowCloseEvent(window, closing);
        // Getting the same 12-byte block back shows that the close handler freed the event.
        Assert.True(Core.Allocate(12) == closing);
        QString text = Text("port"), kept = text;
        Core.AtomicRef(*(W::QBasicAtomicInt**)&text);
        Module1.MainWindowReleaseString(window, &text);
        // text carried two references; releasing it drops only one, leaving kept's data alive with
        // a count of 1.
        Assert.Equal(1, *(int*)*(int*)&kept);
    }

    [Fact]
    public void JtagClockDialogKeepsIndexAndSelectionInStep()
    {
        JtagTckDialog* dialog = Module1.NewJtagTckDialog();
        Widget combo = At(dialog, 24 + 16);
        Module1.JtagTckDialogSetIndex(dialog, 2);
        Assert.Equal((2, 2), (*(int*)((nint)dialog + 20), combo.Current));
        combo.Current = 1;
        uint index;
        // GetIndex reads the combo box, not the stored field, which still holds 2 at this point.
        Module1.JtagTckDialogGetIndex(dialog, &index);
        Assert.Equal(1u, index);
        Module1.JtagTckDialogAccept(dialog);
        Assert.Equal(1, *(int*)((nint)dialog + 20));
        combo.Current = 3;
        // Slot 0 stores the combo's index as Accept does, and the id comes back as 0 - 3, so this
        // dialog owns three methods.
        Assert.Equal(-3, Module1.JtagTckDialogMetacall(dialog, Call.InvokeMetaMethod, 0, null));
        Assert.Equal(3, *(int*)((nint)dialog + 20));
        // Only indexes 1 to 3 give a nonzero value; 0, 4 and -1 all give 0.
        Assert.Equal(new uint[] { 0, 1000, 500, 300, 0, 0 }, new[] { 0, 1, 2, 3, 4, -1 }.Select(Module1.TckFrequencyFromIndex));
    }

    [Fact]
    public void FS2DialogsKeepThePathAndRouteTheirSlots()
    {
        FS2PropDialog* dialog = Module1.NewFS2PropDialog();
        QString path = Text("C:/fs2"), read = default;
        Module1.FS2PropDialogSetPath(dialog, &path);
        Assert.Equal("C:/fs2", At(dialog, 24 + 4).Text);
        Module1.FS2PropDialogGetPath(dialog, &read);
        Assert.Equal("C:/fs2", Core.StringText(&read));
        // 1 - 2 = -1 and 3 - 2 = 1 show that this dialog owns two methods.
        Assert.Equal((-1, 1), (Module1.FS2PropDialogMetacall(dialog, Call.InvokeMetaMethod, 1, null), Module1.FS2PropDialogMetacall(dialog, Call.InvokeMetaMethod, 3, null)));

        var programming = (FS2ProgDialog*)Core.NewWidget(636);
        // A fresh block reports idle; once the byte at 632 is set, it no longer does.
        Assert.True(Module1.FS2ProgDialogIsIdle(programming));
        *(byte*)((nint)programming + 632) = 1;
        Assert.False(Module1.FS2ProgDialogIsIdle(programming));
        // Four methods here: 3 - 4 = -1 and 6 - 4 = 2.
        Assert.Equal((-1, 2), (Module1.FS2ProgDialogMetacall(programming, Call.InvokeMetaMethod, 3, null), Module1.FS2ProgDialogMetacall(programming, Call.InvokeMetaMethod, 6, null)));
    }

    [Fact]
    public void SerialSetupDialogGivesItsSettings()
    {
        var dialog = (SerialSetupDialog*)Core.NewWidget(32);
        // SerialSetupDialogIsSet follows the byte at 20; the port string sits at 24 and the
        // setting at 28.
        Assert.False(Module1.SerialSetupDialogIsSet(dialog));
        *(byte*)((nint)dialog + 20) = 1;
        Core.SetString((QString*)((nint)dialog + 24), "COM3");
        *(int*)((nint)dialog + 28) = 9600;
        QString port = default;
        Module1.SerialSetupDialogGetPort(dialog, &port);
        Assert.True(Module1.SerialSetupDialogIsSet(dialog));
        Assert.Equal(("COM3", 9600), (Core.StringText(&port), Module1.SerialSetupDialogGetSetting(dialog)));
        Assert.Equal(-1, Module1.SerialSetupDialogMetacall(dialog, Call.InvokeMetaMethod, 1, null));
    }

    [Fact]
    public void OptionsDialogChecksItsButtons()
    {
        OptionsDialog* dialog = Module1.NewOptionsDialog();
        Module1.OptionsDialogSetFirst(dialog, true);
        Assert.Equal((true, false), (At(dialog, 52).Checked, At(dialog, 36).Checked));
        Module1.OptionsDialogSetSecond(dialog, true);
        Assert.True(At(dialog, 36).Checked);
        Assert.Equal((true, false), (Module1.OptionsDialogGetFirst(dialog), Module1.OptionsDialogGetSecond(dialog)));
        Module1.OptionsDialogSetFirst(dialog, false);
        Module1.OptionsDialogSetSecond(dialog, false);
        Assert.Equal((false, false), (At(dialog, 52).Checked, At(dialog, 36).Checked));
        // Nothing is subtracted here, so the id 7 comes back unchanged, both for the options
        // dialog and through the about dialog's meta-call.
        Assert.Equal(7, Module1.OptionsDialogMetacall(dialog, Call.InvokeMetaMethod, 7, null));
        Assert.Equal(7, Module1.AboutDialogMetacall((mcepAboutDialog*)dialog, Call.InvokeMetaMethod, 7, null));
    }
}
