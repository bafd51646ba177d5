/*
 * Checks that a traffic car record copies the car position, car and body rotation, both speeds and
 * each wheel's rotation components, and that a record sized for two wheels throws when given a
 * third. Also checks that NewTrafficCarState sizes its records to the given counts, that Clear
 * fails until its change trackers are assigned, and that afterwards Clear empties the trackers and
 * marks every record unused.
 */
using System;
using GameStateRecording;
using UnityEngine;
using Xunit;

public class NewTrafficCarTests {
    [Fact]
    public void RecordSamplesCarAndEachWheelAndThrowsForExtraWheels() {
        var record = new NewTrafficCarStateRecord(2);
        var wheels = new[] { new GameObject().transform, new GameObject().transform };
        // Wheel 0 keeps the identity rotation, so its expected x and w are 0 and 1, and wheel 1
        // gives 0.6 and 0.8.
        wheels[1].localRotation = new Quaternion(0.6f, 0f, 0f, 0.8f);

        record.SetRecordValue(1.5f, new Vector3(1f, 2f, 3f), new Quaternion(0f, 1f, 0f, 0f), new Quaternion(0f, 0f, 1f, 0f), 4f, 6f, wheels);

        Assert.Equal(1.5f, record.FrameTime);
        Assert.Equal((4f, 6f), (record.velocity, record.targetVelocity));
        Assert.Equal((1f, 2f, 3f), (record.carPositionX, record.carPositionY, record.carPositionZ));
        Assert.Equal((0f, 1f, 0f, 0f), (record.carRotationX, record.carRotationY, record.carRotationZ, record.carRotationW));
        Assert.Equal((0f, 0f, 1f, 0f), (record.bodyRotationX, record.bodyRotationY, record.bodyRotationZ, record.bodyRotationW));
        Assert.Equal(new[] { 0f, 0.6f }, record.wheelsRotationsX);
        Assert.Equal(new[] { 1f, 0.8f }, record.wheelsRotationsW);

        // The wheel arrays are sized when the record is built, so a third wheel indexes past them.
        var threeWheels = new[] { wheels[0], wheels[1], new GameObject().transform };
        Assert.Throws<IndexOutOfRangeException>(() => record.SetRecordValue(2f, new Vector3(), new Quaternion(), new Quaternion(), 0f, 0f, threeWheels));
    }

    [Fact]
    public void StateClearEmptiesAssignedTrackersAndMarksRecordsUnused() {
        var state = new NewTrafficCarState(3, 4);
        Assert.Equal(3, state.records.Length);
        Assert.Equal(4, state.records[2].wheelsRotationsX.Length);
        Assert.Throws<NullReferenceException>(() => state.Clear());

        // Reflection gives every public field except records a new default instance, so every
        // tracker gets filled without being named here.
        foreach (var field in typeof(NewTrafficCarState).GetFields()) {
            if (field.Name != "records") {
                field.SetValue(state, Activator.CreateInstance(field.FieldType));
            }
        }
        state.crashedChanges.AddChange(1f, true);
        state.currentPathGroupChanges.AddChange(2f, 5);
        // One record is marked used so that the reset to -1 done by Clear can actually be seen.
        state.records[1].FrameTime = 1f;

        state.Clear();

        Assert.Empty(state.crashedChanges.valueChanges);
        Assert.Empty(state.currentPathGroupChanges.valueChanges);
        Assert.All(state.records, record => Assert.Equal(-1f, record.FrameTime));
    }
}
