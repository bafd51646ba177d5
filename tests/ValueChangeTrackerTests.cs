/*
 * Checks that a value change tracker holds its initial value from time 0, that reads return the
 * latest change at or before the time asked, and that RemoveToTime keeps only changes at or before
 * a time.
 */
using Xunit;

public class ValueChangeTrackerTests {
    [Fact]
    public void KeepsChangesReadsValuesAtTimesAndDropsLaterChanges() {
        var tracker = new ValueChangeTracker<int>(3);
        tracker.AddChange(1f, 5);
        tracker.AddChange(2f, 7);

        // No change exists before time 0, so the default 0 is returned, just as after every change
        // is removed.
        Assert.Equal(0, tracker.GetValue(-0.5f));
        Assert.Equal(3, tracker.GetValue(0.5f));
        Assert.Equal(5, tracker.GetValue(1f));
        Assert.Equal(7, tracker.GetValue(9f));
        Assert.Equal("[IntStateChanges, Count = 3]:\n0. atTime 0 toValue 3\n1. atTime 1 toValue 5\n2. atTime 2 toValue 7\n", tracker.ToString());

        tracker.RemoveToTime(1f);
        Assert.Equal(2, tracker.valueChanges.Count);
        Assert.Equal(5, tracker.GetValue(9f));

        tracker.RemoveToTime(-1);
        Assert.Empty(tracker.valueChanges);
        Assert.Equal(0, tracker.GetValue(9f));
    }
}
