/*
 * Drives wizard widgets through Module1 calls on raw pointers and reads their child controls and
 * fields back at fixed byte offsets. Page builds a titled page widget. At reads a four-byte
 * pointer stored inside an owner and wraps it with Widget.Of, so tests can check items, current
 * index, enabled state or value. Each test builds fresh objects, drives them in order and asserts
 * on the state they leave.
 */
using Xunit;

public unsafe class WidgetTests
{
    static QWidget* Page(string title)
    {
        // The title goes through a QString local that SetString fills before SetWidgetTitle reads
        // it.
        QWidget* page = Module1.NewWidget(20);
        QString text;
        Module1.SetString(&text, title);
        Module1.SetWidgetTitle(page, &text);
        return page;
    }

    static Widget At(void* owner, int offset)
    {
        // Reads four bytes at owner plus offset as an int and treats that value as the child's
        // address.
        return Widget.Of((void*)*(int*)((nint)owner + offset));
    }

    [Fact]
    public void MultiPageWidgetKeepsPagesComboBoxAndSignalsInStep()
    {
        MultiPageWidget* widget = Module1.NewMultiPageWidget();
        Widget combo = At(widget, 24);
        int changes = 0, changedTo = -1;
        string newTitle = null;
        // Signal 0 counts its calls and reads the int at argument slot 1. Signal 1 reads the
        // QString at the same slot.
        Module1.ConnectSignal((QObject*)widget, 0, args => { changes++; changedTo = *(int*)((void**)args)[1]; });
        Module1.ConnectSignal((QObject*)widget, 1, args => newTitle = Module1.StringText((QString*)((void**)args)[1]));
        // The third page is kept so the later identity check can compare GetPage's result with it.
        QWidget* third = Page("C");
        Module1.AddPage(widget, Page("A"));
        Module1.AddPage(widget, Page("B"));
        Module1.AddPage(widget, third);
        Assert.Equal(3, Module1.GetPageCount(widget));
        Assert.Equal(new[] { "A", "B", "C" }, combo.Items);

        Module1.SetCurrentIndex(widget, 1);
        // Setting the same index twice must emit signal 0 only once, so changes stays at 1.
        Module1.SetCurrentIndex(widget, 1);
        Assert.Equal(1, Module1.GetCurrentIndex(widget));
        Assert.Equal(1, combo.Current);
        Assert.Equal((1, 1), (changes, changedTo));
        Assert.True(Module1.GetPage(widget, 2) == third);

        QString title;
        Module1.SetString(&title, "B2");
        // SetPageTitle takes no index, so it renames the current page, index 1. The combo item,
        // the page's own title and signal 1 all follow.
        Module1.SetPageTitle(widget, &title);
        Assert.Equal("B2", combo.Items[1]);
        Assert.Equal("B2", Widget.Of(Module1.GetPage(widget, 1)).Title);
        Assert.Equal("B2", newTitle);

        // Removing index 0 shifts B2 and C down. Inserting X at 0 pushes them back up.
        Module1.RemovePage(widget, 0);
        Assert.Equal(2, Module1.GetPageCount(widget));
        Assert.Equal(new[] { "B2", "C" }, combo.Items);
        QWidget* first = Page("X");
        Module1.InsertPage(widget, 0, first);
        Assert.True(Module1.GetPage(widget, 0) == first);
        Assert.Equal(new[] { "X", "B2", "C" }, combo.Items);
    }

    [Theory]
    [InlineData(2, false, true)]
    [InlineData(1, true, false)]
    [InlineData(3, true, true)]
    public void WizardButtonsFollowThePage(int page, bool back, bool next)
    {
        MCEWizard* wizard = Module1.NewWizard();
        // The first call always picks a page other than the tested one: 2 for page 1, 1 for page
        // 2, 2 for page 3. This makes the second call a real change.
        Module1.SetWizardPage(wizard, page == 3 ? 2 : 3 - page);
        Module1.SetWizardPage(wizard, page);
        // Across these cases, the control at 104 is disabled only on page 2 and the one at 108
        // only on page 1.
        Assert.Equal((back, next), (At(wizard, 104).Enabled, At(wizard, 108).Enabled));
    }

