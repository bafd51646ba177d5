/*
 * Holds one frame of a rigidbody's state as plain floats: local position, local rotation
 * quaternion, velocity and angular velocity, stamped with the frame time. A recorder keeps an
 * array of these as a ring and fills one slot per recorded frame through SetRecordValue, and
 * playback reads them back into the body.
 */
using UnityEngine;

namespace GameStateRecording {
    [System.Serializable]
    public class RigidbodyStateRecord : IFrameRecord {
        public float FrameTime { get; set; }

        public float bodyPositionX;
        public float bodyPositionY;
        public float bodyPositionZ;

        public float bodyRotationX;
        public float bodyRotationY;
        public float bodyRotationZ;
        public float bodyRotationW;

        public float velocityX;
        public float velocityY;
        public float velocityZ;

        public float angularVelocityX;
        public float angularVelocityY;
        public float angularVelocityZ;

        /// <summary>
        /// FrameTime -1 marks the slot as unused. Code that counts recorded frames keeps only
        /// FrameTime &gt;= 0, and clearing a state resets slots to -1.
        /// </summary>
        public RigidbodyStateRecord() {
            FrameTime = -1;
        }

        /// <summary>
        /// The pose is taken in local space, the space that playback restores.
        /// </summary>
        public void SetRecordValue(float frameTime, Rigidbody rigidbody) {
            // Every field is overwritten, so a reused ring slot keeps nothing from the frame it
            // held before.
            FrameTime = frameTime;

            bodyPositionX = rigidbody.transform.localPosition.x;
            bodyPositionY = rigidbody.transform.localPosition.y;
            bodyPositionZ = rigidbody.transform.localPosition.z;

            // The four quaternion components are stored unchanged, and blending between two
            // records happens during playback.
            bodyRotationX = rigidbody.transform.localRotation.x;
            bodyRotationY = rigidbody.transform.localRotation.y;
            bodyRotationZ = rigidbody.transform.localRotation.z;
            bodyRotationW = rigidbody.transform.localRotation.w;

            velocityX = rigidbody.velocity.x;
            velocityY = rigidbody.velocity.y;
            velocityZ = rigidbody.velocity.z;

            angularVelocityX = rigidbody.angularVelocity.x;
            angularVelocityY = rigidbody.angularVelocity.y;
            angularVelocityZ = rigidbody.angularVelocity.z;
        }
    }
}
