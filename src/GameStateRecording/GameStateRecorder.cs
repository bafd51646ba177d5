using UnityEngine;

namespace GameStateRecording {
    /// <summary>
    /// The scene's recording settings; recorders read them from Instance when they wake.
    /// </summary>
    public class GameStateRecorder : MonoBehaviour {
        public static GameStateRecorder Instance { get; private set; }

        public bool RecordingEnabled { get; set; }
        public float BufferLengthSeconds { get; set; } = 10f;

        private void Awake() {
            Instance = this;
        }
    }
}