    [Fact]
    public void AdvancedPagePutsSavedRowsBackAndKeepsTheIndexOnlyWhileFlagged()
    {
        advancedPage* page = Module1.NewAdvancedPage();
        // The value is set before any row position is saved, and ApplyFirstRange keeps 4 inside
        // the 0 to 10 range.
        Module1.SetSliderValue((QAbstractSlider*)*(int*)((nint)page + 24), 4);
        Module1.ApplyFirstRange(page, 0, 10);
        Assert.Equal(4, At(page, 24).Value);
        Module1.SetFirstRowPos(page, 7);
        Module1.SetSecondRowPos(page, 6);
        Module1.SetThirdRowPos(page, 5);
        Module1.SetFourthRowPos(page, 3);
        // Once each position is saved, applying the ranges puts 7, 6, 5 and 3 back into the four
        // sliders.
        Module1.ApplyFirstRange(page, 0, 10);
        Module1.ApplySecondRange(page, 0, 10);
        Module1.ApplyThirdRange(page, 0, 10);
        Module1.ApplyFourthRange(page, 0, 10);
        Assert.Equal(new[] { 7, 6, 5, 3 }, new[] { At(page, 24).Value, At(page, 28).Value, At(page, 32).Value, At(page, 36).Value });

        // While the byte at 68 is zero, the int at 72 stays 0. After that byte is set to 1, the
        // index 5 is stored.
        Module1.SetCurrentIndex(page, 5);
        Assert.Equal(0, *(int*)((nint)page + 72));
        *(byte*)((nint)page + 68) = 1;
        Module1.SetCurrentIndex(page, 5);
        Assert.Equal(5, *(int*)((nint)page + 72));
    }

    [Fact]
    public void CheckAndCalcClearsResultsEnablesTheResultButtonAndPagesHide()
    {
        checkAndCalc* page = Module1.NewCheckAndCalc();
        // An item is added first so that ClearResults has something to remove.
        At(page, 60).Items.Add("result");
        Module1.ClearResults(page);
        Assert.Empty(At(page, 60).Items);
        // Only the control at 48 follows the flag. The one at 44 stays off in both states.
        Module1.SetResultsEnabled(page, true);
        Assert.Equal((false, true), (At(page, 44).Enabled, At(page, 48).Enabled));
        Module1.SetResultsEnabled(page, false);
        Assert.Equal((false, false), (At(page, 44).Enabled, At(page, 48).Enabled));

        QWidget* welcome = Module1.NewWidget(20), front = Module1.NewWidget(20), answer = Module1.NewWidget(20);
        // Each widget is shown first, so only the update calls that follow can leave them hidden.
        foreach (QWidget* shown in new[] { welcome, front, answer, (QWidget*)page }) {
            Module1.ShowWidget(shown);
        }
        Module1.UpdateWelcomePage((welcomePage*)welcome);
        Module1.UpdateFrontPage((frontPage*)front);
        Module1.UpdateTextAnswerPage((textAnswerPage*)answer);
        Module1.UpdateCheckAndCalcPage(page);
        Assert.DoesNotContain(true, new[] { Widget.Of(welcome).Visible, Widget.Of(front).Visible, Widget.Of(answer).Visible, Widget.Of(page).Visible });
    }

    [Fact]
    public void ButtonPressStateIsStored()
    {
        buttonPresses* buttons = Module1.NewButtonPresses();
        // Pressing stores 1 in the int at offset 20, and releasing stores 0.
        Module1.PressButton(buttons);
        Assert.Equal(1, *(int*)((nint)buttons + 20));
        Module1.ReleaseButton(buttons);
        Assert.Equal(0, *(int*)((nint)buttons + 20));
    }

    [Fact]
    public void DialogMetaCallsReturnWhatTheWidgetBaseLeaves()
    {
        QWidget* dialog = Module1.NewWidget(20);
        // On a plain widget, each meta call returns the id it was given: 4, 2 and -1.
        Assert.Equal(4, Module1.InvokeAboutDialogMetaCall((aboutDialog*)dialog, QMetaObject.Call.InvokeMetaMethod, 4, null));
        Assert.Equal(2, Module1.InvokeTextAnswerMetaCall((textAnswerPage*)dialog, QMetaObject.Call.InvokeMetaMethod, 2, null));
        Assert.Equal(-1, Module1.InvokeResultsMetaCall((resultsDialog*)dialog, QMetaObject.Call.InvokeMetaMethod, -1, null));
    }
}
