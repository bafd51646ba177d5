/*
 * Records and replays a Rigidbody's pose and velocities at fixed intervals, building on
 * IntervalFrameRecorder. Awake fetches the Rigidbody and runs base setup only when a
 * GameStateRecorder instance exists with recording enabled; otherwise rigBody stays null and
 * RecordFrame does nothing. InitObject sizes the record buffer. On replay, SetObjectState writes a
 * record back to the transform, blending toward the following record when one is given.
 */
using GameStateRecording;
using UnityEngine;

public class RigidbodyStateRecorder : IntervalFrameRecorder<RigidbodyStateRecord> {
    private RigidbodyState rigidbodyState;
    private Rigidbody rigBody;

    /// <summary>
    /// These fields are scratch values, overwritten on each SetObjectState call.
    /// </summary>
    private Quaternion bodyRotation;
    private Vector3 bodyPosition;
    private Quaternion bodyRotationNext;
    private Vector3 bodyPositionNext;

    public override IObjectState ObjectState {
        get { return rigidbodyState; }
    }

    public override RigidbodyStateRecord[] Records {
        get { return rigidbodyState.records; }
    }

    protected override void Awake() {
        if (GameStateRecorder.Instance != null && GameStateRecorder.Instance.RecordingEnabled) {
            rigBody = GetComponent<Rigidbody>();
            base.Awake();
        }
    }

    public override void InitObject(float bufferLengthSeconds) {
        base.InitObject(bufferLengthSeconds);

        // Buffer size is BufferLengthSeconds / recordInterval rounded up, e.g. 10 s at a 0.3 s
        // interval gives ceil(33.3) = 34 records; Records returns null until this line runs.
        rigidbodyState = new RigidbodyState(Mathf.CeilToInt(BufferLengthSeconds/recordInterval));
    }

    public override void RecordFrame(float time) {
        if (rigBody != null) {
            base.RecordFrame(time);
        }
    }

    protected override void SetObjectState(RigidbodyStateRecord record, RigidbodyStateRecord recordNext, float interpolationProgress) {
        bodyRotation.x = record.bodyRotationX;
        bodyRotation.y = record.bodyRotationY;
        bodyRotation.z = record.bodyRotationZ;
        bodyRotation.w = record.bodyRotationW;

        bodyPosition.x = record.bodyPositionX;
        bodyPosition.y = record.bodyPositionY;
        bodyPosition.z = record.bodyPositionZ;

        // With no next record, the pose from record is applied as it is.
        if (recordNext != null) {
            bodyRotationNext.x = recordNext.bodyRotationX;
            bodyRotationNext.y = recordNext.bodyRotationY;
            bodyRotationNext.z = recordNext.bodyRotationZ;
            bodyRotationNext.w = recordNext.bodyRotationW;

            bodyPositionNext.x = recordNext.bodyPositionX;
            bodyPositionNext.y = recordNext.bodyPositionY;
            bodyPositionNext.z = recordNext.bodyPositionZ;

            // Progress 0 yields record's pose, 1 yields recordNext's, and 0.5 the halfway point.
            bodyPosition = Vector3.Lerp(bodyPosition, bodyPositionNext, interpolationProgress);
            bodyRotation = Quaternion.Lerp(bodyRotation, bodyRotationNext, interpolationProgress);
        }

        // The pose is written to the local position and rotation, not the world ones.
        rigBody.transform.localPosition = bodyPosition;
        rigBody.transform.localRotation = bodyRotation;

        // Velocities are taken from record alone and are not blended.
        rigBody.velocity = new Vector3(record.velocityX, record.velocityY, record.velocityZ);
        rigBody.angularVelocity = new Vector3(record.angularVelocityX, record.angularVelocityY, record.angularVelocityZ);
    }

    protected override void SetRecordValue(float time, ref RigidbodyStateRecord record) {
        record.SetRecordValue(time, rigBody);
    }
}
