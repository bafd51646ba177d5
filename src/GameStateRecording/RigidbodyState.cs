/*
 * Holds a fixed-size ring of rigidbody records for a recorder, and Clear marks every record
 * unused.
 */
namespace GameStateRecording {
    [System.Serializable]
    public class RigidbodyState : IObjectState {
        public RigidbodyStateRecord[] records;

        public RigidbodyState(int recordsBufferSize) {
            records = new RigidbodyStateRecord[recordsBufferSize];

            for (int i = 0; i < recordsBufferSize; i++) {
                // Each slot is filled up front because RecordFrame and PlayFrame read FrameTime on
                // every slot.
                records[i] = new RigidbodyStateRecord();
            }
        }

        public void Clear() {
            for (int i = 0; i < records.Length; i++) {
                records[i].FrameTime = -1;
            }
        }
    }
}
