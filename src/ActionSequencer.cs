using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs steps one after another, each after its own delay, then a final action. The steps run as
/// a coroutine on Overlord, so a sequence outlives the scene that started it.
/// </summary>
[Serializable]
public class ActionSequencer {
    /// <summary>
    /// Up to five steps; steps left out are skipped.
    /// </summary>
    public void CreateSequence(SequenceActionData step1, SequenceActionData step2 = null, SequenceActionData step3 = null, SequenceActionData step4 = null, SequenceActionData step5 = null, Action onComplete = null) {
        Util.GlobalStartCoroutine(RunSequence(new[] { step1, step2, step3, step4, step5 }, onComplete));
    }

    /// <summary>
    /// Steps without a delay run in the same frame as the step before them; the first one runs at
    /// once.
    /// </summary>
    private IEnumerator RunSequence(SequenceActionData[] steps, Action onComplete) {
        for (int i = 0; i < steps.Length; i++) {
            if (steps[i] == null) {
                continue;
            }
            if (steps[i].Delay > 0.0f) {
                yield return new WaitForSeconds(steps[i].Delay);
            }
            if (steps[i].Action != null) {
                steps[i].Action();
            }
        }
        if (onComplete != null) {
            onComplete();
        }
    }
}
