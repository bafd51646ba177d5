// The game's traffic types; the recording code here uses none of their members, so they are empty.
namespace ParkingGame.Traffic_v2 {
    public class TrafficPointData {
    }

    public class TrafficCrossing {
    }

    public class TrafficRoute {
    }

    public class SpawnPoint {
    }

    public class TrafficLineGroup {
    }

    public enum Direction {
    }
}
