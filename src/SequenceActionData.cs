using System;

/// <summary>
/// One step of an ActionSequencer sequence: an action run after a delay in seconds.
/// </summary>
public class SequenceActionData {
    public float Delay;
    public Action Action;

    public static SequenceActionData CreateSequenceActionData(Action action) {
        return CreateSequenceActionData(0.0f, action);
    }

    public static SequenceActionData CreateSequenceActionData(float delay, Action action) {
        return new SequenceActionData { Delay = delay, Action = action };
    }
}
