// The start: does the Unity engine's part (creating objects, waking them, stepping time) with the
// stand-in in stubs/UnityEngine.
using System;
using GameStateRecording;
using UnityEngine;

// Recording is enabled and the buffer length is set before the body recorder is added. The
// recorder tests read Records right after such an add, with these settings already in place.
var gameStateRecorder = new GameObject().AddComponent<GameStateRecorder>();
gameStateRecorder.RecordingEnabled = true;
gameStateRecorder.BufferLengthSeconds = 1f;

var body = new GameObject();
var rigidbody = body.AddComponent<Rigidbody>();
var recorder = body.AddComponent<RigidbodyStateRecorder>();

// Steps time as the physics would: the body speeds up along x and turns about y at 1 rad/s.
const float deltaTime = 0.125f;
rigidbody.angularVelocity = new Vector3(0f, 1f, 0f);
// Position x grows by step * deltaTime, giving 0, 0.125, 0.375, 0.75 and 1.25 at times 0 to 0.5,
// while velocity x equals the step number.
for (int step = 0; step < 5; step++) {
    float time = step * deltaTime;
    rigidbody.velocity = new Vector3(step, 0f, 0f);
    body.transform.localPosition = new Vector3(body.transform.localPosition.x + step * deltaTime, 0f, 0f);
    // (0, sin(t/2), 0, cos(t/2)) is a unit rotation of t radians about y, which matches the 1
    // rad/s angular velocity.
    body.transform.localRotation = new Quaternion(0f, MathF.Sin(time / 2), 0f, MathF.Cos(time / 2));
    recorder.RecordFrame(time);
}
// Unused slots keep FrameTime -1, so only records with FrameTime >= 0 are counted.
Console.WriteLine($"recorded {Array.FindAll(recorder.Records, record => record.FrameTime >= 0).Length} of {recorder.Records.Length} records");

// Each time is played from the records around it: the pose is blended and the velocity is taken
// from the earlier record, as the recorder tests check.
foreach (float time in new[] { 0.1875f, 0.4f }) {
    recorder.PlayFrame(time);
    Console.WriteLine($"played at {time} s: position {body.transform.localPosition}, rotation {body.transform.localRotation}, velocity {rigidbody.velocity}");
}

var car = new GameObject();
car.transform.localPosition = new Vector3(3f, 0f, 7f);
var wheels = new[] { new GameObject().transform, new GameObject().transform };
wheels[1].localRotation = new Quaternion(0.6f, 0f, 0f, 0.8f);
var carState = new NewTrafficCarState(10, wheels.Length);
var carRecord = carState.records[0];
// The car rotation is passed as both car and body rotation. Wheel 0 keeps the identity rotation,
// so the wheel x values are 0 and 0.6.
carRecord.SetRecordValue(0f, car.transform.localPosition, car.transform.localRotation, car.transform.localRotation, 5f, 8f, wheels);
Console.WriteLine($"car record at {carRecord.FrameTime} s: position ({carRecord.carPositionX}, {carRecord.carPositionY}, {carRecord.carPositionZ}), velocity {carRecord.velocity} of {carRecord.targetVelocity}, wheel rotations x [{string.Join(", ", carRecord.wheelsRotationsX)}]");

// The state's trackers start out null and must be assigned before use. The initial value false
// holds from time 0, so the reads give false at 0.25 and true at 0.75.
carState.crashedChanges = new ValueChangeTracker<bool>(false);
carState.crashedChanges.AddChange(0.5f, true);
Console.WriteLine($"crashed at 0.25 s: {carState.crashedChanges.GetValue(0.25f)}, at 0.75 s: {carState.crashedChanges.GetValue(0.75f)}");
