using UnityEngine;

namespace GameStateRecording {
    /// <summary>
    /// Records an object's state every recordInterval into a ring of records and plays it back,
    /// handing the subclass the records around the played time.
    /// </summary>
    public abstract class IntervalFrameRecorder<T> : MonoBehaviour where T : class, IFrameRecord {
        public float recordInterval = 0.1f;

        private int nextRecordIndex;

        public float BufferLengthSeconds { get; private set; }

        public abstract IObjectState ObjectState { get; }
        public abstract T[] Records { get; }

        protected virtual void Awake() {
            InitObject(GameStateRecorder.Instance.BufferLengthSeconds);
        }

        public virtual void InitObject(float bufferLengthSeconds) {
            BufferLengthSeconds = bufferLengthSeconds;
            nextRecordIndex = 0;
        }

        /// <summary>
        /// Records when the last written record is unused (none taken yet, or cleared) or at least
        /// recordInterval old; once the ring is full each record overwrites the oldest.
        /// </summary>
        public virtual void RecordFrame(float time) {
            T lastRecord = Records[(nextRecordIndex + Records.Length - 1) % Records.Length];

            if (lastRecord.FrameTime < 0 || time - lastRecord.FrameTime >= recordInterval) {
                SetRecordValue(time, ref Records[nextRecordIndex]);
                nextRecordIndex = (nextRecordIndex + 1) % Records.Length;
            }
        }

        /// <summary>
        /// Hands on the latest used record at or before time and the earliest after it (null, with
        /// progress 0, where there is none); does nothing where no record is at or before time.
        /// </summary>
        public void PlayFrame(float time) {
            T record = null;
            T recordNext = null;

            for (int i = 0; i < Records.Length; i++) {
                if (Records[i].FrameTime < 0) {
                    continue;
                }

                if (Records[i].FrameTime <= time) {
                    if (record == null || Records[i].FrameTime > record.FrameTime) {
                        record = Records[i];
                    }
                } else if (recordNext == null || Records[i].FrameTime < recordNext.FrameTime) {
                    recordNext = Records[i];
                }
            }

            if (record != null) {
                float progress = recordNext == null ? 0f : (time - record.FrameTime) / (recordNext.FrameTime - record.FrameTime);
                SetObjectState(record, recordNext, progress);
            }
        }

        protected abstract void SetObjectState(T record, T recordNext, float interpolationProgress);
        protected abstract void SetRecordValue(float time, ref T record);
    }
}
