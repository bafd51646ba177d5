/*
 * Keeps the recorded history of one traffic car: a fixed-size array of per-frame records for
 * continuous motion, plus value-change trackers for discrete state such as flags, route, crossing
 * and turn direction. The constructor allocates every record up front with wheel arrays of the
 * given size. Clear resets both parts: each tracker drops its changes after time -1, and each
 * record's FrameTime goes back to -1.
 */
using ParkingGame.Traffic_v2;

namespace GameStateRecording {
    [System.Serializable]
    public class NewTrafficCarState : IObjectState {
        public NewTrafficCarStateRecord[] records;

        public ValueChangeTracker<bool> crashedChanges;
        public ValueChangeTracker<bool> triggeredChanges;
        public ValueChangeTracker<bool> waitingOnCrossRoadChanges;
        public ValueChangeTracker<bool> onCrossroadChanges;
        public ValueChangeTracker<bool> kinematic;
        public ValueChangeTracker<bool> carActive;
        public ValueChangeTracker<bool> initialized;
        public ValueChangeTracker<bool> breaking;

        public ValueChangeTracker<System.Collections.Generic.List<TrafficPointData>> currentRoute;
        public ValueChangeTracker<int> currentPathGroupChanges;
        public ValueChangeTracker<int> currentCrossRoadDecisionIndexChanges;
        public ValueChangeTracker<int> nextCrossroadDirectionChanges;
        public ValueChangeTracker<TrafficCrossing> currentTrafficCrossing;
        public ValueChangeTracker<TrafficRoute> startRoute;
        public ValueChangeTracker<SpawnPoint> startSpawnPoint;
        public ValueChangeTracker<TrafficLineGroup> currentGroup;
        public ValueChangeTracker<Direction> turnDirection;
        public ValueChangeTracker<TrafficCrossing> currentCrossing;

        /// <summary>
        /// Allocates recordsBufferSize records here, each sized for carWheelsCount wheels; later
        /// recording only overwrites their fields.
        /// </summary>
        public NewTrafficCarState(int recordsBufferSize, int carWheelsCount) {
            records = new NewTrafficCarStateRecord[recordsBufferSize];

            for (int i = 0; i < recordsBufferSize; i++) {
                records[i] = new NewTrafficCarStateRecord(carWheelsCount);
            }
        }

        public void Clear() {
            // RemoveToTime(-1) drops every change whose time is greater than -1, so all changes
            // recorded at time 0 or later are removed.
            crashedChanges.RemoveToTime(-1);
            triggeredChanges.RemoveToTime(-1);
            waitingOnCrossRoadChanges.RemoveToTime(-1);
            onCrossroadChanges.RemoveToTime(-1);
            kinematic.RemoveToTime(-1);
            carActive.RemoveToTime(-1);
            initialized.RemoveToTime(-1);
            breaking.RemoveToTime(-1);

            turnDirection.RemoveToTime(-1);
            currentCrossing.RemoveToTime(-1);
            startRoute.RemoveToTime(-1);
            startSpawnPoint.RemoveToTime(-1);
            currentGroup.RemoveToTime(-1);
            nextCrossroadDirectionChanges.RemoveToTime(-1);

            currentRoute.RemoveToTime(-1);
            currentPathGroupChanges.RemoveToTime(-1);
            currentCrossRoadDecisionIndexChanges.RemoveToTime(-1);
            currentTrafficCrossing.RemoveToTime(-1);

            // Records are not reallocated; each gets back the -1 FrameTime a newly built record
            // starts with.
            for (int i = 0; i < records.Length; i++) {
                records[i].FrameTime = -1;
            }
        }
    }
}
