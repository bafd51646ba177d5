/*
 * Drives a RigidbodyStateRecorder through explicit frame times and checks the ring of records it
 * fills, that no state exists when recording is off, how playback blends and clamps, and that
 * clearing lets recording start over. Each test builds its own GameStateRecorder with a 0.25 s
 * buffer before adding the body recorder.
 */
using GameStateRecording;
using UnityEngine;
using Xunit;

/// <summary>
/// GameStateRecorder.Instance is shared, so every test that sets it stays in this class, whose
/// tests run one at a time.
/// </summary>
public class RigidbodyStateRecorderTests {
    private static RigidbodyStateRecorder CreateRecorder(bool recordingEnabled, out Rigidbody rigidbody) {
        var gameStateRecorder = new GameObject().AddComponent<GameStateRecorder>();
        gameStateRecorder.RecordingEnabled = recordingEnabled;
        gameStateRecorder.BufferLengthSeconds = 0.25f;

        var body = new GameObject();
        rigidbody = body.AddComponent<Rigidbody>();
        return body.AddComponent<RigidbodyStateRecorder>();
    }

    /// <summary>
    /// Position x and velocity y both equal the time, so a record's fields show which frame wrote
    /// it.
    /// </summary>
    private static void Step(RigidbodyStateRecorder recorder, Rigidbody rigidbody, float time) {
        rigidbody.transform.localPosition = new Vector3(time, 0f, 0f);
        rigidbody.velocity = new Vector3(0f, time, 0f);
        recorder.RecordFrame(time);
    }

    [Fact]
    public void RecordsAtIntervalIntoRingOfCeilLengthOverInterval() {
        var recorder = CreateRecorder(true, out var rigidbody);
        Assert.Equal(3, recorder.Records.Length);

        // Time 0.05 comes too soon after 0 and is skipped. Times 0.25 and 0.5 fill slots 1 and 2,
        // then 0.75 wraps into slot 0 and replaces time 0.
        foreach (float time in new[] { 0f, 0.05f, 0.25f, 0.5f, 0.75f }) {
            Step(recorder, rigidbody, time);
        }

        Assert.Equal(new[] { 0.75f, 0.25f, 0.5f }, System.Array.ConvertAll(recorder.Records, record => record.FrameTime));
        Assert.Equal(0.75f, recorder.Records[0].bodyPositionX);
        Assert.Equal(0.25f, recorder.Records[1].velocityY);
    }

    [Fact]
    public void RecordsNothingWhenRecordingIsOff() {
        var recorder = CreateRecorder(false, out var rigidbody);

        Step(recorder, rigidbody, 0f);

        // With recording off, the recorder never creates its ObjectState.
        Assert.Null(recorder.ObjectState);
    }

    [Fact]
    public void PlayFrameBlendsPoseKeepsEarlierVelocityAndSkipsTimesBeforeOldestRecord() {
        var recorder = CreateRecorder(true, out var rigidbody);
        // The record at 0.25 has identity rotation and zero angular velocity, and the record at
        // 0.75 has a half turn about z and angular velocity 2.
        Step(recorder, rigidbody, 0.25f);
        rigidbody.transform.localRotation = new Quaternion(0f, 0f, 1f, 0f);
        rigidbody.angularVelocity = new Vector3(0f, 0f, 2f);
        Step(recorder, rigidbody, 0.75f);

        // Time 0.1 is before the oldest record, so nothing is applied and x stays at the last
        // value set, 0.75.
        recorder.PlayFrame(0.1f);
        Assert.Equal(0.75f, rigidbody.transform.localPosition.x);

        // Time 0.5 is halfway between the records: x blends to 0.5 and rotation to a quarter turn
        // about z (0.7071, 0.7071), while both velocities come from the earlier record.
        recorder.PlayFrame(0.5f);
        Assert.Equal(0.5f, rigidbody.transform.localPosition.x);
        Assert.Equal(0.7071f, rigidbody.transform.localRotation.z, 0.0001f);
        Assert.Equal(0.7071f, rigidbody.transform.localRotation.w, 0.0001f);
        Assert.Equal(0.25f, rigidbody.velocity.y);
        Assert.Equal(0f, rigidbody.angularVelocity.z);

        // Past the newest record, the newest pose is applied again.
        recorder.PlayFrame(1f);
        Assert.Equal(0.75f, rigidbody.transform.localPosition.x);
        Assert.Equal(1f, rigidbody.transform.localRotation.z);
    }

    [Fact]
    public void ClearMarksRecordsUnusedAndRecordingStartsAgain() {
        var recorder = CreateRecorder(true, out var rigidbody);
        Step(recorder, rigidbody, 0f);

        recorder.ObjectState.Clear();
        Assert.All(recorder.Records, record => Assert.Equal(-1f, record.FrameTime));

        // Writing lands in slot 1, so Clear keeps the ring position. Yet 0.01 is recorded although
        // 0.05 after a frame was skipped earlier.
        Step(recorder, rigidbody, 0.01f);
        Assert.Equal(0.01f, recorder.Records[1].FrameTime);
    }
}
