/*
 * Holds one frame of a traffic car's recorded state, with velocity, target velocity, the car's
 * position and rotation, the body rotation and each wheel's local rotation split into separate
 * float fields.
 */
using UnityEngine;

namespace GameStateRecording {
    [System.Serializable]
    public class NewTrafficCarStateRecord : IFrameRecord {
        /// <summary>
        /// A value of -1 marks a record that has not been filled, both after construction and after
        /// NewTrafficCarState.Clear.
        /// </summary>
        public float FrameTime { get; set; }

        public float velocity;
        public float targetVelocity;

        public float carPositionX;
        public float carPositionY;
        public float carPositionZ;

        public float carRotationX;
        public float carRotationY;
        public float carRotationZ;
        public float carRotationW;

        public float bodyRotationX;
        public float bodyRotationY;
        public float bodyRotationZ;
        public float bodyRotationW;

        /// <summary>
        /// These four arrays run in parallel: index i holds the x, y, z and w components of wheel
        /// i's local rotation.
        /// </summary>
        public float[] wheelsRotationsX;
        public float[] wheelsRotationsY;
        public float[] wheelsRotationsZ;
        public float[] wheelsRotationsW;

        public NewTrafficCarStateRecord(int wheelCount) {
            FrameTime = -1;

            wheelsRotationsX = new float[wheelCount];
            wheelsRotationsY = new float[wheelCount];
            wheelsRotationsZ = new float[wheelCount];
            wheelsRotationsW = new float[wheelCount];
        }

        /// <summary>
        /// The wheels array must not be longer than the wheelCount given to the constructor, or the
        /// writes go past the arrays' ends; if it is shorter, the remaining entries keep their
        /// earlier values.
        /// </summary>
        public void SetRecordValue(float frameTime, Vector3 carPosition, Quaternion carRotation, Quaternion bodyRotation,
            float velocity, float targetVelocity, params Transform[] wheels) {
            FrameTime = frameTime;

            this.velocity = velocity;
            this.targetVelocity = targetVelocity;

            carPositionX = carPosition.x;
            carPositionY = carPosition.y;
            carPositionZ = carPosition.z;

            carRotationX = carRotation.x;
            carRotationY = carRotation.y;
            carRotationZ = carRotation.z;
            carRotationW = carRotation.w;

            bodyRotationX = bodyRotation.x;
            bodyRotationY = bodyRotation.y;
            bodyRotationZ = bodyRotation.z;
            bodyRotationW = bodyRotation.w;

            for (int i = 0; i < wheels.Length; i++) {
                wheelsRotationsX[i] = wheels[i].localRotation.x;
                wheelsRotationsY[i] = wheels[i].localRotation.y;
                wheelsRotationsZ[i] = wheels[i].localRotation.z;
                wheelsRotationsW[i] = wheels[i].localRotation.w;
            }
        }
    }
}
