namespace GameStateRecording {
    public interface IFrameRecord {
        /// <summary>
        /// -1 marks a record as unused.
        /// </summary>
        float FrameTime { get; set; }
    }
}
