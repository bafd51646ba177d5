/*
 * Gives recorded state a single Clear call that resets its recording.
 */
namespace GameStateRecording {
    public interface IObjectState {
        void Clear();
    }
}
